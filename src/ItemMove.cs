/*
 * Animates one pooled gold or crystal pickup through a state machine kept in scene. create sets
 * the type, value, sprite and scale, then activates the object. Update then runs the states in
 * order: state 0 fetches the target point from ItemManager and picks a random left or right throw;
 * state 1 flies the item up and lets it fall until it is 50 units below a randomized line; state 2
 * advances to state 3 on the next frame; state 3 waits, then tweens the item along a two-point
 * path to the target while spinning it; state 4, on arrival, plays a sound, subtracts the value
 * from ItemManager's totals and returns the object to the pool through setErase.
 */
using UnityEngine;

public class ItemMove : MonoBehaviour {

	public enum ITEM_TYPE{
		GOLD,
		CRISTAL
	}

	[SerializeField]GameObject Sparkle;
	
	private ITEM_TYPE itemType;
	private int coinVal = 1;
	private tk2dSprite coinSprite;
	private int scene;
	
	private Vector3 FlyPower;
	private float firstY;
	private float timer;
	private bool rightMove;
	private float deleteTimer;
	private Vector3 TargetPoint;
	private float FlickeringlyTime;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		timer += Time.deltaTime;
		
		switch(scene){
		case 0:
			switch(itemType){
			case ITEM_TYPE.GOLD:
				TargetPoint = ItemManager.getInstance().GetCoinMovePoint();
				break;
			case ITEM_TYPE.CRISTAL:
				TargetPoint = ItemManager.getInstance().GetCristalMovePoint();
				break;
			}
			

			if(Random.Range(0,2) == 0){
				rightMove = false;
			}else{
				rightMove = true;
			}
			scene++;

			//自由落下の力を決定
			{
				float px= 0;
				float py= 0;
				
				float plus_y = 40;
				
				// px is the sideways speed and bleeds off at 1 per second; py is the upward speed
				// and drops by 5 per second. For example, py 1.0 stops climbing after 0.2 s and
				// then falls faster and faster.
				px = Random.Range(0.20f,1.250f);
				py = Random.Range(0.20f,1.250f);
				
				// With int arguments Random.Range excludes the upper bound, so the stop line is
				// shifted by -100 to 99 around the spawn height.
				plus_y = Random.Range(-100,100);
				
				FlyPower = new Vector3(px,py,-10.0f);
				firstY = this.transform.localPosition.y + plus_y;
			}
			
			break;
			
		case 1:
			
			//flyPower の値を減らす
			if(FlyPower.x > 0){
				FlyPower.x -= Time.deltaTime;
				
				if(FlyPower.x <= 0.0f)
					FlyPower.x = 0.0f;
			}
			FlyPower.y -= Time.deltaTime * 5;
			
			Vector3 pos = this.transform.localPosition;
			
			if(rightMove){
				pos.x += FlyPower.x* 300 * Time.deltaTime;
			}
			else{
				pos.x -= FlyPower.x* 300 * Time.deltaTime;
			}
			
			pos.y += FlyPower.y* 500 * Time.deltaTime;
			
			
			//下がり始めたらとばなくなる壁
			if(pos.y <= firstY - 50){
				scene++;
				timer = 0.0f;
			}

			this.transform.localPosition = pos;
			break;
			
		case 2:
			scene++;
			break;
			
		case 3:
		{
			if(timer >= 1.0f)
			{
				Vector3 []tmp_path = new Vector3[2];
				Vector3 point = TargetPoint;
				// The waypoint is offset from the target by a random amount between each pair of
				// bounds, up to about 200 to the left and about 100 upward, which bends the final
				// approach.
				point.x += Random.Range(0.0105f,-200.205f);
				point.y += Random.Range(-0.205f,100.105f);
				tmp_path[0] = point;
				tmp_path[1] = TargetPoint;

				// The move takes 1.75 s while the spin takes 2.5 s; state 4 stops all tweens once
				// the item is within 40 units, so the spin is cut short on arrival.
				iTween.MoveTo(gameObject,
					iTween.Hash("path",tmp_path,	
					            "time",1.75f,
								"easeType",iTween.EaseType.linear
							)
					);

				iTween.RotateTo(gameObject,
					iTween.Hash("z",1080,
					            "time",2.5f,
							"easetype",iTween.EaseType.linear)
					);

				scene++;
				timer = 0.0f;
			}
		}
			break;
		case 4:
			
	    	float dis = Vector3.Distance(TargetPoint,this.transform.localPosition);

			if(dis <= 40.05f){
				iTween.Stop(gameObject);
				iTween.Init(gameObject);

				if(itemType == ITEM_TYPE.GOLD){
					SoundManager.main.Play(SoundManager.SOUND_TYPE.point,false,1,0.8f);
					// Subtracting the value on arrival keeps ItemManager's totals equal to the
					// amount still in flight.
					ItemManager.getInstance().MoneyDel(GetVal());
				}else if(itemType == ITEM_TYPE.CRISTAL){
					SoundManager.main.Play(SoundManager.SOUND_TYPE.congratulations,false,1,0.8f);
					ItemManager.getInstance().CristalDel(GetVal());
				}

				setErase();
			}
			
			break;
			
		}
		
	}
	
	//=============================================
	public void setTresureItemGet(){
		
		// Acts only in state 2. It jumps straight to the homing wait, restores full opacity, and
		// adds a shake and a sound.
		if(scene != 2) return;
		
		scene = 3;
		
		coinSprite.color = new Color(1.0f,1.0f,1.0f,1.0f);
		// Starting timer at 0.35 shortens the state 3 wait to 0.65 s.
		timer = 0.35f;
		
		SoundManager.main.Play(SoundManager.SOUND_TYPE.select,false,1,0.8f);
		iTween.ShakePosition(gameObject,iTween.Hash("x",10.5f,"y",10.5f,"time",0.3f));
	}
	
	//=============================================
	public ITEM_TYPE getType(){ return itemType; }
	
	//=============================================
	public int GetVal(){ return coinVal; }

	//=============================================
	public void create(Vector3 point ,int val,ITEM_TYPE type){
		itemType = type;

		// The sprite is fetched on every create, so coinSprite is set before Update or
		// setTresureItemGet use it.
		coinSprite = GetComponent<tk2dSprite>();

		coinSprite.color = new Color(1.0f,1.0f,1.0f,1.0f);

		this.transform.localPosition = point;
		this.gameObject.SetActive(true);

		coinVal = val;

		float scale = 1.0f;

        Sparkle.gameObject.SetActive(false);

		if(type == ITEM_TYPE.GOLD){

            bool sparkleFlg = false;

			// Gold's look scales with value. For example, 300 gives money2 at scale 1, 5000 gives
			// money3 at scale 1 with sparkle, and anything above 10000 gives money3 at scale 2.
			if(val <= 5){
				scale = 0.2f;
				coinSprite.SetSprite("money1");
			}else if(val <= 10){
				scale = 0.5f;
				coinSprite.SetSprite("money1");
			}else if(val <= 100){
				scale = 0.5f;
				coinSprite.SetSprite("money2");
			}else if(val <= 500){
				scale = 1.0f;
				coinSprite.SetSprite("money2");
			}else if(val <= 1000){
				coinSprite.SetSprite("money3");
				scale = 0.5f;
                sparkleFlg = true;
			}else if(val <= 10000){
				coinSprite.SetSprite("money3");
				scale = 1.0f;
                sparkleFlg = true;
			}else{
				coinSprite.SetSprite("money3");
				scale = 2.0f;
                sparkleFlg = true;
			}

            if (sparkleFlg)
            {
                Sparkle.gameObject.SetActive(true);
            }

		}else if(type == ITEM_TYPE.CRISTAL){

            Sparkle.gameObject.SetActive(true);

			coinSprite.SetSprite("cristal");
			// Crystals always sparkle; an item worth 100, which ItemManager makes for large
			// amounts, is drawn three times larger.
			if(val >= 100){
                scale = 3.0f;
			}else{
				scale = 1.0f;
            }
		}
		
		this.transform.localScale = new Vector3(scale,scale,scale);
	}
	
	//=====================================
	public void setErase(){

        // Resetting scene to 0 makes the next activation redo the target and throw setup.
        scene = 0;		
		this.gameObject.SetActive(false);
	}	
	
	//=====================================
	private void FlickeringlyMove(){
		FlickeringlyTime += Time.deltaTime;
		
		if(FlickeringlyTime <= 0.1f){
			coinSprite.color = new Color(1.0f,1.0f,1.0f,1.0f);
		}else if(FlickeringlyTime <= 0.2f){
			coinSprite.color = new Color(1.0f,1.0f,1.0f,0.0f);
		}else{
			FlickeringlyTime = 0.0f;
		}
		
	}
}

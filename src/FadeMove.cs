/*
 * Drives a full-screen UISprite fade through a state machine held in scene. State 0 raises alpha
 * to 1, state 1 holds it opaque, and state 2 lowers alpha to 0 and hides the sprite; states 3 and
 * -1 do nothing. Alpha moves at 2 per second, so a full fade takes half a second. Each start
 * method clears returnObj, so setReturnMsgObj must be called after starting a fade; that object
 * then receives sendMsg via SendMessage when the fade completes.
 */
using UnityEngine;

public class FadeMove : MonoBehaviour {

	/// <summary>
	/// The static handle is set in Awake, so getInstance returns the most recently awakened
	/// instance.
	/// </summary>
	public static FadeMove main;

	private int scene;
	
	private string sendMsg;
	private GameObject returnObj;

	[SerializeField]UISprite feadObj;
	
	// Use this for initialization
	void Awake(){
		main = this;
		feadObj.gameObject.SetActive(false);
		scene = -1;
	}
	
	// Update is called once per frame
	void Update () {
		
		Color col = feadObj.color;
		
		switch(scene)
		{
		case 0:
			
			col.a += Time.deltaTime * 2.0f;
			
			if(col.a >= 1.0f)
			{
				col.a = 1.0f;
				scene++;
				
				if(returnObj != null){
					returnObj.SendMessage(sendMsg);
				}
			}
			
			
			break;
		case 1:
			
			break;
			
		case 2:
			
			col.a -= Time.deltaTime * 2.0f;
			
			if(col.a <= 0.0f)
			{
				col.a = 0.0f;
				feadObj.gameObject.SetActive(false);
				scene++;
				
				if(returnObj != null){
					returnObj.SendMessage(sendMsg);
				}
			}
			
			
			break;
			
		case 3:
			
			break;
		}
		
		feadObj.color = col;
		
	}

	public static FadeMove getInstance(){ return main; }
	

	public void StartFade(){
		StartFadeColor (new Color (0.0f, 0.0f, 0.0f, 0.0f));
	}

	public void StartFadeColor(Color col){
		feadObj.gameObject.SetActive (true);
		feadObj.color = col;
		
		scene = 0;
		returnObj = null;
	}
	
	public void blackOut(){
		feadObj.gameObject.SetActive (true);
		feadObj.color = new Color (0.0f, 0.0f, 0.0f, 1.0f);
		
		scene = 1;
		returnObj = null;
	}
	
	public void OutFade(){
		feadObj.gameObject.SetActive (true);
		feadObj.color = new Color (0.0f, 0.0f, 0.0f, 1.0f);
		
		scene = 2;
		returnObj = null;
	}
	
	public void setReturnMsgObj(GameObject obj,string msg){
		returnObj = obj;
		sendMsg = msg;
	}
}

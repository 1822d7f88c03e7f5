/*
 * A pooled projectile: CreateInit arms a five-second life, setAngleShot places it and aims it at
 * the target, and each frame it steps along that angle until the timer ends it.
 */
using UnityEngine;

public class ShotMain : MonoBehaviour {
	public enum SHOT_MOVE_TYPE
	{
		ANGLE_SHOT,
	}

	float shot_angle;
	float lifeTimer;
	GameObject shotObj;
	SHOT_MOVE_TYPE shotMoveType;
	void Update () {

		switch (shotMoveType) {
			case SHOT_MOVE_TYPE.ANGLE_SHOT:
			    MoveAngleShot();
				break;
		}

		lifeTimer-=Time.deltaTime;
		if(lifeTimer <= 0.0f)
		{
			close();

		}
	}
	public void close()
	{
		if(shotObj != null)
		{
			Destroy(shotObj);
		}
		// Going inactive makes ShotManager treat this shot as free again.
		gameObject.SetActive(false);
	}

	public void CreateInit()
	{

		lifeTimer = 5.0f;	
		gameObject.SetActive(true);
	}

	public void setAngleShot(Vector3 my, Vector3 target){
		transform.localPosition = my;
		shot_angle = Lib_MoveBase.getTargetAngle(my , target);
		shotMoveType = SHOT_MOVE_TYPE.ANGLE_SHOT;
	}

	private void MoveAngleShot(){

		// The step of 11 is applied per frame and is not scaled by deltaTime, so the speed follows
		// the frame rate.
		transform.localPosition = Lib_MoveBase.MoveAngle(transform.localPosition , shot_angle , 11);
	}
	void OnTriggerEnter2D(Collider2D collision)
	{


	}



}

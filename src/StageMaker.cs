/*
 * Sets up and scrolls the battle background. StartObj reads the current stage, places the original
 * and a copy of the ground and two object layers, picks sprite names and a weather tint by stage
 * kind, and restarts the scroll coroutine. UpdateStage moves each layer left at its own speed and
 * keeps the trailing copy a fixed distance right of the leading one. It swaps their roles when the
 * leader passes its end point, so each layer loops endlessly.
 */
using UnityEngine;
using System.Collections;

public class StageMaker : BattleObj {
	GameObject nowStage;

	StageDataBase.STAGE_KIND nowkind;

	[SerializeField]
	tk2dTiledSprite[] sprites;
	[SerializeField]
	tk2dTiledSprite[] spritesCopy;

	[SerializeField]
	SpriteRenderer weather;
	[SerializeField]
	SpriteRenderer cosumo;

	/// <summary>
	/// Index 0 holds the original sprite and index 1 its copy; the matching follow flag decides
	/// which one leads.
	/// </summary>
	tk2dTiledSprite[] ground = new tk2dTiledSprite[2];
	tk2dTiledSprite[] obj1 = new tk2dTiledSprite[2];
	tk2dTiledSprite[] obj2 = new tk2dTiledSprite[2];
	tk2dTiledSprite sky;

	Coroutine coroutine;
	/// <summary>
	/// GroundEnd is both the ground original's start x and the base of its end point, GroundEnd -
	/// 1257 = -2305.
	/// </summary>
	const int GroundFirst = 870;
	const int GroundEnd = -1048;
	const int Obj1First = 1930;
	const int Obj2First = 2070;

	/// <summary>
	/// False means index 0 leads; each flag flips when its leader reaches the end point.
	/// </summary>
	bool groundFllow;
	bool obj1Fllow;
	bool obj2Fllow;

	bool stop = false;


	public override void StartObj(BattleManager mgr)
	{
		base.StartObj(mgr);
		StageDelete();

		StageDataBase nowStageDB = StageDataBaseManager.getInstance().getNowSelStage();

		// These are only starting x values; from the first frame each trailing copy is re-placed
		// exactly its layer's distance right of the leader.
		ground[0] = sprites[0];
		var pos = sprites[0].transform.localPosition;
		pos.x = GroundEnd;
		sprites[0].transform.localPosition = pos;

		ground[1] = spritesCopy[0];
		pos = spritesCopy[0].transform.localPosition;
		pos.x = GroundFirst;
		spritesCopy[0].transform.localPosition = pos;

		obj1[0] = sprites[1];
		pos = sprites[1].transform.localPosition;
		pos.x = -385;
		sprites[1].transform.localPosition = pos;

		obj1[1] = spritesCopy[1];
		pos = spritesCopy[1].transform.localPosition;
		pos.x = Obj1First;
		spritesCopy[1].transform.localPosition = pos;

		obj2[0] = sprites[2];
		pos = sprites[2].transform.localPosition;
		pos.x = -465;
		sprites[2].transform.localPosition = pos;

		obj2[1] = spritesCopy[2];
		pos = spritesCopy[2].transform.localPosition;
		pos.x = Obj2First;
		spritesCopy[2].transform.localPosition = pos;

		groundFllow = false;
		obj1Fllow = false;
		obj2Fllow = false;
		cosumo.gameObject.SetActive(false);

		sky = sprites[3];

		// Both copies of each layer get the same sprite names, so the sky and weather are simply
		// set twice.
		for (int i = 0; i < 2; ++i)
		{
			switch (nowStageDB.kind)
			{
				case StageDataBase.STAGE_KIND.STAGE_GRASS:
				case StageDataBase.STAGE_KIND.STAGE_GRASS_NIGHT:

					ground[i].SetSprite("bg01_1");
					obj1[i].SetSprite("bg01_2");
					obj2[i].SetSprite("bg01_3");
					sky.SetSprite("bg01_4");

					// The night variant reuses the day sprites and differs only in tint; the day
					// kind sets a fully transparent tint.
					if (nowStageDB.kind == StageDataBase.STAGE_KIND.STAGE_GRASS)
						weather.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
					else if (nowStageDB.kind == StageDataBase.STAGE_KIND.STAGE_GRASS_NIGHT)
						weather.color = new Color(0.2f, 0.3f, 0.7f, 0.3f);

					break;

				case StageDataBase.STAGE_KIND.STAGE_CAVE:
				case StageDataBase.STAGE_KIND.STAGE_CAVE_RED:
					ground[i].SetSprite("bg02_1");
					obj1[i].SetSprite("bg02_2");
					obj2[i].SetSprite("bg02_3");
					sky.SetSprite("bg02_4");
					
					if (nowStageDB.kind == StageDataBase.STAGE_KIND.STAGE_CAVE)
						weather.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
					else if (nowStageDB.kind == StageDataBase.STAGE_KIND.STAGE_CAVE_RED)
						weather.color = new Color(1.0f, 0.3f, 0.2f, 0.3f);
					break;
				// The sea uses the cave sprite set with a blue tint.
				case StageDataBase.STAGE_KIND.STAGE_SEA:
					ground[i].SetSprite("bg02_1");
					obj1[i].SetSprite("bg02_2");
					obj2[i].SetSprite("bg02_3");
					sky.SetSprite("bg02_4");
					weather.color = new Color(0.2f, 0.2f, 1.0f, 0.3f);
					
					break;
				case StageDataBase.STAGE_KIND.STAGE_GRAVE:
				case StageDataBase.STAGE_KIND.STAGE_GRAVE_NIGHT:
					ground[i].SetSprite("bg04_1");
					obj1[i].SetSprite("bg04_2");
					obj2[i].SetSprite("bg04_3");
					sky.SetSprite("bg04_4");
					
					if (nowStageDB.kind == StageDataBase.STAGE_KIND.STAGE_GRAVE)
						weather.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
					else if (nowStageDB.kind == StageDataBase.STAGE_KIND.STAGE_GRAVE_NIGHT)
						weather.color = new Color(0.2f, 0.3f, 0.7f, 0.3f);
					break;
				case StageDataBase.STAGE_KIND.STAGE_DARK_CASTLE:
					ground[i].SetSprite("bg05_1");
					obj1[i].SetSprite("bg05_2");
					obj2[i].SetSprite("bg05_3");
					sky.SetSprite("bg05_4");
					
					if (nowStageDB.kind == StageDataBase.STAGE_KIND.STAGE_DARK_CASTLE)
					{
						weather.color = new Color(0.2f, 0.2f, 0.2f, 0.1f);
					}
					break;
				// The last battle only shows the cosumo object and leaves sprites and tint
				// unchanged; NONE changes nothing at all.
				case StageDataBase.STAGE_KIND.LAST_BATTLE:
					cosumo.gameObject.SetActive(true);
					break;
			}
		}

		// Stopping first keeps a repeated StartObj from running two scroll loops.
		StopAllCoroutines();
		coroutine = StartCoroutine(UpdateStage());		

		// StartCoroutine already ran the first pass before this line, so a pause left over from
		// StopMove still held for that pass.
		stop = false;
	}

	public void StopMove(bool flag)
	{
		stop = flag;
	}

	public override void EndObj()
	{
		base.EndObj();
		StageDelete();
		// StopAllCoroutines also halts any other coroutine on this behaviour.
		if (coroutine != null)
		{
			StopAllCoroutines();
			coroutine = null;
		}
	}

	IEnumerator UpdateStage()
	{
		while (true)
		{
			// Each pass handles the ground, then the two object layers, each with its own speed in
			// units per second, end point and copy spacing.
			for (int i = 0; i < 3 && !stop; ++i)
			{
				float speed = 0.0f;
				float endPoint = 0.0f;
				Vector3 basePoint = Vector3.zero;

				GameObject moveObject = null;
				GameObject followObject = null;

				float distance = 0.0f;

				switch (i)
				{
					case 0:
						speed = 100.0f;
						endPoint = GroundEnd - 1257;
						if (groundFllow)
						{
							moveObject = ground[1].gameObject;
							followObject = ground[0].gameObject;
							basePoint = ground[1].transform.localPosition;
						}
						else
						{
							moveObject = ground[0].gameObject;
							followObject = ground[1].gameObject;
							basePoint = ground[0].transform.localPosition;
						}

						distance = 1915.0f;
						break;

					case 1:
						speed = 40.0f;
						endPoint = -2613.0f;
						if (obj1Fllow)
						{
							moveObject = obj1[1].gameObject;
							followObject = obj1[0].gameObject;
							basePoint = obj1[1].transform.localPosition;
						}
						else
						{
							moveObject = obj1[0].gameObject;
							followObject = obj1[1].gameObject;
							basePoint = obj1[0].transform.localPosition;
						}

						distance = 2307.0f;
						break;

					case 2:
						speed = 10.0f;
						endPoint = -2935.0f;
						if (obj2Fllow)
						{
							moveObject = obj2[1].gameObject;
							followObject = obj2[0].gameObject;
							basePoint = obj2[1].transform.localPosition;
						}
						else
						{
							moveObject = obj2[0].gameObject;
							followObject = obj2[1].gameObject;
							basePoint = obj2[0].transform.localPosition;
						}

						distance = 2535.0f;
						break;
				}

				// Example for the ground with deltaTime 0.02 and the leader at -1048: the leader
				// moves to -1050 and the follower goes to -1050 + 1915 = 865.
				basePoint.x -= Time.deltaTime * speed;

				// On passing the end point nothing moves this frame; next frame the old follower
				// leads from where it stands and the old leader jumps its layer's distance to the
				// right of it.
				if (basePoint.x <= endPoint)
				{
					switch (i)
					{
						case 0:
							groundFllow = !groundFllow;
							break;
						case 1:
							obj1Fllow = !obj1Fllow;
							break;
						case 2:
							obj2Fllow = !obj2Fllow;
							break;
					}
				}
				else
				{
					moveObject.transform.localPosition = basePoint;

					basePoint.x += distance;

					followObject.transform.localPosition = basePoint;
				}
			}

			// Runs once per frame and scales with deltaTime; while StopMove has set stop, no layer
			// moves.
			yield return null;
		}
	}

	void StageDelete()
	{
	}


}

/*
 * Runs the title sequence, stepped by GameManager each frame while in TITLE_SCENE: it waits 0.5 s,
 * then waits for a touch that runs TitleEnd, then waits 1 s and invokes OnTitleEnd.
 */
using UnityEngine;
using System;

public class TitleManager
{
	public System.Action OnTitleEnd;
	private int _scene;
	private float _timer;

	public TitleManager(){
	}

	public void TitleStartSetting()
	{
		// The title view sits at x = -845; TitleEnd moves the camera back to the origin over 0.8
		// s.
		CameraManager.getInstance ().setCameraPoint (new Vector3 (-845, 0, 0));
		UIManager.getInstance ().UI_Open (UIEnum.UI_TYPE.UI_NEW_TITLE);
	}

	public void UpdateTitle()
	{
		_timer += Time.deltaTime;
		switch(_scene){
		case 0:
			if (_timer >= 0.5f) {
				_timer = 0;
				_scene++;	
			}
			break;
		case 1:
			if (Library.IsTouchDown ()) {
				TitleEnd ();
				_scene++;
				_timer = 0;
			}
			break;
		case 2:
			if (_timer >= 1.0f) {
				// The GameManager handler leaves TITLE_SCENE here, so UpdateTitle stops being
				// called while _scene stays 2.
				OnTitleEnd.Invoke ();
			}
			break;
		}
	}


	private void TitleEnd()
	{
		CameraManager.getInstance().moveCamera(new Vector3(0 , 0 , 0 ));

		int storyProgress = SaveLoad.GetStoryProgress ();
		// From SLIME_KING_END_CHECK onward the player is moved along the WayShop route without
		// waiting.
		if (storyProgress >= (int)SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK) {
			RouteObj route = RouteManager.GetInstance ().GetRouteObj (RouteManager.TownRouteNames.WayShop.ToString ());
			PlayerManagerMap.GetInstance ().MoveTargetTownRoute (route, false);
		}

		SoundBgm.main.playBgm (GameEnum.SOUND_TYPE_BGM.stageSelect, true);
		UIManager.getInstance ().UI_Close (UIEnum.UI_TYPE.UI_NEW_TITLE);
	}


}

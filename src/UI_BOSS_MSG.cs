/*
 * Boss warning banner: opening it plays the warning sound and slides the message from x 1200 to x
 * −1200 in 2.5 seconds, then stops all sound and closes.
 */
using UnityEngine;

public class UI_BOSS_MSG : UIBase {

	public static UI_BOSS_MSG main;

	[SerializeField] GameObject msgObj;

	public override void OnStart(UIManager manager)
	{
		base.OnStart(manager);
		type = UIEnum.UI_TYPE.UI_BOSS_MSG;
		main = this;
	}

	public override void OpenMove()
    {
        base.OpenMove();
        SoundManager.main.Play(SoundManager.SOUND_TYPE.warning, false);

        iTween.Stop(msgObj);
        msgObj.transform.localPosition = new Vector3(1200, 0f, 0f);
        iTween.MoveTo(msgObj, iTween.Hash("x", -1200, "time", 2.5f, "easetype", iTween.EaseType.linear, "islocal", true));

        // The delay equals the tween time, so end runs as the slide finishes.
        Invoke("end", 2.5f);
    }

    void end()
    {
        iTween.Stop(msgObj);

        SoundManager.main.allStop ();
      	Close();
    }
}

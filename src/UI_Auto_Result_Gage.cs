/*
 * Shows a shrinking bar for an automatic countdown. SettingAutoGage fills the bar, each Move
 * shortens it by the frame time, and at zero it calls OnGageTimeEnd and closes.
 */
using UnityEngine;

public class UI_Auto_Result_Gage : UIBase {

    [SerializeField]
    GameObject GageObject;

    public static UI_Auto_Result_Gage main;

    float _max_Timer;
    float _now_Timer;

    public System.Action OnGageTimeEnd;
	// Use this for initialization
	public override void OnStart (UIManager manager) {

        base.OnStart(manager);
        this.type = UIEnum.UI_TYPE.UI_AUTO_RESULT_GAGE;

	}

    public override void Move()
    {
        base.Move();

        _now_Timer -= Time.deltaTime;

        float now_scale = _now_Timer / _max_Timer;

        // A touch closes the gage early without calling OnGageTimeEnd.
        if (Library.IsTouch())
        {
            Close();
        }

        if (_now_Timer <= 0f)
        {
            OnGageTimeEnd();
            Close();
        }

        // Scale x is the remaining fraction; for example, 1.5 s left of 3 s gives 0.5.
        GageObject.transform.localScale = new Vector3(now_scale, 1, 1);
    }

    public void SettingAutoGage(float timer)
    {
        _max_Timer = timer;
        _now_Timer = timer;
        GageObject.transform.localScale = new Vector3(1, 1, 1);
    }

}

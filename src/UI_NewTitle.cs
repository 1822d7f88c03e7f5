/*
 * Registers itself as the UI_NEW_TITLE screen on start and adds nothing to UIBase's per-frame
 * update.
 */
using UnityEngine;

public class UI_NewTitle : UIBase
{
    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        // identifierの登録
        type = UIEnum.UI_TYPE.UI_NEW_TITLE;
    }

    //更新時
    override public void Move()
    {
        base.Move();
    }
}

/*
 * Reuses the item result screen with ten slots for gacha draws, laying the clones out in two rows
 * of five at 90 percent scale after the base setup has created them.
 */
using UnityEngine;

public class UI_ItemResultGacha : UI_ItemResult
{
    //================================================================
    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        type = UIEnum.UI_TYPE.UI_ITEM_RESULT_GACHA;

        for (int i = 0; i < ItemIcons.Count; ++i)
        {
            ItemIcons[i].transform.localScale = new Vector3(0.9f, 0.9f, 1);
            // For slot 7: x = -260 + 130 * 2 = 0 and y = 75 - 150 = -75, the middle of the second
            // row.
            ItemIcons[i].transform.localPosition = new Vector3(-260 + 130 * (i % 5), (75 - (i / 5) * 150), 0);
        }
    }
    //================================================================
    protected override int GetMaxItem()
    {
        return 10;
    }
}

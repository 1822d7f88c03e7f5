using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gacha and shop screens' own wiring: the treasure animator with its Treasure1..8 clips, and
/// the shop's four crystal pack buttons with their first-buy double marks.
/// </summary>
public static class GachaScreens
{
	public static void Build(UIBase[] uis)
	{
		foreach (UIEnum.UI_TYPE type in new[] { UIEnum.UI_TYPE.UI_PRIVATE_HOME, UIEnum.UI_TYPE.UI_CASTLE_GACHA }) {
			UI_PrivateHome gacha = (UI_PrivateHome)uis[(int)type];
			tk2dSpriteAnimator treasure = SceneParts.Add<tk2dSpriteAnimator>("originalTreasure", gacha.transform);
			SceneParts.Set(gacha, "originalTreasure", treasure);
			BattlePrefabs.AddTreasureClips(treasure);
			SceneParts.Set(gacha, "animationClip", treasure.clips);
		}

		UI_TOP_SHOP_SEL shop = (UI_TOP_SHOP_SEL)uis[(int)UIEnum.UI_TYPE.UI_TOP_SHOP_SEL];
		ViewLabels packs = SceneParts.View("CristalButtons", shop.transform, null, SceneParts.Names("CristalButton", 4), null, SceneParts.Names("FirstBonus", 4));
		SceneParts.Set(shop, "CristalButtonList", new List<UIButton>(packs.buttons));
		SceneParts.Set(shop, "firstBonusObjectList", new List<GameObject>(packs.objs));
	}
}

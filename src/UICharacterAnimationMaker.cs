/*
 * Loads one character prefab per character kind from Resources, turns each into a UI display and
 * keeps its animeBase in CharaAnimeList, in character kind order. CharacterFirstSetting must run
 * before the list is read. Each call builds a fresh list with new instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICharacterAnimationMaker : MonoBehaviour
{
    /// <summary>
    /// 選ぶのキャラアニメーションリスト
    /// </summary>
    public List<animeBase> CharaAnimeList { get; private set; }

    public void CharacterFirstSetting()
    {
        CharaAnimeList = new List<animeBase>();

        //選ぶキャラクターリスト
        string[] charaList = {
                "CHARA_BRAVER",
                "CHARA_MAHOU",
                "CHARA_SENSHI",
                "CHARA_BUDOUKA",
                "CHARA_SAMURAI",
                "CHARA_HIME",
                "CHARA_PICHAN"
            };

        //生成
        for (int i = 0; i < (int)SkillStatusFixingManager.CHARA_KIND.CHARA_MAX; i++)
        {
            // If the count of CHARA_KIND.CHARA_MAX is greater than this array, this throws
            // IndexOutOfRange.
            Object prefab = Resources.Load("Character/" + charaList[i]);

            //キャラ生成
            GameObject charaObj = Instantiate(prefab) as GameObject;

            // Each prefab must carry an animeBase, a "Bone Animation" child and a CharaBase, or
            // the lines below throw.
            animeBase animeBase = charaObj.GetComponent<animeBase>();
            //親子の管理
            animeBase.transform.parent = this.transform;
            animeBase.transform.localScale = new Vector3(1, 1, 1);

            var bone = animeBase.transform.Find("Bone Animation");

            // Enlarges the bone rig fivefold and puts that one object, not its children, on the UI
            // layer.
            bone.gameObject.transform.localScale = new Vector3(5, 5, 5);

            bone.gameObject.layer = (int)Const.GAME_LAYER.UI;

            //ゲーム用を無効
            var chara = animeBase.gameObject.GetComponent<CharaBase>();

            // Disables the CharaBase component, leaving the animeBase to drive the display.
            chara.enabled = false;

            //アニメーションの管理
            CharaAnimeList.Add(animeBase);
        }
    }
}

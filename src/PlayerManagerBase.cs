/*
 * Holds the party slots and one prefab per character kind; Awake calls the virtual startSetting,
 * so a subclass override runs at that point.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレーヤ-の挙動を管理するクラス
/// </summary>
public class PlayerManagerBase : MonoBehaviour
{
    //キャラ
    [SerializeField]
    [HideInInspector]
    public CharaBase[] Players;	//複数人をいっきにいじくるので

    [SerializeField]
    [HideInInspector]
    public List<CharaBase> PlayerOriginals;

    void Awake()
    {
        startSetting();
    }

    ////////////////////////////////////////////////////////
    //	初期設定.
    //--------------------------------------------------
    public virtual void startSetting()
    {
        //プレーヤーを設定
        Players = new CharaBase[GameConst.PARTY_PLAYER_MAX];

        //プレーヤーのオリジナル作る
        PlayerOriginals = new List<CharaBase>();
        for (int i = 0; i < GameConst.CHARA_KIND_MAX; i++)
        {

            // Prefabs load from Resources under Character/ plus the kind's enum name, in kind
            // order, so PlayerOriginals[k] belongs to kind k; a missing prefab leaves Player null
            // and GetComponent throws.
            SkillStatusFixingManager.CHARA_KIND kind = (SkillStatusFixingManager.CHARA_KIND)i;


            //複数人をいっきにいじくるので
            GameObject Player = Resources.Load("Character/" + kind.ToString()) as GameObject;

            //プレーヤー取得
            PlayerOriginals.Add(Player.GetComponent<CharaBase>());

        }


    }



    void Update()
    {

    }

}

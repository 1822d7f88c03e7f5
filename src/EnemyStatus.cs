/*
 * Per-enemy data shared by the movement, damage and manager code. maxHp and score can only be set
 * through SettingMaxHp, which also fills hp to the new maximum and makes score equal to it.
 * Killing an enemy from full HP therefore scores its max HP. The enums cover enemy types, the
 * current state that gates damage and reactions, the death motion and the boss condition.
 */
using UnityEngine;

/// <summary>
/// 敵のステータス
/// </summary>
public class EnemyStatus {

    //ステータス
    public string name = string.Empty;	    	//名前
    public long hp = 1;    	//HP
    public long maxHp
    {
        get; private set;
    }     // 最大HP
    public long gold = 1;
    public long Cristal = 0;
    public float size = 1f;
    public float deadScaleVal = 1f;
    /// <summary>
    /// Fraction added to incoming damage: 0.2 adds 20%, and -1 or lower makes every hit deal
    /// exactly 1.
    /// </summary>
    public float damgeAddPar;
    public long score
    {
        get; private set;
    }

    public int sort_id; //スポーン時ごとのIDをふっていく
    public bool pushEnd;    //デッキの画面外に出ても消えなくなる。
    public bool nowDead;    //今死んだかどうか
    public bool IsHiding;   //隠れているかどうか

    /// <summary>
    /// Calling this mid-fight refills hp as well as resetting the maximum and score.
    /// </summary>
    public void SettingMaxHp(long val)
    {
        maxHp = val;
        hp     = val;
        score = maxHp;
    }


	/// <summary>
	/// 敵のタイプ
	/// </summary>
	public enum ENEMY_TYPE{
		NONE,
        
        Slime1,
        Slime2,
        Slime3,

		Ghost1,	             
        Ghost2,
        Ghost3,

		GoldSlime,

        BattleTreasure1, //宝箱1
        BattleTreasure2,
        BattleTreasure3,

		Skal,
        Boss,
        Leader,
        Snake,
        PoisonMushroom,
        Moai,
        Golem,
        Squid,
        Shark,
        Mandragora,

        DeadTree,
        Gargoyle,
        Chimera,

        Lich
	}

    //状態
    public enum NOW_STATUS {
        NORMAL,     //通常
        DAMAGE,     //ダメージ中
        DEAD,       //死亡
        HOLD        //押さえ込み状態
    };

    //死んだ時の振り向き系
    public enum DEAD_TYPE {
        NONE,
        UPPER,  //上に傾く
        UNDER,  //下に傾く
        STRAIGHT, //下から 右上へ↗
        STRAIGHT_L, //下から 左上へ↖
        RANDOM,   //メチャメチャ遠くまで
        BOUND,  //はね返り
        COLD,   //寒い
        HOT     //熱い
    }
    public DEAD_TYPE DeadType;

    /// <summary>
    /// In the shown code, NORMAL_BOSS always shows the HP bar and triggers victory when it dies.
    /// BOSS shows the bar only while targeted. Both skip the knockback reaction.
    /// </summary>
    public enum ENEMY_CONDITION
    {
        NORMAL,
        NORMAL_BOSS,
        BOSS
    }

    public ENEMY_CONDITION condition;
    public ENEMY_TYPE typeEnemy;
    public NOW_STATUS nowStatus;

}

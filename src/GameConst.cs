/*
 * Holds the game's shared tuning values as static colours and compile-time constants. These cover
 * damage colours, bracketed hex colour tags, rarity colours, stage and screen geometry, battle
 * limits, gacha and reward amounts, and experience multipliers. The class has no methods, so other
 * classes read these fields directly, as CharaStatusSaveData.GetNextExp does with the LEVEL_*
 * values.
 */
using UnityEngine;

public class GameConst : MonoBehaviour
{
    /// <summary>
    /// Unity Color components run from 0 to 1, and this three-argument constructor leaves alpha at
    /// 1. These are static fields rather than const, so they can be reassigned at run time.
    /// </summary>
    public static Color FIRE_DAMAGE_COLOR = new Color(1, 0.25f, 0.25f);
    public static Color FROST_DAMAGE_COLOR = new Color(0, 0.5f, 1);
    public static Color WIND_DAMAGE_COLOR = new Color(0,1,0.5f);
    public static Color EARTH_DAMAGE_COLOR = new Color(0.5098039f ,0.3529412f ,0);

    /// <summary>
    /// Six-digit RGB hex codes in square brackets; REA_5 holds the same code as
    /// PLAYER1_COLOER_LABEL.
    /// </summary>
    public const string PLAYER1_COLOER_LABEL = "[ff0000]";
    public const string PLAYER2_COLOER_LABEL = "[0000ff]";
    public const string PLAYER3_COLOER_LABEL = "[00ff00]";
    public const string DEF_COLOR = "[555555]";
    /// <summary>
    /// Within each S/M/L trio the varying channels step from 09 to 08 to 07, so the three colours
    /// look almost identical but compare as different strings.
    /// </summary>
    public const string BLUE_COLOR_S = "[0909ff]";
    public const string BLUE_COLOR_M = "[0808ff]";
    public const string BLUE_COLOR_L = "[0707ff]";
    public const string RED_COLOR_S = "[ff0909]";
    public const string RED_COLOR_M = "[ff0808]";
    public const string RED_COLOR_L = "[ff0707]";
    public const string GREEN_COLOR_S = "[09ff09]";
    public const string GREEN_COLOR_M = "[08ff08]";
    public const string GREEN_COLOR_L = "[07ff07]";
    public const string YERROW_COLOR_S = "[ffff09]";
    public const string YERROW_COLOR_M = "[ffff08]";
    public const string YERROW_COLOR_L = "[ffff07]";
    public const string PURPLE_COLOR_S = "[ff09ff]";
    public const string PURPLE_COLOR_M = "[ff08ff]";
    public const string PURPLE_COLOR_L = "[ff07ff]";

    public const string BLACK = "[000000]";
    public const string REA_1 = "[ffffff]";	//通常
    public const string REA_2 = "[44ff44]";	//レア1★1
    public const string REA_3 = "[8888ff]";	//レア★2
    public const string REA_4 = "[ff44ff]";	//レア★3
    public const string REA_5 = "[ff0000]";	//レア★4
    public const string REA_6 = "[ffff00]";	//レア★5

    //HPが0以下になったらね
    public const float MPHEAL_ENEMYDEAD = 1f;

    //GROUND = 地面

    //キャラクターの退場位置
    public const float GROUND_MAX_Y = 160f;
    /// <summary>
    /// The exit band is symmetric around zero, reaching 160 above and 160 below.
    /// </summary>
    public const float GROUND_MIN_Y = -160f;

    public const float SKY_MAX_Y = 280f;	//空の高さ

    public const int MAX_SKILL = 25;		//スキル上限レベル
	public	const int	MAX_SKILLNUM	= 6;	//スキル数上限

    public const int SPECIAL_SKILL = 5;		//ランダム 必殺技 ID

    public const int	MAX_SHOT = 30;
    public const int	GACHA_HOUR = 1;
    public const int	MAX_AWAKENING_LEVEL = 10;	//一覚醒レベル数
    public const int	LEVEL_RESET_RANDOMSTAGE_MINUTE = 30;	//ランダムダンジョンが再開できますた場合の再開できるために必要な時間
    public const int	BOSS_BASELEVEL = 100;
    public const int	BOSS_LEVEL_VAL = 50;
    public const int	SKILL_MAX_LEVEL_FIRST = 3;		//スキル序盤限界
    public const	int	SKILL_MAX_LEVEL_VAL	=	6;
    public const int MAX_ENEMY = 60;
    public const int ENEMY_KIND_MAX = 5;

    public const int	ITEM_GET_MAX = 4;
    public const float LOSE_POINT = 160f;	//負けた時のポイント
    public const float DEAD_POINT = -300f;		//死んだ時のポイント
    public const float SP_POINT = 21500f;		//新規キャラの登場ポイント
    public const float FIRST_POINT = 100f;		//初回の値
    public const float BASE_POINT = 320;		//プレイヤー達の中心位置
    public const float OVERLAP_DISTANCE = 25;	//最前線に立っている2体のプレイヤーの接近可能距離
    public const int RANDOM_STAGE_NUM = 3;		//ランダムステージの数

    public const int STAGE_MAX = 10;			//最大ステージ数
    public const float INTERVAL_POINT = 30;		//敵のベースポイント 30 * bai + floatの数字(一番前の敵からの最低距離)

    public const float KAMAE_POINT = 150;		//後衛キャラ達の位置
    public const float GROUND_Y = 515;			//画面上部から地面磨での距離
    public const float GROUND_RESURT_Y = 280;	//リザルト画面での地面の高さ

    public const int MAX_KAMAE_NUM = 30;		//カメラをズームさせたときの画角のオブジェクト数

    public const float ATTACK_WAIT = 0.3f;		//攻撃の時間
    public const int CHARA_KIND_MAX = 7;		//持つことができる
    /// <summary>
    /// PARTY_PLAYER_MAX and MAX_PLAYER are both 3.
    /// </summary>
    public const int PARTY_PLAYER_MAX = 3;		//冒険者PTの上限
    public const int PLAYER_DATA_MAX = 30;		//使える最大人数
    public const int SPECIAL_ITEM_MAX = 100;
    public const int SPECIAL_ITEM_LEVELUP = 100;//レベルアップボーナス
    /// <summary>
    /// A 640 by 960 layout, taller than it is wide.
    /// </summary>
    public const int ScreenSizeX = 640;		//スクリーンの横幅
    public const int ScreenSizeY = 960;		//スクリーンの高さ
    public const int Stage_Center = 0;		//中央の位置
    public const int HOME_MAP_DUNGEON_CENTER = 765;		//ダンジョンから奥の地点

    public const int Target_EnemyRangePush = 700;
    public const int Target_EnemyHukidasiRange = 400;	//敵の吹き出し検知範囲

    public const int BACK_GROUND_SORA_SIZE = 1026;		//空幅
    public const int BACK_GROUND_SORA_SIZE_TITLE = 1535;	//タイトル空幅
    public const int BACK_GROUND_SIZE = 513;		//地面幅 

    public const int DEAD_ENEMY_BAI = 5000;			//死んだ時に、移動が止まるセリフ

    public const int HIT_MAXNUM = 40;				//ヒットの最大数

    public const int MAX_RANKING_NUM = 30;
    public const float MAX_SP = 100;
    public const int MAX_PLAYER = 3;				//プレイヤーの最大人数

    public const	int	LEVEL_POWERUP	= 3;			//レベルアップの強化値
    public const	int	SKILL_LEVEL_POWER	= 10;		//スキルレベル強化値
    public const	int	SKILL_AWAKENING_POWER	= 15;	//スキル覚醒強化値

    // ガチャ詳細
    public const int MAX_NORMAL_GACHA = 10;
    public const int MAX_CRISTAL_GACHA = 10;
    /// <summary>
    /// At a cost of 30 per crystal gacha, STAGE_ALL_CLEAR_CRISTAL of 50 pays for one pull with 20
    /// left, and REVIEW_CRISTAL of 100 pays for three with 10 left.
    /// </summary>
    public const int CRISTAL_GACHA_COST = 30;
    public const int STAGE_ALL_CLEAR_CRISTAL = 50;//全クリボーナス
    public const int	ITEM_LEVEL_CUT_VAL = 5;

    public const int	MOVIE_CRISTAL	= 10;	//動画をみた時の1日に獲得できるクリスタル数
    public const int	REVIEW_CRISTAL	= 100;	//レビューを書いたしたときに獲得できるクリスタル数

    /// <summary>
    /// Multipliers read by CharaStatusSaveData.GetNextExp. Each value applies from its named level
    /// upward until the next one takes over, so levels 20 to 29 use 10000 and levels 50 to 99 use
    /// 30000.
    /// </summary>
    public const int	LEVEL_BASE_EXP	= 1000;
    public const int	LEVEL_10_EXP	= 5000;
    public const int	LEVEL_20_EXP	= 10000;
    public const int	LEVEL_30_EXP	= 20000;
    public const int	LEVEL_50_EXP	= 30000;
    public const int	LEVEL_100_EXP	= 50000;
    public const int	LEVEL_150_EXP	= 100000;
    public const int	LEVEL_200_EXP	= 200000;
    public const int	LEVEL_300_EXP	= 500000;
    public const int	LEVEL_500_EXP	= 1500000;

	public	const	int	MAX_RESET_NUM	= 5;	//リセット上限

    /// <summary>
    /// A Unity layer index; Unity layers run from 0 to 31.
    /// </summary>
    public const int	UI_CHARACTER_LAYER = 11;
    public const int ENEMY_KILL_SCORE_PAR = 1500;//敵の倒した時の獲得スコア
    public const int MAX_NAME_LENGTH = 20;
    /// <summary>
    /// At the 60 frames per second set by Library.settargetFrameRate, 16 frames is about 0.27
    /// seconds.
    /// </summary>
    public const int MAX_SLIP_TIMER = 16;//16フレで動く

}

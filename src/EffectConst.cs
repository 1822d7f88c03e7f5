using UnityEngine;

public class EffectConst
{
    public enum EFFECT_HIT_TARGET
    {
        HIT_TARGET_PLATER,    //プレイヤーを攻撃
        HIT_TARGET_ENEMY,    //敵を攻撃
        HIT_TARGET_PARTS,   //ブロック
    }

    /// <summary>
    /// エフェクトの出す相手
    /// </summary>
    public enum EFFECT_CREATE_TYPE
    {
        None,  //なし
        My,   //プレイヤー
        Enemy, //エネミー
    }

    /// <summary>
    /// エフェクトの種類
    /// </summary>
    public enum EFFECT_TYPE
    {
          Lightning = 0, //勇者ライトニング
          LightningHit, //勇者ライトニングヒット
          Slash,    　　 //勇者スラッシュ
          SlashCross,　　 //勇者スラッシュクロス
          SlashTrain,　　 //勇者スラッシュ列車
          SlashLine,　　　 //勇者スラッシュライン
          SlashLineSP,　　 //勇者ライトニングユーbyスペシャル断末魔
          SlashShot,　　　 //勇者ショット
          Charge,　　　　　//勇者チャージ
          CrossSlash,　　　//勇者クロススラッシュ
          DamageNum,　　　 //ダメージエフェクト画像
          Impuct,            /// ブロックヒットインパクト
          ImpuctLine,            /// ブロックヒットインパクトbyスペシャル断末魔
          Vision,           //勇者展開
          BossDeadBom,　　 //特別なボス用の死亡ボム
          Bom,             //ボムエフェクト
          LvUp,             //レベルアップエフェクト
          SkillLvUp,       //スキルレベルアップエフェクト
          Ground,           //地形エフェクト
          GroundSmale,      //地形の小さいエフェクト
          FrostShot,      //霜の魔女射撃
          FrostBaria,    //霜の魔女バリア
          FrostBreath,    //霜の魔女シールド
          FrostFlare,     　//斬撃
          FreezeCloud,      //凍てつく雲
          Hadou,            //波動スキル
          HadouSmale,      //波動スキルのちっさくなる
          HadouUpper,       //スキルのアッパー
          Tornado,　　　　  //スキルの竜巻
          Aura,　　　　　   //オーラ
          HitImpact,        //衝撃
          EarthShot,        //地の魔女射撃
          Freeze,            //凍結床
          Icicle,             //氷柱
          MagicSacle,             //魔方陣
          FrostBirst,        //霜の魔女の大技
          FreezeBarn,        //凍てつく壁
          Flash,        //kichRect
          SkillSerihu,       //スキルの立体セリフ
          BossSerihu,       //ボスの立体セリフ
          SkillAwakening,   //スキル会得
          LanceThrown,   //槍投げる
          PowerLanceThrown,   //槍投げる強い
          LanceSpecialBefore,   //槍スペシャル前
          LanceSpecialShot,   //槍スペシャルショットトレイル
          FireBreath,         //炎の吐息
          FireDead,         //炎の亡骸
          SpecialPichan,   //対魔王攻撃ロゴ
          DoramuThrown,    //ドラムボム
          DoramuBom,      //ドラムボム着弾時
          OilShock,       //石油がはじける効果
          UnderFireBreath,        //劫火の吐息
          FireBreathSkill3,        //神龍新発見α式
          AxShot,        //ポーラー新3
          SpecialStop, //傷口の割に全然痛くねぇぞ
          Num
    }

    /// <summary>
    /// Pool cap per EFFECT_TYPE, indexed by the enum value, so entries must follow the enum order
    /// and one must exist for each type before Num.
    /// </summary>
    public static int[] EffectMax =
    {
       7,  //勇者ライトニング
       4, //勇者ライトニングヒット 
       5,    //勇者スラッシュ　
       1,  //勇者スラッシュクロス
       1, //勇者スラッシュ列車
       10, //勇者スラッシュライン
       1,
       5,//勇者スラッシュショット 
       1, //勇者チャージ
       3, //勇者クロススラッシュ
       35,//ダメージ数表示
       15,//コライダーヒットエフェクト
       8,//コライダーヒットエフェクトライン
       15,//勇者展開
       2,//特別なボス用の死亡ボム
       10,//ボム
       3,//LvUPエフェクト
       3,//SkillLvUPエフェクト
       6,//地形エフェクト
       6,//地形の小さいエフェクト
       5,//霜の魔女射撃
       6,//霜の魔女バリア
       1,//霜の魔女シールド
       1,//斬撃
       1,//凍てつく雲
       1,//波動スキル
       10,//波動スキルの縮小
       1,//波動スキルのアッパー
       2,//竜巻
       4,//オーラ
       10,//衝撃
       10,//地の魔女射撃
       15,//凍結床
       1,//氷柱
       1,//魔方陣
       15,//霜の魔女の大技
       1,//凍てつく壁
       10,//Flash
       3,//スキルの立体セリフ
       1,//ボスの立体セリフ
       5,//スキル会得
       12,//槍投げる
       1,//槍投げる強い
       1,//槍スペシャル前
       4,//槍スペシャルショットトレイル
       1,//炎の吐息
       10,//炎の亡骸
       1,//対魔王ロゴ
       6,//ドラムボム
       6,//ドラムボム着弾時
       1,//石油がはじける効果
       1,//劫火の吐息
       1,//FireBreathSkill3
       10,//AxShot
       1,//SpecialStop
    };



    /// <summary>
    /// Upper limit for a single effect type.
    /// </summary>
    public static int Effect_MAX_One = 25;
}

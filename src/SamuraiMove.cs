/*
 * Drives one character's battle moves from the bit flag of the skill about to be used. AttackSkill
 * sets how close each skill must get before Infighting, with one skill charging an aura first, and
 * goAction picks the matching animation; both then fall back to the base class. onStart binds the
 * character's skill table and near-target mode, and getSkillAnime converts a skill index to an
 * animation name.
 */
using UnityEngine;

public class SamuraiMove : CharaBase
{
    private enum AnimeSamuraiType
    {
        slash,
        thrust,
        ryuuDan,
        zigokuOroshi,
        wRash,
        geneiKen,
        musou,

        //最後に入れろ
        Num
    };

    //スキル3に対応したビットシフト
    private const int NORMAL_SLASH = 1 << 0;
    private const int NORMAL_THRUST = 1 << 1;
    private const int NORMAL_RYUUDAN = 1 << 2;
    private const int NORMAL_ZIGOKU_OROSHI = 1 << 3;
    private const int NORMAL_ZYUSEN = 1 << 4;
    private const int MUSOU = 1 << 5;


    // Use this for initialization
    public override void onStart()
    {
        base.onStart();
        //パラメータ
        skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_SAMURAI);

        status.targetType = CharaStatus.CHARA_TARGET.NEAR_TARGET;
    }

    public override string getSkillAnime(int index)
    {
        // Enum.Parse reads the index as a number, so 3 gives "zigokuOroshi" and 5 gives
        // "geneiKen"; an index with no named value comes back as its digits.
        AnimeSamuraiType anime = (AnimeSamuraiType)System.Enum.Parse(typeof(AnimeSamuraiType), index.ToString());
        string ani = anime.ToString();
        return ani;
    }

    public override void AttackSkill()
    {
        long flag = status.skillBitNow;	//これから使うスキルのビットフラグ

        // Each skill closes to its own distance, from 80 for NORMAL_ZIGOKU_OROSHI to 250 for
        // MUSOU; a flag with several bits set matches no case and only the base call runs.
        switch (flag)
        {
            case NORMAL_SLASH:
                setTargetInfightDistance(100); //通常
                Infighting();
                break;

            case NORMAL_THRUST:
                setTargetInfightDistance(120); //通常
                Infighting();
                break;

            case NORMAL_RYUUDAN:
                setTargetInfightDistance(130); //通常
                Infighting();
                break;

            case NORMAL_ZIGOKU_OROSHI:
                // The charge starts before the approach, with a timer of 1.0.
                ChargeAura(1.0f);
                setTargetInfightDistance(80); //通常
                Infighting();
                break;

            case NORMAL_ZYUSEN:
                setTargetInfightDistance(100); //通常
                Infighting();
                break;

            case MUSOU:
                setTargetInfightDistance(250); //通常
                Infighting();
                break;
        }

        base.AttackSkill();
    }

    public override void goAction()
    {
        long flag = status.skillBitNow;

        switch (flag)
        {
            case NORMAL_SLASH://斩击
                setAnime(AnimeSamuraiType.slash, string.Empty, true);
                break;
            case NORMAL_THRUST: //突击
                setAnime(AnimeSamuraiType.thrust, string.Empty, true);
                break;

            case NORMAL_RYUUDAN: //流弹
                setAnime(AnimeSamuraiType.ryuuDan, string.Empty, true);
                break;

            case NORMAL_ZIGOKU_OROSHI: //地狱卸
                setAnime(AnimeSamuraiType.zigokuOroshi, string.Empty, true);
                break;

            case NORMAL_ZYUSEN:   //连闪
                setAnime(AnimeSamuraiType.wRash, string.Empty, true);
                break;

            case MUSOU:   //无双
                setAnime(AnimeSamuraiType.musou, string.Empty, true);
                break;
        }

        base.goAction();
    }

    /// <summary>
    /// Shared start of a charge: plays the status-up sound, adds a light red aura and passes timer
    /// on to SetChargeTimer.
    /// </summary>
    private void ChargeAura(float timer)
    {
        SoundManager.main.Play(SoundManager.SOUND_TYPE.statusup, false, 1.0f, 0.8f);
        AuraCreate(new Color(1.0f, 0.5f, 0.5f));
        SetChargeTimer(timer);
    }
}

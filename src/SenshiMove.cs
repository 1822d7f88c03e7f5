/*
 * Drives one character's battle moves from the bit flag of the skill about to be used. AttackSkill
 * either closes to a per-skill distance or, for two skills, walks to a fixed point. goAction
 * starts the animation, and for SMASH and RASH starts a charge pose with sound, aura and timer;
 * EndCharge then swaps those two into their strike animations. getSkillAnime converts a skill
 * index to an animation name.
 */
using UnityEngine;

public class SenshiMove : CharaBase
{
    private enum AnimeSenshiType
    {
        slash,
        tomahawk,
        smash,
        rash,
        stone,
        powerSave,
        powerSaveW,
        Skill4,

        Num
    };

    //スキル3に対応したビットシフト
    private const int NORMAL_SLASH = 1 << 0;
    private const int TOMAHAWK = 1 << 1;
    private const int SMASH = 1 << 2;
    private const int RASH = 1 << 3;
    private const int MALUTI = 1 << 4;
    private const int STONE = 1 << 5;

    public override string getSkillAnime(int index)
    {
        // Names follow the enum order, so 4 gives "stone", 5 "powerSave" and 7 "Skill4"; an index
        // with no named value comes back as its digits.
        AnimeSenshiType anime = (AnimeSenshiType)System.Enum.Parse(typeof(AnimeSenshiType), index.ToString());
        string ani = anime.ToString();
        return ani;
    }


    public override void onStart()
    {
        base.onStart();
        //パラメータ
        skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_SENSHI);

        status.targetType = CharaStatus.CHARA_TARGET.NEAR_TARGET;

    }

    public override void AttackSkill()
    {
        long flag = status.skillBitNow;	//これから使うスキルのビットフラグ
        switch (flag)
        {
            case NORMAL_SLASH:
                setTargetInfightDistance(120); //通常
                Infighting();
                break;

            case TOMAHAWK:
                setTargetInfightDistance(220);
                Infighting();
                break;

            case SMASH:
                setTargetInfightDistance(200);
                Infighting();
                break;

            case RASH:
                setTargetInfightDistance(150);
                Infighting();
                break;

            case MALUTI:
            case STONE:
                // These two skills walk to a fixed local point instead of closing in on the
                // target.
                setTargetMovePoint(new Vector3(-245.0f, 0.0f, 0.0f));
                startMoveTargetPoint();
                break;
        }

        base.AttackSkill();
    }

    public override void goAction()
    {
        long flag = status.skillBitNow;

        switch (flag)
        {
            case NORMAL_SLASH:
                setAnime(AnimeSenshiType.slash, string.Empty, true);
                break;

            case TOMAHAWK:
                setAnime(AnimeSenshiType.tomahawk, string.Empty, true);
                break;

            case SMASH:
                // SMASH and RASH first play a charge pose rather than the strike; RASH gets a
                // charge timer of 1.0 against SMASH's 0.5 and a deeper red aura.
                setAnime(AnimeSenshiType.powerSave, string.Empty, true);
                SoundManager.main.Play(SoundManager.SOUND_TYPE.statusup, false, 1.0f, 0.8f);
                AuraCreate(new Color(1.0f, 0.5f, 0.5f));
                SetChargeTimer(0.5f);
                break;

            case RASH:
                setAnime(AnimeSenshiType.powerSaveW, string.Empty, true);
                SoundManager.main.Play(SoundManager.SOUND_TYPE.statusup, false, 1.0f, 0.8f);
                AuraCreate(new Color(1.0f, 0.3f, 0.3f));
                SetChargeTimer(1.0f);

                break;

            case MALUTI:
                setAnime(AnimeSenshiType.Skill4, string.Empty, true);
                break;

            case STONE:
                setAnime(AnimeSenshiType.stone, string.Empty, true);
                break;
        }

        base.goAction();
    }

    protected override void EndCharge()
    {
        base.EndCharge();

        long flag = status.skillBitNow;
        // Only the two charged skills react here, switching from the charge pose to the strike;
        // other flags leave the animation as base.EndCharge left it.
        switch (flag)
        {
            case SMASH:
                setAnime(AnimeSenshiType.smash, string.Empty, true);
                break;
            case RASH:
                setAnime(AnimeSenshiType.rash, string.Empty, true);
                break;
        }

    }
}

/*
 * Drives one character's battle moves from the bit flag of the skill about to be used. AttackSkill
 * reads status.skillBitNow and either closes to a fixed in-fight distance or walks to a fixed
 * point, then hands over to the base class. goAction reads the same flag to pick the animation.
 * onStart binds the character's skill table and near-target mode, and getSkillAnime turns a
 * numeric skill index into an animation name.
 */
using UnityEngine;

public class PichanMove : CharaBase
{
    //通常攻撃
    public enum AnimePichanType
    {
        Attack,
        Skill1,
        Skill2,
        Skill3,
        Skill4,
        Special,  //必殺技

        Num
    }


    public override string getSkillAnime(int index)
    {
        // Enum.Parse reads the index as a number, so 2 gives Skill2 and ToString returns "Skill2";
        // an index with no named value comes back as its digits.
        AnimePichanType anime = (AnimePichanType)System.Enum.Parse(typeof(AnimePichanType), index.ToString());
        string ani = anime.ToString();
        return ani;
    }


    //スキル1に対応したビットシフト
    private const int NORMAL = 1 << 0;
    private const int SKILL_1 = 1 << 1;			//突
    private const int SKILL_2 = 1 << 2;			//矢
    private const int SKILL_3 = 1 << 3;			//流
    private const int SKILL_4 = 1 << 4;			//轟与刃
    private const int SPECIAL = 1 << 5;			//斬撃

    private int[] pars;

    public override void onStart()
    {
        base.onStart();
        //パラメータ
        skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_PICHAN);

        status.targetType = CharaStatus.CHARA_TARGET.NEAR_TARGET;
    }

    public override void AttackSkill()
    {
        long flag = status.skillBitNow;	//これから使うスキルのビットフラグ
        // Flags are compared as exact values, so a value with more than one bit set matches no
        // case and only the base call runs.
        switch (flag)
        {
            case NORMAL:
            case SKILL_1:
            case SKILL_3:
            case SKILL_4:
                setTargetInfightDistance(225); //通常
                Infighting();
                break;
            case SKILL_2:
                setTargetInfightDistance(225); //通常
                Infighting();
                break;
            case SPECIAL:
                // Instead of closing on the target, the special walks to a fixed local point.
                setTargetMovePoint(new Vector3(-285.0f, 0.0f, 0.0f));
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
            case NORMAL:
                setAnime(AnimePichanType.Attack, string.Empty, true);
                break;
            case SKILL_1:
                setAnime(AnimePichanType.Skill1, string.Empty, true);
                break;
            case SKILL_2:
                setAnime(AnimePichanType.Skill2, string.Empty, true);
                break;
            case SKILL_3:
                setAnime(AnimePichanType.Skill3, string.Empty, true);
                break;
            case SKILL_4:
                setAnime(AnimePichanType.Skill4, string.Empty, true);
                break;
            case SPECIAL:
                setAnime(AnimePichanType.Special, string.Empty, true);
                break;
        }

        base.goAction();
    }
}

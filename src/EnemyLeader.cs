/*
 * Specialises EnemyMove's setup and death for leader and boss enemies. CreateData runs the base
 * setup, then replaces the status name with a fixed display string chosen by enemy type. Types
 * with no case, such as NONE, Boss and Leader, end up with an empty name. dead() skips enemies
 * already marked DEAD. For an enemy whose condition is NORMAL_BOSS it also switches effects off,
 * places an explosion effect on the enemy and, in the battle scene, deletes every enemy and starts
 * the victory sequence.
 */
using UnityEngine;

/// <summary>
/// リーダー +ボス
/// </summary>
public class EnemyLeader : EnemyMove {

    //生成関数
    public override void CreateData(EnemyStatus.ENEMY_TYPE type,float strong, float size = 1f, EnemyStatus.ENEMY_CONDITION condition = EnemyStatus.ENEMY_CONDITION.NORMAL)
    {
        base.CreateData(type, strong, size,condition);
        // The name is emptied first so each case below appends to an empty string, which replaces
        // any name the base setup set.
        Status.name = string.Empty;

        // Every case appends exactly one name, so the result depends only on type.
        switch(type)
        {
        case EnemyStatus.ENEMY_TYPE.Slime1:
            Status.name += "史莱姆";
            break;
        case EnemyStatus.ENEMY_TYPE.Slime2:
            Status.name += "蓝色史莱姆";
            break;
        case EnemyStatus.ENEMY_TYPE.Slime3:
            Status.name += "EXP史莱姆";
            break;
        case EnemyStatus.ENEMY_TYPE.GoldSlime:
            Status.name += "黄金史莱姆";
            break;
        case EnemyStatus.ENEMY_TYPE.Ghost1:
            Status.name += "幽灵";
            break;
        case EnemyStatus.ENEMY_TYPE.Ghost2:
            Status.name += "死灵";
            break;
        case EnemyStatus.ENEMY_TYPE.Ghost3:
            Status.name += "红死灵法师";
            break;
        case EnemyStatus.ENEMY_TYPE.Skal:
            Status.name += "骷髅骑士";
            break;
        case EnemyStatus.ENEMY_TYPE.BattleTreasure1:
            Status.name += "简陋的箱子";
            break;
        case EnemyStatus.ENEMY_TYPE.BattleTreasure2:
            Status.name += "金宝箱";
            break;
        case EnemyStatus.ENEMY_TYPE.BattleTreasure3:
            Status.name += "宝珠箱";
            break;
        case EnemyStatus.ENEMY_TYPE.Snake:
            Status.name += "大蛇";
            break;
        case EnemyStatus.ENEMY_TYPE.PoisonMushroom:
            Status.name += "毒蘑菇";
            break;
        case EnemyStatus.ENEMY_TYPE.Moai:
            Status.name += "摩艾石像";
            break;
        case EnemyStatus.ENEMY_TYPE.Golem:
            Status.name += "巨像兵";
            break;
        case EnemyStatus.ENEMY_TYPE.Squid:
            Status.name += "乌贼";
            break;
        case EnemyStatus.ENEMY_TYPE.Shark:
            Status.name += "鲨鱼";
            break;
        case EnemyStatus.ENEMY_TYPE.Mandragora:
            Status.name += "曼陀罗草";
            break;
        case EnemyStatus.ENEMY_TYPE.DeadTree:
            Status.name += "僵尸树";
            break;
        case EnemyStatus.ENEMY_TYPE.Gargoyle:
            Status.name += "石像鬼";
            break;
        case EnemyStatus.ENEMY_TYPE.Chimera:
            Status.name += "奇美拉";
            break;
        case EnemyStatus.ENEMY_TYPE.Lich:
            Status.name += "死灵法师";
            break;

        }
    }

    public override void dead()
    {
        // If the enemy is already DEAD, neither the base death nor the boss handling runs again.
        if (Status.nowStatus == EnemyStatus.NOW_STATUS.DEAD) {
            return;
        }
        base.dead();

        //ボスの時
        if( Status.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS )
        {
            // Effects are switched off before the explosion is created, and the explosion is then
            // moved onto the boss.
            EffectManager.main.EffectOff();
            EffectMain eff = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Bom);
            eff.transform.position = transform.position;
            // Outside the battle scene the explosion still plays, but no enemies are removed and
            // victory is not started.
            if (GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BATTLE_SCENE) {
                EnemyManager.getInstance().EnemyAllDelete();
                GameManager.getInstance().StartVictory();

            }
        }
    }
}

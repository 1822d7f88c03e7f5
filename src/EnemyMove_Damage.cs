/*
 * Applies damage and the hit reaction for one enemy, using the EnemyMove, EnemyStatus and
 * animation base given at construction. DamageExecution turns an attack value into final damage,
 * adds score and subtracts HP. When HP reaches 0 and Dead is set, it grants gold and crystals,
 * calls dead() and returns true. Otherwise it refreshes the boss HP bar and arms the reaction
 * through DamageHitCountSetting. DamageMove must then be called repeatedly, since it counts down
 * with Time.deltaTime. For bosses it only waits out a one-second timer; other enemies go through a
 * four-stage push, shake and return. Hits that land before a reaction ends raise the hit chain
 * counter, which both raises later damage and shortens the push.
 */
using UnityEngine;

/// <summary>
/// エネミー→ダメージ
/// </summary>
public class EnemyMove_Damage  {
    //ダメージ時間カウント
    private int damageScene = 0;
    /// <summary>
    /// Counts hits since the last InitHitCount. It adds count/30 of extra damage and sets the push
    /// distance and tilt in DamageMove.
    /// </summary>
    private int _damage_HitPluse = 0;
    private EnemyMove _enemyMove;
    private EnemyStatus _enemyStatus;
    private EnemyAnimeBase _animeBase;

    /// <summary>
    /// Countdown for the current reaction stage; each stage sets it when it starts.
    /// </summary>
    private float damageTimer = 0f;
    // Where the enemy stood when the knockback began; the move back returns there after any push.
    private float damageBaseX = 0f;

    /// <summary>
    /// 初期化
    /// </summary>
    public EnemyMove_Damage(EnemyMove enemy,EnemyStatus status,EnemyAnimeBase animeBase)
    {
        _enemyMove = enemy;
        _enemyStatus = status;
        _animeBase = animeBase;
    }


    /// <summary>
    /// ダメージ処理
    /// </summary>
    public bool DamageExecution(out int damNum,int attack,int charaIndex,bool Dead,EnemyStatus.DEAD_TYPE deadType)
    {
        damNum = attack;

        GameManager gManager = GameManager.getInstance();

        // With attack 100 and damgeAddPar 0.2, this gives 100 + 20 = 120.
        damNum = damNum + (int)(damNum * _enemyStatus.damgeAddPar) ;
        // The random bonus comes from Library.getRandomInt(0, damNum/10) using integer division;
        // for 120 that is getRandomInt(0, 12).
        damNum = damNum + Library.getRandomInt(0, damNum/10);

        // Damage is already calculated at this point, but nothing is applied after game over or
        // victory, and the result is false.
        if( gManager.getScene() == GameManager.GAME_SCENE.GAMEOVER_SCENE ||
            gManager.getScene() == GameManager.GAME_SCENE.VICTORY_SCENE)
        {
            return false;
        }
        
        // A Boss keeps its existing dead type and colour; every other type takes the attack's dead
        // type and a red tint.
        if (_enemyStatus.typeEnemy == EnemyStatus.ENEMY_TYPE.Boss) {
           
        }
        else {
            _enemyStatus.DeadType = deadType;
            _animeBase.setColor(new Color(1f, 0.5f, 0.5f, 1f));
        }

        // Integer maths with the multiplication first: 120 damage after 3 chained hits becomes 120
        // + 360/30 = 132.
        damNum = damNum + damNum * _damage_HitPluse / 30;

        if (_enemyMove.targetWeak) {

            // A weak-point target takes five times the damage, applied after the chain bonus.
            damNum = damNum * 5;
        }

        //固有アイテム加算にダメージ増加スキルあり
        int addSpecialItem = gManager.specialItemDataBase.GetAddDamage((int)PlayerManager.GetInstance().GetPlayer(charaIndex).charakind);
        // The int overload of Random.Range leaves out its upper bound, so a value of 5 adds 0 to
        // 4.
        if (addSpecialItem >= 1)  {

            damNum = damNum + Random.Range(0, gManager.specialItemDataBase.GetAddDamage((int)PlayerManager.GetInstance().GetPlayer(charaIndex).charakind));
        }

        damNum = _enemyMove.EnemyBadStatusManager.CalculationBadStatusAddDamage( damNum );

        //バッドステート：攻撃ダメージが０以下==BPM
        if (_enemyStatus.damgeAddPar <= -1f) {

            // A damgeAddPar of -1 or lower forces exactly 1 damage and overrides every bonus
            // above, including the weak-point multiplier.
            damNum = 1;
        }
        
        _enemyMove.damgeHit();

        //加算しないスコア
        long status_score = 0;
        // Score counts only HP actually removed. With hp 50 and damage 132 the score is 50, and an
        // enemy already at 0 HP gives no score.
        if (_enemyStatus.hp <= 0) {
            //の場合は、エネミーのHPが負の値になるはず。
        }
        else if (damNum >= _enemyStatus.hp ) {

            status_score = _enemyStatus.hp;
        }
        else {

            status_score = damNum;
        }

        PlayerManager.GetInstance().AddScore(charaIndex, status_score);
        UI_Battle_CharaStatus.main.AddScore(charaIndex, status_score);

        //ラスボスモードチェック
        bool BossModeFlag = false;
        if (_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS ||
            _enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.BOSS
            ) {
            BossModeFlag = true;
        }

        // HP is clamped at 0 right after subtraction, so it is never stored as negative.
        _enemyStatus.hp -= damNum;

        if ( _enemyStatus.hp <= 0) {
            _enemyStatus.hp = 0;
        }

        if (_enemyStatus.hp <= 0)
        {
            // When Dead is false the enemy stays alive at 0 HP and the code falls through to the
            // HP bar and the hit reaction.
            if (Dead)
            {
                // Gold goes through CalculationAddGold, is added to saved materials and appears as
                // a drop item. Crystals are only given when there is at least 1.
                long gold = SaveLoad.MaterialData.CalculationAddGold(_enemyStatus.gold ,100 , false);
                SaveLoad.MaterialData.addGold(gold);
                ItemManager.getInstance().createItem(_enemyMove.transform.position, (int)gold, ItemMove.ITEM_TYPE.GOLD, false);

                if (_enemyStatus.Cristal >= 1) {

                    SaveLoad.MaterialData.AddCristal(_enemyStatus.Cristal);
                    ItemManager.getInstance().createItem(_enemyMove.transform.position, (int)_enemyStatus.Cristal, ItemMove.ITEM_TYPE.CRISTAL, false);

                }

                GameManager.getInstance().VictoryManagerBase.AddScore(_enemyStatus.score);

                _enemyMove.dead();

                // On a kill, a boss's HP bar is set up one last time and shows 0.
                if (BossModeFlag) {
                    UI_Battle.main.SettingMaxLife(_enemyStatus.maxHp, _enemyMove.Status.name, "ene_slime_g1", false);
                    UI_Battle.main.UpdateLifePoint(0,false,false);
                    UI_Battle.main.SetTimeDamageDisplay(false);
                }
                return true;
            }
        }

        bool EnemyHpDisplayFlag = false;
        // The bar shows for NORMAL_BOSS whenever it is hit. For BOSS it shows only while that
        // enemy is the player's current target, matched by name.
        if (_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS) {
            //ラスボス
            EnemyHpDisplayFlag = true;
        }
        else if (_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.BOSS &&
            PlayerManager.GetInstance().getEnemyTarget() != null &&
            PlayerManager.GetInstance().getEnemyTarget().getName() == _enemyMove.getName()) {

            //ボスでターゲット一致の時だけ
            EnemyHpDisplayFlag = true;
        }

        if (EnemyHpDisplayFlag)
        {
            UI_Battle.main.SettingMaxLife(_enemyStatus.maxHp, _enemyMove.Status.name, "ene_slime_g1", false);
            UI_Battle.main.UpdateLifePoint(_enemyStatus.hp, false, false);
            UI_Battle.main.SetTimeDamageDisplay(false);
        }

        // Only enemies that survive this hit get a reaction armed.
        DamageHitCountSetting();
        return false;
    }

    public void DamageHitCountSetting()
    {
        // A dead enemy neither chains hits nor changes state.
        if (_enemyStatus.nowStatus == EnemyStatus.NOW_STATUS.DEAD) {
            return;
        }

        // The base X is recorded only when a new reaction starts, so chained hits still return the
        // enemy to where the first hit found it.
        if (_enemyStatus.nowStatus != EnemyStatus.NOW_STATUS.DAMAGE) {
            damageBaseX = _enemyMove.transform.position.x;
        }
        damageScene = 0;
        _damage_HitPluse++;
        damageTimer = 0f;

        // Bosses never enter DAMAGE; they only get a one-second timer, after which DamageMove
        // resets the chain count.
        if (_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.BOSS ||
            _enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS)
        {
            damageTimer = 1f;
        }
        else {

            _enemyStatus.nowStatus = EnemyStatus.NOW_STATUS.DAMAGE;
        }
    }


    public void DamageMove()
    {

        // The timer counts down on every call, including in stage 0, which then sets it.
        damageTimer -= Time.deltaTime;

        if (_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.BOSS ||
            _enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS)
        {
            if (damageTimer <= 0f) {
                InitHitCount();
            }
            return;
        }



        switch (damageScene)        {
            case 0:
                iTween.Stop(_enemyMove.gameObject);
                // Push distance is 25 divided by the count in integers: 1 hit moves 25, 2 hits 12,
                // 3 hits 8, and more than 25 hits 0. The tilt grows by -5 degrees per hit.
                iTween.MoveAdd(_enemyMove.gameObject, iTween.Hash("x", 25 / _damage_HitPluse, "time", 0.1f,"easeType",iTween.EaseType.linear));
                iTween.RotateTo(_animeBase.GetAnimeObject(), iTween.Hash("z", -5 * _damage_HitPluse, "time", 0.1f, "easeType", iTween.EaseType.linear));
                damageTimer = 0.1f;
                damageScene++;
                break;
            case 1:
                if (damageTimer <= 0f) {
                    // After the 0.1 s push the enemy shakes for 0.5 s. The 0.6 s timer waits out
                    // the shake with 0.1 s to spare.
                    iTween.ShakePosition(_enemyMove.gameObject, iTween.Hash("x",10.5f,"y",10.5f,"time",0.5f));
                    damageTimer = 0.6f;
                    damageScene++;
                }
                break;
            case 2:
                if (damageTimer <= 0f) {
                    // The enemy moves back to the recorded base X and its tilt returns to 0.
                    iTween.MoveTo(_enemyMove.gameObject, iTween.Hash("x", damageBaseX, "time", 0.1f,"easeType" , iTween.EaseType.linear));
                    iTween.RotateTo(_animeBase.GetAnimeObject(), iTween.Hash("z", 0, "time", 0.1f,"easeType", iTween.EaseType.linear));
                    damageTimer = 0.3f;
                    damageScene++;
                }
                break;
            case 3:
                if (damageTimer <= 0f) {
                    // After a final 0.3 s the chain ends: the count returns to 0 and the state to
                    // NORMAL, so the next hit starts a new reaction.
                    InitHitCount();
                }
                break;
        }
    }

    /// <summary>
    /// ヒットカウントを初期化
    /// </summary>
    private void InitHitCount()
    {
        _damage_HitPluse = 0;
        _enemyStatus.nowStatus = EnemyStatus.NOW_STATUS.NORMAL;
    }


}

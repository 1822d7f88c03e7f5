/*
 * One pooled attack hitbox built on a BoxCollider2D. HitManager calls InitHit to deactivate and
 * reset it, re-activates it, and then HitStart loads the attack, size, hit count, lifetime and
 * hold data. Callers may then add blow vectors, damage text or awakening data. Each time a live
 * enemy that this box has not yet damaged touches it, it fires HitEvent once, applies damage
 * through the enemy's damage handler, shows a damage number, and applies hold and blow. It resets
 * itself when its hits run out or its timer expires.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// ヒットの箱
/// </summary>
public class HitMain : MonoBehaviour {

    public BoxCollider2D boxCol
    {
        get;
        private set;
    }

    /// <summary>
    /// One-shot callback: it is cleared after the first enemy that passes the checks.
    /// </summary>
    public Action<GameObject> HitEvent;

    public float holdSpeedTime
    {
        get;
        private set;
    }

    /// <summary>
    /// An attack of 0 or less deals no damage, uses up no hits and does not record the enemy, but
    /// hold and blow still apply.
    /// </summary>
    private int Attack;
    private int hitNum = 0;
    private bool firstHit;

    public EnemyStatus.DEAD_TYPE DeadType
    {
        get;
        private set;
    }       // 死亡タイプ

    bool DeadFlag = false;

    /// <summary>
    /// Update counts this down. Reaching 0 calls InitHit, which deactivates the object and so stops
    /// Update.
    /// </summary>
    float timer = 0f;   //無くなるまでの時間

    CharaBase charaData;

	//既に当たった事のあるエネミーリスト
	List<int> HitEnemyList;

    //押さえ込みベクター
    Vector3 HoldVect;
    Vector3 HoldVectRand;

    //吹っ飛びベクター
    Vector3 blowVec = Vector3.zero;

    Vector3 blowVecRand = Vector3.zero;

    //覚醒スキルのヒットデータ
    public AddHitDataBase AwakeningHitDataBase = null;

    string _damageText;
    Color _damageTextColor;

    /// <summary>
    /// The collider is cached once; each HitStart writes its size into it.
    /// </summary>
    void Awake () {
        boxCol = gameObject.GetComponent<BoxCollider2D>();
	}
	
	void Update ()
    {

        if (timer >= 0f) {
            timer -= Time.deltaTime;
            if (timer <= 0f)
            {
                hitErase();
            }
        }
	}

    public void HitStart(int at, Vector3 point, Vector2 size, bool dead, EnemyStatus.DEAD_TYPE deatType, Vector3 holdVect, Vector3 holdVectRand , CharaBase chara,int hit, float HitTimer)
    {
        //初期化？
        transform.localPosition = point;
        Attack = at;
        boxCol.size = size;
        DeadFlag = dead;
        DeadType = deatType;
        HoldVect = holdVect;
        HoldVectRand = holdVectRand;
        timer = HitTimer ;
        charaData = chara;
        hitNum = hit;
        firstHit = false;
    }

    public void SetBlow(Vector3 point) {
        blowVec = point;
    }

    public void SetBlowRandom(Vector3 point)
    {
        blowVecRand = point;
    }

    public void SetDamageText( string text , Color col )
    {
        _damageText  = text;
        _damageTextColor = col;
    }

    /// <summary>
    /// エネミーのオブジェクトがコライダーに触れた時の処理
    /// </summary>
    public void InitHit()
    {
        if( gameObject != null) {
            gameObject.SetActive(false);
        }
        
        timer = 0f;
        // The box is moved back under the HitManager and re-centred, so a parent set by an earlier
        // caller does not carry over.
        transform.parent = HitManager.GetInstance().transform;
        transform.localScale = new Vector3(1f, 1f, 1f);
        transform.localPosition = new Vector3(0, 0, 0);

        //ヒットで落とすスピードのデフォルトの値を設定
        holdSpeedTime = 0.3f;
		// A fresh list on every reuse, so enemies struck during the previous use can be hit again.
		HitEnemyList = new List<int> ();
        blowVec = Vector3.zero;
        blowVecRand = Vector3.zero;
        AwakeningHitDataBase = null;
    }

	//エネミーにヒットした時の命令
    void OnTriggerEnter2D(Collider2D col)
    {

        //ヒット出来る回数が残っていないならスルー
        if (hitNum <= 0) {
            // With no hits left, touches are ignored until the box is erased.
            return;
        }

        EnemyMove enemy = col.gameObject.GetComponent<EnemyMove>();
        if (enemy == null) {
            return;
        }

        //死んでいるなら当たり判定を行わない
        if (enemy.getStatus().nowStatus == EnemyStatus.NOW_STATUS.DEAD) {
            return;
        }

        // Enemies are identified by getId; each enemy is damaged at most once per use of the box.
        int check_id = enemy.getId();
		for (int i = 0; i < HitEnemyList.Count; i++) {
			if (check_id == HitEnemyList [i]) {
				return;
			}
		}

        // HitEvent runs for the first enemy that passes the checks, even if the attack is 0.
        if (!firstHit) {

            if (HitEvent != null) {

                HitEvent(enemy.gameObject);
                HitEvent = null;
            }

            firstHit = true;
        }

        //ダメージが０でない≒回避でない
        if (Attack > 0) {

            //ヒット回数を減らす
            hitNum--;

            bool isDefDown = false;
            int hitAttack = Attack;
        
            float damageMagnification = 1f;
            Color damageColor = new Color(1f, 1f, 1f);
            // 覚醒スキルに必殺系があったら
            bool isAwakening;
            if (AwakeningHitDataBase != null)
            {
                
                // The skill procs when the roll is at least 100 minus per; with per 30, any roll
                // of 70 or more succeeds.
                isAwakening = (Library.getRandomFloat(0f, 100f) >= 100f - AwakeningHitDataBase.per);


                //乱数計算→必殺成立
                if (isAwakening)
                {
                   
                    switch (AwakeningHitDataBase.awakeningKind)
                    {
                        case SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL:
                            // Only this enemy's hit is scaled, from the box's own attack: val 150
                            // gives ×1.5 on each proc.
                            hitAttack = (int)(Attack * (AwakeningHitDataBase.val / 100f));
                            // damageMagnification only goes to setNum for the displayed number; it
                            // does not change the damage dealt.
                            damageMagnification++;
                            damageColor = new Color(1f,0f,0f,1f);
                            break;
                        // Only STAN scales val down by 10 for its third argument.
                        case SkillFixingBase.AWAKENING_SKILL_KIND.STAN:
                            //スタンは秒数で与えられているので、10で割ります

                            enemy.EnemyBadStatusManager.AddBadStatusAndEffect(
                                new EnemyBadStatus.BadStatus(
                                    charaData, 
                                    AwakeningHitDataBase.awakeningKind,
                                    AwakeningHitDataBase.val/10f,
                                    0f),
                                    transform.localPosition
                                    );

                            break;
                        // Unlike STAN, DEF_DOWN and ATK_DOWN pass a fixed third argument (8 and
                        // 10) and put val in the fourth.
                        case SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN:

                            enemy.EnemyBadStatusManager.AddBadStatusAndEffect(
                                new EnemyBadStatus.BadStatus(
                                    charaData,
                                    AwakeningHitDataBase.awakeningKind,
                                    8f,
                                    AwakeningHitDataBase.val
                                    ),
                                    transform.localPosition
                                    );
                            break;
                        case SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN:

                            enemy.EnemyBadStatusManager.AddBadStatusAndEffect(
                                new EnemyBadStatus.BadStatus(
                                    charaData,
                                    AwakeningHitDataBase.awakeningKind,
                                    10f,
                                    AwakeningHitDataBase.val
                                    ),
                                    transform.localPosition
                                    );
                            break;
                    }

                    // IsSpecial only raises the display magnification, and only when the skill has
                    // procced.
                    if (AwakeningHitDataBase.IsSpecial)
                    {

                        damageMagnification++;
                    }

                }//判定成立の場合の処理

            }

            int damage = 0;      //結果を受け取るためのint

            // damage comes back as the final value after all modifiers. A true result means this
            // hit killed the enemy.
            bool deadFlag2 = enemy.EnemyDamageManager.DamageExecution(out damage , hitAttack, charaData.charaIndex , DeadFlag, DeadType);

            if (deadFlag2== true) {

                // A kill gives the attacking character 1 SP.
                charaData.status.addSp(1f);
            }
			EffectMain effectMain = EffectManager.main.EffectCreate (EffectConst.EFFECT_TYPE.DamageNum);
			Effect_Num effectNum = effectMain.GetComponent<Effect_Num> ();
            //バッドステートの中で、防御力ダウンしていたら、地属性の色に
            if (enemy.EnemyBadStatusManager.isDefDown)
            {
                // When defence is down, this colour replaces the red from a crit. setNum's
                // critical flag comes from defence-down, not from the crit proc.
                damageColor = GameConst.EARTH_DAMAGE_COLOR;
                damageMagnification+=0.5f;
                isDefDown = true;
            }
            //エネミー自身がウィークポイントだったら
            if (enemy.targetWeak) {
                damageMagnification += 0.5f;
            }
            // The number shown is the damage value returned above.
            effectNum.setNum( damage ,damageMagnification , damageColor ,critical:isDefDown );
		
			effectMain.transform.position = enemy.transform.position;

		// Only damaging hits record the enemy, so a zero-attack box can touch the same enemy
		// again.
		HitEnemyList.Add (check_id);
        }// if ( 回避じゃない)

        //押さえ込みベクターがなかったら起動しない
        if ( HoldVect != Vector3.zero) {
            // holdSpeedTime is 0.3 unless SetHoldSpeedTime was called after the last InitHit.
            enemy.Hold(HoldVect,HoldVectRand,holdSpeedTime);
        }
        //吹っ飛びベクターがなかったら起動しない
        if (blowVec != Vector3.zero) {
            enemy.Blow(blowVec,blowVecRand);
        }

        //ヒット回数が0以下になっていたら、速攻消す？
        if (hitNum <= 0) {
            // When the last hit is used up, the box is erased at once instead of waiting for its
            // timer.
            hitErase();
        }
    }

    void hitErase() {
        InitHit();
        


    }

    /// <summary>
    /// ヒットの持ち時間をチェック
    /// </summary>
    /// <returns>0だと削除可</returns>
    public float GetTimer(){

        // Returns 0 after an erase, or the time remaining while the box is active.
        return timer;
    }

    /// <summary>
    /// ヒットで落とすスピードを設定
    /// </summary>
    /// <param name="time"></param>
    public void SetHoldSpeedTime(float time)
    {
        holdSpeedTime = time;
    }
}

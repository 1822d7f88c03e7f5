/*
 * Keeps an enemy's timed bad statuses and turns them into flags and damage changes.
 * AddBadStatusAndEffect shows a floating label and stores the status. UpdateStatus counts each
 * timer down once per frame and drops expired entries. After every change, UpdateBadStatus
 * rebuilds the stun, attack-down and defence-down flags and totals from the list, and the two
 * Calculation methods read those cached values.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyBadStatus{

    /// <summary>
    /// One applied status: the character that caused it, its kind, the seconds left and its
    /// strength.
    /// </summary>
    public class BadStatus {

        public CharaBase badStatusChara;
        public SkillFixingBase.AWAKENING_SKILL_KIND BadStatusKind;
        public float Timer;
        public float Val;

        public BadStatus(CharaBase chara, SkillFixingBase.AWAKENING_SKILL_KIND badStatusKind,float timer,float val)
        {
            badStatusChara = chara;
            BadStatusKind = badStatusKind;
            Timer=timer;
            Val = val;
        }
    
    }

    private List<BadStatus> BadStatusList;
    private EnemyMove _enemyMove;
    private StanStartAnime _stanStar;

    /// <summary>
    /// Sum of the Val of every attack-down entry, each cut to an int before adding.
    /// </summary>
    private int _attackDownVal;
    /// <summary>
    /// Sum of the Val of every defence-down entry, used as a percentage of bonus damage.
    /// </summary>
    private float _defDownVal;


    // Use this for initialization
    public EnemyBadStatus(EnemyMove enemyMove, StanStartAnime stanstar)
    {
        _stanStar = stanstar;
        _enemyMove = enemyMove;
        BadStatusList = new List<BadStatus>();

        isStan = false;
        isDefDown = false;
        isAtkDown=false;

    }

    public bool isStan{get; private set;}

    public bool isDefDown{get; private set;}
    public bool isAtkDown{get; private set;}
    



    public void UpdateStatus()
    {

        // After a removal the index steps back, so the entry that moves into its place is still
        // ticked this frame.
        for (int i = 0; i < BadStatusList.Count; i++)
        {
            BadStatus badstatus = BadStatusList[i];
            badstatus.Timer -= Time.deltaTime;
            if (badstatus.Timer <= 0)
            {
              BadStatusList.Remove(badstatus);
              i--;
              UpdateBadStatus();
            }

        }

    }

    public void AddBadStatusAndEffect(BadStatus status,Vector3 point)
    {

        // Against a boss, Range(0,4) gives 1 to 3 three times in four, so the status is blocked
        // with a red label and never stored.
        if (_enemyMove.getStatus().typeEnemy == EnemyStatus.ENEMY_TYPE.Boss)
        {
            if (UnityEngine.Random.Range(0, 4) >= 1)
            {
                MakeAwakeningEffect("無効", point, true);
                return;
            }

        }
        // The label text is looked up by using the kind's enum value as an index into the name
        // table.
        MakeAwakeningEffect(SkillFixingBase.AWAKENING_SKILL_NAME[(int)status.BadStatusKind], point,false);

        BadStatusList.Add(status);
        UpdateBadStatus();
    }

    private void MakeAwakeningEffect(string serifu, Vector3 position,bool red)
    {
        SkillAwakening eff = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.SkillAwakening) as SkillAwakening;
        eff.SettingSerihu(serifu,red);
        eff.transform.localPosition = position;
    }

    private bool IsEnemyBadStatus(SkillFixingBase.AWAKENING_SKILL_KIND kind)
    {

        if (BadStatusList.Find(x => x.BadStatusKind == kind) != null)
        {
            return true;
        }

        return false;

    }

    public int CalculationBadStatusAddDamage(int damage)
    {

        int calcDamage = damage;
        int maxDamage = damage * 2;

         if(isDefDown){

             // With 10 damage and a total of 30, the result is 10 + 3 = 13; a total of 150 would
             // give 25 but is capped at double, 20.
             calcDamage += (int)((calcDamage * _defDownVal) / 100f);
             if (calcDamage >= maxDamage)
             {
                 calcDamage = maxDamage;
             }
         
         }

         return calcDamage;
    }

    public int CalculationBadStatusDownDamage(int damage)
    {


        int calcDamage = damage;
        // Attack down can at most halve damage and never takes it below 1; with 10 damage and a
        // total of 7, the result of 3 is raised to 5.
        int minDamage = damage/2;
        if (minDamage <= 1)
        {
            minDamage = 1;
        }

        if (isAtkDown)
        {
            calcDamage -= _attackDownVal;
            if (calcDamage <= minDamage)
            {
                calcDamage = minDamage;
            }
        }

        return calcDamage;
       
    }

    private void UpdateBadStatus()
    {
        isStan = IsEnemyBadStatus(SkillFixingBase.AWAKENING_SKILL_KIND.STAN);
        isAtkDown = IsEnemyBadStatus(SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN);
        // Totals are rebuilt only while the status exists, so after the last entry expires the old
        // total remains but is ignored because the flag is false.
        if (isAtkDown)
        {
            List<BadStatus> attacDown = BadStatusList.FindAll(x => x.BadStatusKind == SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN);
            {
                _attackDownVal = 0;
                foreach (BadStatus bad in attacDown)
                {
                    _attackDownVal += (int)bad.Val;
                }
            }
        }

        isDefDown = IsEnemyBadStatus(SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN);
        if (isDefDown)
        {
            List<BadStatus> defDown = BadStatusList.FindAll(x => x.BadStatusKind == SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN);
            _defDownVal=0;
            foreach(BadStatus bad in defDown)
	        {
                 _defDownVal+=bad.Val;
            }
      
        }



    }
}

/*
 * Keeps a second remaining-enemy counter for normal stages and passes each defeat on to
 * EnemyManager. The newest instance becomes the static main, and CountDel stops counting once the
 * leader boss has been spawned.
 */
using UnityEngine;

public class EnemyManager_Count {

    private EnemyManager enemyManager;
    public static EnemyManager_Count main;



    private int enemyCounter;
    private float StageCounterTime;
    public bool countStartFirst;
    private bool countStart;


    public EnemyManager_Count(EnemyManager enemyManage)
    {
        enemyManager = enemyManage;
        main = this;
    }

    public void StartEnemyCount(int count)
    {
        enemyCounter = count;
    }

 
    //敵をカウントから減らす
    public void CountDel()
    {
        if (enemyManager.stageType == EnemyManager.ENEMY_STAGE_TYPE.NORMAL)
        {
            if (enemyManager.NormalBossCreateEnd)
            {
                return;
            }
            enemyCounter--;

            enemyManager.DecreaseEnemyCount(1);

            // The local counter stops at 0, while the manager's count is lowered on every call.
            if (enemyCounter <= 0) { enemyCounter = 0; }

        }
    }

}

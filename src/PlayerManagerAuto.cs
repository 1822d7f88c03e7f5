/*
 * Runs the auto-battle loop that PlayerManager starts and stops. Every five seconds, unless the
 * game is stopped or auto is off, it keeps the screen awake, targets an enemy when none is held
 * and tries to queue each filled slot's special.
 */
using UnityEngine;
using System.Collections;

public class PlayerManagerAuto
{
    //-- フィールド --
    private PlayerManager _mgr;


    public PlayerManagerAuto(PlayerManager mgr)
    {
        _mgr = mgr;
    }


    ////////////////////////////////////////////////////////
    //	オート.
    //--------------------------------------------------
    public IEnumerator AutoCoroutine()
    {
        var waitTimer = new WaitForSeconds(5.0f);


        while (true)
        {
            yield return waitTimer;


            //ポーズ中では無い場合、AUTOがONの場合
            if (!GameManager.getInstance().isGameStop())
            {
                if (SaveLoad.MySystemData.GetGameAuto())
                {
                    //スリープをしない設定にする
                    Screen.sleepTimeout = SleepTimeout.NeverSleep;


                    //自動でターゲットを設定する
                    if (_mgr.NowTargetEnemy == null)
                    {
                        _mgr.SetAttackTarget(new Vector3(0f, 0f), 1000.0f);
                    }



                    //スキルの選択
                    foreach (CharaBase chara in _mgr.Players)
                    {
                        //自動でスキル配置をする
                        if (chara != null)
                        {
                            // Range(0, 4) with ints returns 0 to 3, so three tries in four go
                            // ahead; the reservation itself still fails unless the gauge is full.
                            if (UnityEngine.Random.Range(0, 4) >= 1)
                            {
                                _mgr.StackSkillReservation(chara.charaIndex, GameConst.SPECIAL_SKILL);
                            }
                        }
                    }


                }//end if

            }//end if
        }// end while

    }// end AutoCoroutine()



}// end class PlayerManagerAuto

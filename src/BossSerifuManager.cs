/*
 * Shows one boss's dialogue lines in turn as speech effects. BossSerifuUpdater picks the first
 * SerifuData whose level and rank match the current stage and stops if there is none. Otherwise it
 * counts down each frame, creating the next line whenever the timer runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossSerifuManager
{
    List<BossObj.SerifuData> _serifuDataList;

    public BossSerifuManager(List<BossObj.SerifuData> serifuData)
    {
        _serifuDataList = serifuData;
    }

    /// <summary>現在のステージに合ったセリフを順番に表示する</summary>
    public IEnumerator BossSerifuUpdater()
    {
        StageDataBase stage = StageDataBaseManager.getInstance().getNowSelStage();
        StageDataBase.STAGE_RANK rank = stage.rank;
        int level = GameManager.getInstance().stageDataSaveLoad.GetNowStageLevel();

        // A RAID stage at level 5 matches no entry in the bosses that fill this list, so no
        // dialogue appears.
        BossObj.SerifuData serifu = _serifuDataList.Find(x => x.Level == level && x.Rank == rank);
        if (serifu == null)
        {
            yield break;
        }

        int serifuIndex = 0;
        float serifuTimer = 0f;

        while (true)
        {
            // The timer starts at 0, so the first line appears on the first frame.
            serifuTimer -= Time.deltaTime;
            if (serifuTimer <= 0f)
            {
                BossSerihu serihu = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.BossSerihu) as BossSerihu;
                serihu.SettingSerihu(serifu.SerifuList[serifuIndex]);

                Vector3 s = serifu.SerifuPoint;
                s.z = -200f;
                serihu.transform.localPosition = s;

                int length = serifu.SerifuList[serifuIndex].Length;
                // A line's wait grows with its length: length × SERIFU_TIMER + SERIFU_DELETE_TIMER
                // + 1 s.
                serifuTimer = length * BossSerihu.SERIFU_TIMER + BossSerihu.SERIFU_DELETE_TIMER + 1f;

                serifuIndex++;
                // The loop ends as soon as the last line is created, without waiting for its
                // timer.
                if (serifuIndex >= serifu.SerifuList.Length)
                {
                    break;
                }
            }
            yield return null;
        }
    }
}

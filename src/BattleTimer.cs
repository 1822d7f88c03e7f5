    /*
     * Runs a countdown whose start and maximum come from GetPlayerHp. SetTimer loads it and fills
     * the UI, StartTimerMove lets UpdateTimer subtract frame time, and AddTimer refills it up to
     * the maximum.
     */
    using UnityEngine;
using System;

public class BattleTimer{
    bool moveFlag ;
    float battleTime;
    float maxTimer;

    public event Action OnTimeEnd;

    public void UpdateTimer(){
        if(moveFlag){
            battleTime -= Time.deltaTime;
            if(battleTime <= 0){
                battleTime = 0;
                // Time is clamped to zero first. The flag stays set, so this fires again on every
                // later frame until StopTimerMove is called.
                OnTimeEnd();
            }
            UI_Battle.main.UpdateLifePoint(battleTime,true,false);
        }
    }

    public void StartTimerMove(){
        moveFlag = true;
    }

    public void StopTimerMove(){
        moveFlag = false;
    }
    /// <summary>
    /// Call this before StartTimerMove. Otherwise battleTime is still 0, and the first update fires
    /// OnTimeEnd.
    /// </summary>
    public void SetTimer(){
        float getTimer = GameManager.getInstance().specialItemDataBase.GetPlayerHp();
        maxTimer = getTimer;
        battleTime = getTimer;
        string name = PlayerManager.GetInstance().GetPlayer(0).skillFixingStatus.player_name;
        string charaIcon = SkillStatusFixingManager.getInstance().getSkillData(PlayerManager.GetInstance().GetPlayer(0).charakind).charaIcon;
        UI_Battle.main.SettingMaxLife(getTimer,name,charaIcon,true);
        UI_Battle.main.UpdateLifePoint(getTimer,true,false);
    }

    public void AddTimer(float timer){
        battleTime += timer;
        // With a max of 60 and 55 left, adding 10 gives 60, not 65.
        if(battleTime > maxTimer)battleTime = maxTimer;
    }
    
    public float GetTimer(){
      return battleTime;
    }
    
    public float GetMaxTimer(){
        return maxTimer;
    }
    public bool IsStartTimer(){
        return moveFlag;
    }
}

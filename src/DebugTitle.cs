/*
 * Draws a debug-only IMGUI menu of buttons that edit save data through SaveLoad and the managers.
 * Most buttons then call SaveAll, and several reload the "game" scene so play restarts from the
 * changed data. Buttons stack downward by adding 20 to addx after each one. The last line shows
 * Library.DebugMsg as black text. Destroying the object removes the menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugTitle : MonoBehaviour {

    //背景のナンバー
    private int BGMnum;

    /// <summary>
    /// Unity can call OnGUI several times per frame. GUI.Button returns true only during the click
    /// event, so each action runs once per click.
    /// </summary>
    void OnGUI() {

        // Returning here means that in non-debug builds nothing is drawn and no button can fire.
        if (!Library.DEBUG) {
            return;
        }

        // mina is a fixed top margin and addx is the running offset. The button with index n
        // (counting from 0) sits at y = 20 × n; for example, the third button is at y = 40.
        float mina = 0;

        float addx = 0;

        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "データリセット")) {
            // The reset data is written before the reload, so the scene starts from it rather than
            // from the old in-memory state.
            SaveLoad._InitializeSaveData();
            SaveLoad.SaveAll();
            UnityEngine.SceneManagement.SceneManager.LoadScene("game");
        }
        addx += 20;


        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "カギゲット")) {
            // Adds 10 for each of the five listed skill types. This button calls no SaveAll, so
            // the change stays in memory until something else saves.
            SaveLoad.MaterialData.AddSkillBock(SkillData.SkillType.COROGURA, 10);
            SaveLoad.MaterialData.AddSkillBock(SkillData.SkillType.BYUN, 10);
            SaveLoad.MaterialData.AddSkillBock(SkillData.SkillType.REVERSE, 10);
            SaveLoad.MaterialData.AddSkillBock(SkillData.SkillType.VORUGU, 10);
            SaveLoad.MaterialData.AddSkillBock(SkillData.SkillType.SYAFA, 10);
        }
        addx += 20;

        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "ボス発生")) {
            // Story progress is advanced first. GetNewRaidStage returns -1 when there is no stage
            // to add, and then nothing is saved or reloaded by this button.
            SaveLoad.AddStoryProgress();


            var bossNum = StageDataBaseManager.getInstance().GetNewRaidStage();
            if (bossNum != -1)
            {
                SaveLoad.addBossStage(bossNum);
                SaveLoad.SaveAll();
                UnityEngine.SceneManagement.SceneManager.LoadScene("game");
            }
        }
        addx += 20;

        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "全スキル習得")) {
            // Loops over the seven CHARA_KIND values 0 to 6; charaMax itself saves and reloads the
            // scene on the first pass.
            for (int i = 0; i < GameConst.CHARA_KIND_MAX; i++) {
                charaMax(i);
            }
            SaveLoad.SaveAll();
        }
        addx += 20;


        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "全ステーじクリア")) {
            // Adds 20 to every entry of save_stage_levelMemory.
            for (int i = 0; i < SaveLoad.MySystemData.save_stage_levelMemory.Length; i++) {
                SaveLoad.MySystemData.save_stage_levelMemory[i] += 20;
            }
            SaveLoad.SaveAll();
        }
        addx += 20;

        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "全ステーじ+10Lv")) {
            for (int i = 0; i < SaveLoad.MySystemData.save_stage_levelMemory.Length; i++) {
                // Adds 10 to save_stage_level entries, as many as save_stage_levelMemory holds.
                SaveLoad.MySystemData.save_stage_level[i] +=10;
            }
            SaveLoad.SaveAll();
        }
        addx += 20;

        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "VSドラモスまで")) {
            // Writes fixed entries directly. Each index must be inside both arrays or an
            // IndexOutOfRangeException is thrown.
            SaveLoad.MySystemData.save_stage_levelMemory[200]++;
            SaveLoad.MySystemData.save_stage_levelMemory[201]++;
            SaveLoad.MySystemData.save_stage_levelMemory[202]++;
            SaveLoad.MySystemData.save_stage_levelMemory[203]++;
            SaveLoad.MySystemData.save_stage_levelMemory[204] =1;
            SaveLoad.MySystemData.save_stage_levelMemory[205] = 1;
            SaveLoad.MySystemData.save_stage_level[204] = 1;
            SaveLoad.MySystemData.save_stage_level[205] = 1;
            SaveLoad.MySystemData.save_stage_levelMemory[9] += 10;

            SaveLoad.SaveAll();
            UnityEngine.SceneManagement.SceneManager.LoadScene("game");
        }
        addx += 20;

        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "Pushテスト10秒"))
        {

            int timeerSec = 10;
            // Schedules a local notification 10 seconds ahead with the fixed title and message
            // shown.
            UniLocalNotification.Register(timeerSec, "Message", "Title");
        }
        addx += 20;


        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "ゆうしゃテスト")) {
            // The two test buttons differ only in the character kind passed to charaTest.
            SkillStatusFixingManager.CHARA_KIND skillType = SkillStatusFixingManager.CHARA_KIND.CHARA_BRAVER;
            charaTest(skillType);
        }
        addx += 20;

        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "テスト")) {
            SkillStatusFixingManager.CHARA_KIND skillType = SkillStatusFixingManager.CHARA_KIND.CHARA_SENSHI;
            charaTest(skillType);
        }
        addx += 20;

        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "どうぐゲット"))
        {

            // Gives 100 of every item in the special item master list.
            List<SpecialItemBase> returnBase = GameManager.getInstance().specialItemDataBase.itemDatas;
            foreach (var db in returnBase)
            {
                SaveLoad.MySystemData.AddSpecialItem(db.id, 100);
            }
            SaveLoad.SaveAll();
        }
        addx += 20;

        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "SPクエストリセット"))
        {

            // Reshuffles the random stages with the false flag, then saves and reloads.
            GameManager.getInstance().stageDataSaveLoad.ShuffleRandomStage(false);
            SaveLoad.SaveAll();
            UnityEngine.SceneManagement.SceneManager.LoadScene("game");
        }
        addx += 20;

        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "クリア数＋１０００"))
        {

            GameManager.getInstance().stageDataSaveLoad.AddClearStageNum(1000);
            SaveLoad.SaveAll();
            UnityEngine.SceneManagement.SceneManager.LoadScene("game");
        }
        addx += 20;


        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "Lvアップ"))
        {

            // Adds int.MaxValue experience to every character kind; how a large total is capped
            // depends on Add_player_Exps.
            AllLevelUp();
            SaveLoad.SaveAll();
        }
        addx += 20;

        //課金通貨
        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "廃課金"))
        {
            //課金通貨を加算
            SaveLoad.MaterialData.AddCristal(2000);
            //獲得エフェクト
            ItemManager.getInstance().createItem(Vector3.zero, 2000, ItemMove.ITEM_TYPE.CRISTAL, false);
            SaveLoad.SaveAll();
        }
        addx += 20;

        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "時間りせっと"))
        {

            // Zeroes the two stored timer slots in saveDataValLong, indexed by their
            // SAVE_LONG_KIND values.
            SaveLoad.MySystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANDOM_TIMER] = 0;
            SaveLoad.MySystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GACHA_TIMER] = 0;

            SaveLoad.SaveAll();
        }
        addx += 20;

        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "ランキングダミーデータ作成"))
        {
            // This only starts the ranking test; no save follows here.
            GameManager.getInstance().StartTestAddRanking();

        }
        addx += 20;

        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "デバックメッセージクリア"))
        {

            Library.DebugMsgClear();
        }
        addx += 20;

        if (GUI.Button(new Rect(10, mina + addx, 210, 20), "デバックオフ"))
        {

            // Destroying its own GameObject removes this component, so OnGUI stops drawing the
            // menu for the rest of the session unless the object is created again.
            Destroy(gameObject);
        }
        addx += 20;

        {
            // A new GUIStyle with only a black normal text color. The 1210-pixel label width
            // leaves room for a long message on one line.
            GUIStyle guiStyle = new GUIStyle();
            GUIStyleState guiStyleState = new GUIStyleState();
            guiStyleState.textColor = new Color(0, 0, 0);
            guiStyle.normal = guiStyleState;
            GUI.Label(new Rect(10, mina + addx, 1210, 20), "Debug:" + Library.DebugMsg,guiStyle);
        }


     
    }

    /// <summary>
    /// Makes the given kind the only party member: slot 0 gets the kind and slots 1 and 2 get NONE.
    /// charaMax then saves and reloads.
    /// </summary>
    private void charaTest(SkillStatusFixingManager.CHARA_KIND skillType) {
        SaveLoad.set_party_List(0, (int)skillType);
        SaveLoad.set_party_List(1, (int)SkillStatusFixingManager.CHARA_KIND.NONE);
        SaveLoad.set_party_List(2, (int)SkillStatusFixingManager.CHARA_KIND.NONE);

        charaMax((int)skillType);
    }

    /// <summary>
    /// Runs Add_player_Exps for kinds 0 to CHARA_KIND_MAX - 1, each with int.MaxValue.
    /// </summary>
    private void AllLevelUp()
    {
        for (int i = 0; i < GameConst.CHARA_KIND_MAX; i++)
        {
            GameManager.getInstance().charaStatusSaveData.Add_player_Exps(i, int.MaxValue);

        }
    }
    /// <summary>
    /// For skill slots 0 to 5, calls add_skill_Levels and adds 100 to the awakening value, then
    /// saves and reloads the game scene.
    /// </summary>
    private void charaMax(int skillType) {

        SaveLoad.add_skill_Levels(skillType, 0);
        SaveLoad.AddSkillAwakeningPar(skillType, 0, 100);
        SaveLoad.add_skill_Levels(skillType, 1);
        SaveLoad.AddSkillAwakeningPar(skillType, 1, 100);
        SaveLoad.add_skill_Levels(skillType, 2);
        SaveLoad.AddSkillAwakeningPar(skillType, 2, 100);
        SaveLoad.add_skill_Levels(skillType, 3);
        SaveLoad.AddSkillAwakeningPar(skillType, 3, 100);
        SaveLoad.add_skill_Levels(skillType, 4);
        SaveLoad.AddSkillAwakeningPar(skillType, 4, 100);
        SaveLoad.add_skill_Levels(skillType, 5);
        SaveLoad.AddSkillAwakeningPar(skillType, 5, 100);

        SaveLoad.SaveAll();
        // SceneManager.LoadScene takes effect on the next frame, so the caller's remaining
        // statements in this frame still run.
        UnityEngine.SceneManagement.SceneManager.LoadScene("game");
    }

}

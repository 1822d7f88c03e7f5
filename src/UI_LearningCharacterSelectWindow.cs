/*
 * Drives the character-picking panel of the skill-learning screen, built on PlayerSelectUIBase.
 * The owning UI_SkillLearning supplies the chosen skill-book kind through GetKeyIndex, and the
 * matching skill slot is that index plus one. Pressing a character button first checks the book
 * stock. It then puts a result line at the top of the log label, runs SkillLearning, saves, and
 * schedules a display refresh half a second later. That refresh runs on the MonoBehaviour passed
 * to SetMono, so SetMono must be called before any button is pressed. Closing the panel hands
 * control back to the owner's book selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_LearningCharacterSelectWindow : PlayerSelectUIBase
{
    private GameObject _skillLearningBaseObject;
    private UI_SkillLearning _ui_SkillLearning;
    private UIButton _turnButton;
    private UILabel _learningLabel;
    /// <summary>
    /// Coroutine host supplied by SetMono; IconMoveCoroutine runs on it.
    /// </summary>
    MonoBehaviour _mono;
    Coroutine _coroutine;

    public UI_LearningCharacterSelectWindow(GameObject window, GameObject baseObject, UIButton button, UI_SkillLearning skillLearning, UILabel label) : base(window)
    {
        _ui_SkillLearning = skillLearning;

        _turnButton = button;
        // Clearing first leaves the back button with only the handler added below.
        _turnButton.onClick.Clear();

        _skillLearningBaseObject = baseObject;

        _learningLabel = label;

        // 戻るボタン
        _turnButton.onClick.Add(new EventDelegate(() =>
        {
            // ---- 音-----
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            OffWindow();//ウインドウを消す
        }));
    }

    public void SetMono(MonoBehaviour mono)
    {
        _mono = mono;
    }

    /// <summary>
    /// キャラボタンを押した場合
    /// </summary>
    /// <param name="charaID"></param>
    protected override void CharaButtonPush(int charaID)
    {
        base.CharaButtonPush(charaID);

        // スキルブックが0だったら終了
        if(SaveLoad.MaterialData.GetSkillBock(_ui_SkillLearning.GetKeyIndex()) <= 0)
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, false);
            return;
        }

        string message = string.Empty;
        string preMessage = string.Empty;

        // スキルのインデックスを取得
        int skillIndex = _ui_SkillLearning.GetKeyIndex() + 1;

        SkillFixingBase skillFixing = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)charaID);

        message += skillFixing.player_name;
        string skillName = skillFixing.getSkillName(skillIndex);
        bool learningFlag = false;

        //覚醒の確認
        int skillAwakeningPar = SaveLoad.GetSkillAwakeningPar(charaID, _ui_SkillLearning.GetKeyIndex() + 1);

        // スキルに初めて入った場合
        if (SaveLoad.get_skill_Level(charaID, _ui_SkillLearning.GetKeyIndex() + 1) <= 0)
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.congratulations, false);

            message += "学会了" +  skillName + "!";
            preMessage = "学习";
            learningFlag = true;
        }

        //プレイヤーのIDを取得
        List<int> ids = SaveLoad.get_player_Id_List();
        // Here the character is mapped through the saved player id list, while the lookups above
        // use charaID directly. The returned value is the awakening-rate gain shown in the
        // message.
        int skillParUp = TreasureBoxManager.GetInstance().SettingGiveBockTreasure((SkillStatusFixingManager.CHARA_KIND)ids[charaID], _ui_SkillLearning.GetKeyIndex());

        //学習し取立てていない場合
        if(learningFlag == false)
        {
            // Example: a stored rate of 80 plus a gain of 30 gives 110, so the awakening text is
            // used; 50 plus 20 gives 70, so the message reports a 20% rise instead.
            if(skillParUp + skillAwakeningPar >= 100)
            {
                message += "的" + skillName + "觉醒!";
                preMessage = "觉醒";
                SoundManager.main.Play(SoundManager.SOUND_TYPE.congratulations, false);
            }
            else
            {
                message += "的" + skillName + "的觉醒率" + skillParUp + "%UP！";
                preMessage = skillParUp + "%UP！";
                SoundManager.main.Play(SoundManager.SOUND_TYPE.lvUp, false);
            }
        }

        message += "\n";

        // Inserting at position 0 puts the newest result above older ones; OnWindow resets the
        // label to a single space.
        _learningLabel.text = _learningLabel.text.Insert(0, message);

        // ---- スキル習得の処理 -----
        SkillLearning(charaID, preMessage);
        

        _coroutine = _mono.StartCoroutine(IconMoveCoroutine());

        SaveLoad.SaveAll();
    }

    private IEnumerator IconMoveCoroutine()
    {
        // 少し待つ
        yield return new WaitForSeconds(0.5f);

        // ---- ウインドで更新 ---
        UpdateDisplays();

    }
    /// <summary>
    /// Rebuilds the owner's title from the book name, the remaining count and a prompt. It then
    /// refreshes the character buttons so their status text and NEW marks follow the new data.
    /// </summary>
    private void UpdateDisplays()
    {
        int keyIndex = _ui_SkillLearning.GetKeyIndex();
        string skillBookName = TreasureBoxDataBase.SKILL_BOCK_NAMES[keyIndex];
        int skillBookNum = (int)SaveLoad.MaterialData.GetSkillBock(keyIndex);
        _ui_SkillLearning.SetTitleLabel(skillBookName + " " + skillBookNum +"个\n要学习哪个角色的技能？");

        UpdateCharaWindow();

    }

    override public void OnWindow()
    {
        base.OnWindow();

        // Order: refresh the title and buttons, arrange the party formation, show the base object,
        // then clear the log.
        UpdateDisplays();

        // パーティ隊形にする
        SortPartyMember();

        _skillLearningBaseObject.SetActive(true);

        // ラベル初期化
        _learningLabel.text = " ";
    }

    override public void OffWindow()
    {
        base.OffWindow();

        // Returns the owner to book selection, which shows the book grid and resets its open flag.
        _ui_SkillLearning.OpenKeySelect();

        _skillLearningBaseObject.SetActive(false);
    }




    /// <summary>
    /// テキストの設定
    /// </summary>
    /// <param name="charaId"></param>
    protected override string SettingStatusText(int charaId)
    {
        // Without an owner there is no selected book, so the status text stays empty.
        if (_ui_SkillLearning == null)
        {
            return string.Empty;
        }

        if (SaveLoad.get_skill_Level(charaId, _ui_SkillLearning.GetKeyIndex() + 1) <= 0)
        {
            return "未修得";
        }


        int skillAwakeningLevel = SaveLoad.GetSkillAwakening(charaId, _ui_SkillLearning.GetKeyIndex() + 1);

        int skillAwakeningPar = SaveLoad.GetSkillAwakeningPar(charaId, _ui_SkillLearning.GetKeyIndex() + 1);


        // Example: awakening level 2 with a rate of 40 gives "觉醒Lv2 40%".
        return "觉醒Lv" + skillAwakeningLevel + " " + skillAwakeningPar + "%";

    }
  
    /// <summary>
    /// 行動状態目印
    /// </summary>
    /// <param name="index"></param>
    protected override void SettingActionMark(int index)
    {
        if (_ui_SkillLearning == null)
        {
            return;
        }

        //　スキルブックがある場合
        if (SaveLoad.MaterialData.GetSkillBock(_ui_SkillLearning.GetKeyIndex()) >= 1)
        {
            //プレイヤーのIDを取得
            List<int> ids = SaveLoad.get_player_Id_List();
 
            //まだ覚えてない場合NEW表示
            if(SaveLoad.get_skill_Level(ids[index], _ui_SkillLearning.GetKeyIndex() + 1) <= 0)
            {
                charaButtonIconList[index].objs[0].gameObject.SetActive(true);
            }
            else
            {
                charaButtonIconList[index].objs[0].gameObject.SetActive(false);
            }
        }
        else
        {
            charaButtonIconList[index].objs[0].gameObject.SetActive(false);
        }
    }
}

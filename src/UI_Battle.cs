/*
 * Drives the battle screen's HUD. In OnStart, UI_Battle builds a life bar helper for each side and
 * a status panel for the party, wires the speed and auto toggles to the saved system settings, and
 * then refreshes the panels and bars from Move. Other battle code pushes values in through the
 * public setters: life, max life, damage flashes, special gauge and score. UI_Battle_CharaStatus
 * clones one skill panel per party slot, each with a UI_Battle_SkillDelayViewer that reads skill
 * delays from that slot's character. OnStart has to run before OpenMove and Move, because both use
 * the helpers it creates.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Battle : UIBase {
	/// <summary>
	/// Set in OnStart to the most recently started instance, so other code can reach the battle HUD
	/// without holding a reference.
	/// </summary>
	public static UI_Battle main;

    [SerializeField] private ViewLabels speedButton;
    [SerializeField] private ViewLabels autoButton;
    [SerializeField] private UILabel StageNameLabel;
    [SerializeField] private GameObject touchStartObj;
    [SerializeField] private GameObject fastBonusObj;
    [SerializeField] private ViewLabels     PlayerLifeViews;
    [SerializeField] private ViewLabels     EnemyLifeViews;
    UI_Battle_CharaStatus uI_Battle_CharaStatusClass;
    [SerializeField] private ViewLabels originalPlayerSpecialSkill;
    [SerializeField] private Transform playerBase;
    [SerializeField] private GameObject UnderPointObject;
    UI_BattleLifeBar _UI_BattleLifeBar;
    UI_BattleLifeBar _UI_BattleLifeBarEnemy;
    BattleManager battleManager;
    /// <summary>
    /// Seconds Move counts down before the touch-start prompt may be hidden; TouchInit resets it to
    /// one second.
    /// </summary>
    float touchWaitTimer = 1f;
    /// <summary>
    /// Kept so that CloseBattleDialog and EscapeOpen can close the escape dialog that is currently
    /// open.
    /// </summary>
    DialogBase _escapeDialog;

    public override void OnStart(UIManager manager) {

        // CreatePlayerData at the end of OnStart clones the per-slot panels from
        // originalPlayerSpecialSkill under playerBase.
        uI_Battle_CharaStatusClass = new UI_Battle_CharaStatus(this, originalPlayerSpecialSkill, playerBase);
        base.OnStart(manager);
        // The constructor reads sprites 0 to 2 and labels 0 and 1 by index, so each ViewLabels
        // must provide at least those.
        _UI_BattleLifeBar = new UI_BattleLifeBar(PlayerLifeViews, true);
        _UI_BattleLifeBarEnemy =new UI_BattleLifeBar(EnemyLifeViews, false);
        type = UIEnum.UI_TYPE.UI_BATTLE;
        main = this;
        uI_Battle_CharaStatusClass.CreatePlayerData();

        // 速度変更ボタンのみ、押した時の処理を変更.
        speedButton.buttons[0].onClick.Clear();
        // Flips the saved speed between 0 and 1, for example 0 becomes 1 and any other value
        // becomes 0. It only acts inside a battle scene, then reapplies the time scale and the
        // button sprite.
        speedButton.buttons[0].onClick.Add(new EventDelegate(() => {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            if (GameManager.getInstance().IsBattleScene())
            {
                int gameSpeed = SaveLoad.MySystemData.GetGameSpeed();
                if (gameSpeed == 0)
                {
                    SaveLoad.MySystemData.SetGameSpeed(1);
                }
                else
                {
                    SaveLoad.MySystemData.SetGameSpeed(0);
                }
                Library.UpdateBattleTimeSpeed();
                SettingSpeedButton();
            }
        }));

        // スキルON ＯＦＦ
        autoButton.buttons[0].onClick.Clear();
        // SetGameAuto takes an int while GetGameAuto returns a bool, so the toggle writes 0 or 1
        // from the current boolean.
        autoButton.buttons[0].onClick.Add(new EventDelegate(() => {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            if (GameManager.getInstance().IsBattleScene())
            {
                if (SaveLoad.MySystemData.GetGameAuto())
                {
                    SaveLoad.MySystemData.SetGameAuto(0);
                }
                else
                {
                    SaveLoad.MySystemData.SetGameAuto(1);
                }
                SettingAutoButton();
            }
        }));

        // Sets the initial sprites to match the saved settings before the player touches either
        // button.
        SettingSpeedButton();
        SettingAutoButton();
    }

    public void EscapeOpen() {
        // Any escape dialog already open is closed first so that only one exists, for example when
        // the app resumes more than once; its close brings the speed back, so the freeze follows it.
        CloseBattleDialog();
        // A time scale of 0 freezes the battle while the question is shown. OnClose restores the
        // speed through UpdateBattleTimeSpeed.
        Library.timeScaleChange(0);
        _escapeDialog = DialogManager.GetInstance().createDialog(gameObject, "逃跑", "要放弃这个任务吗？\n逃跑并不可耻\n下次赢了就行了！", DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);
        _escapeDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
        _escapeDialog.OnYes = () => {
            stageOut();
        };
        _escapeDialog.OnClose = () => {
            Library.UpdateBattleTimeSpeed();
        };
    }

    //アプリケーションがからはなれたら戦闘を中止する
    private void OnApplicationPause(bool pauseStatus) {
        // Only resuming (pauseStatus false) does anything, and only in a battle scene. The null
        // check covers a resume that happens before GameManager exists.
        if (pauseStatus) {
        } else {
            //現在処理を進めているバトルマネージャーがいたらかける
            if (GameManager.getInstance() != null && GameManager.getInstance().IsBattleScene()) {
                EscapeOpen();
            }
        }
    }

    void SettingSpeedButton()
    {
        UISprite spr = speedButton.GetComponent<UISprite>();
        // A saved speed of exactly 1 shows the on sprite; every other value shows off.
        if (SaveLoad.MySystemData.GetGameSpeed() == 1)
        {
            spr.spriteName = "speed_button_on";
        }
        else
        {
            spr.spriteName = "speed_button_off";
        }
    }

    void SettingAutoButton()
    {
        UISprite spr = autoButton.GetComponent<UISprite>();
        if (SaveLoad.MySystemData.GetGameAuto())
        {
            spr.spriteName = "auto_button_on";
            autoButton.labels[0].text = "自动";
        }
        else
        {
            spr.spriteName = "auto_button_off";
            autoButton.labels[0].text = "手动";
        }
    }

    void stageOut()
    {
        GameManager.getInstance().InitMaterialAndGoHome();
    }

    public void setBattleManager(BattleManager battleMgr)
    {
        battleManager = battleMgr;
    }

    public void updateDataChara()
    {
        // Only occupied slots get an icon; empty slots keep the inactive state that
        // CreatePlayerData gave them.
        for (int index = 0; index < GameConst.PARTY_PLAYER_MAX; index++)
        {
            CharaBase charaBase = PlayerManager.GetInstance().GetPlayer(index);
            if (charaBase == null)
                continue;
            uI_Battle_CharaStatusClass.SetPlayerName(index, charaBase.skillFixingStatus.charaIcon);
        }
    }

    public override void OpenMove() {
        base.OpenMove();
        // Clears any damage fragment left over from the previous time the screen was open.
        _UI_BattleLifeBar.Init();
        _UI_BattleLifeBarEnemy.Init();
        UpdateTopMsg();
        TouchInit();
    }

    public void TouchInit() {
        touchWaitTimer = 1f;
        touchStartObj.gameObject.SetActive(false);
        fastBonusObj.gameObject.SetActive(false);
    }

    public override void Move() {
        base.Move();
        // While the game is stopped, nothing below runs, including the skill icons and the damage
        // fragment fade.
        if (GameManager.getInstance().isGameStop()) {
            return;
        }

        //UI上部のボタン類の表示を更新.
        uI_Battle_CharaStatusClass.UpdateMove();

        // 体力ゲージ等の更新.
        UpdateLifeBar();

        // 戦闘開始の文字表示.
        if (touchWaitTimer <= 0) {
            // 自動戦闘だったり、ダウンイベント中は、勝手に消す.
            if (touchStartObj.gameObject.activeSelf) {
                // Once the wait has elapsed, the prompt hides on the next touch, or at once in
                // auto mode.
                if (Library.IsTouchDown() || SaveLoad.MySystemData.GetGameAuto()) {
                    touchStartObj.gameObject.SetActive(false);
                }
            }
        }
        else {
            touchWaitTimer -= Time.deltaTime;
            if (touchWaitTimer <= 0) {
                if (!GameManager.getInstance().GetBattleManager().GetBattleTimer().IsStartTimer()) {

                }
            }
        }
    }

    public void UpdateTopMsg() {
        StageDataBase stagedata = StageDataBaseManager.getInstance().getNowSelStage();
        int level = GameManager.getInstance().stageDataSaveLoad.GetNowStageLevel();
        // The stage type level, not the displayed level, is what feeds the battle power estimate.
        int stageBaseLevel = GameManager.getInstance().stageDataSaveLoad.GetNowStageLevelToStageTypeVal();

        string targetPlayerStr = "[ffffff]";
        long stagePowerLevel = StageCalculate.CalcStageBattlePower(stageBaseLevel, stagedata);
        long playerBattlePowerLevel = SaveLoad.CalculationBattlePoint();
        // Worked example: player power 1000 with stage power 1200 gives the red tag, 600 gives
        // yellow (600 >= 500), and 400 keeps white.
        if (stagePowerLevel >= playerBattlePowerLevel) {
            targetPlayerStr = "[ff0000]";
        } else if (stagePowerLevel >= (playerBattlePowerLevel / 2)) {
            targetPlayerStr = "[ffff00]";
        }

        // The "[-]" tag ends the colour tag so that only the power number is tinted.
        StageNameLabel.text = stagedata.stageName + " Lv" + level + " 战斗力" + targetPlayerStr + stagePowerLevel + "[-]";
    }

    public override void Close() {
        base.Close();
        // Closes the escape dialog too, so it does not stay on screen after the HUD closes.
        CloseBattleDialog();
    }

    public void CloseBattleDialog() {
        // Calls close only if a dialog has ever been created.
        if (_escapeDialog != null) {
            _escapeDialog.close();
        }
    }

    // 速度差ボーナスの表示.
    public void FastBonusDisp(bool disp) {
        fastBonusObj.gameObject.SetActive(disp);
    }

    // ダメージを食らったとき.
    public void SetTimeDamageDisplay(bool isPlayer) {
        if (isPlayer) {
            _UI_BattleLifeBar.SetDamageDisplay();
        }
        else {
            _UI_BattleLifeBarEnemy.SetDamageDisplay();
        }
    }

    // ライフ（プレイヤー　敵)を更新.
    public void UpdateLifePoint(float timer, bool isPlayer, bool enemyNum = false) {
        if (isPlayer) {
            _UI_BattleLifeBar.UpdateLife(timer);
        }
        else {
            _UI_BattleLifeBarEnemy.UpdateLife(timer, enemyNum);
        }
    }

    // タイムゲージのON　OFF.
    public void OnOffLifeBar(bool isPlayer, bool on) {
        if (isPlayer) {
            _UI_BattleLifeBar.OnOffLifeVar(on);
        }
        else {
            _UI_BattleLifeBarEnemy.OnOffLifeVar(on);
        }
    }

    // Max値と文言の設定.
    public void SettingMaxLife(float max, string text, string iconText, bool isPlayer) {
        // Setting the maximum also makes the bar visible, so callers need no separate
        // OnOffLifeBar(true).
        OnOffLifeBar(isPlayer, true);
        if (isPlayer) {
            _UI_BattleLifeBar.SettingLifeData(max, text, iconText);
        }
        else {
            _UI_BattleLifeBarEnemy.SettingLifeData(max, text, iconText);
        }
    }

    public Vector3 GetLifeBarCharaIconPoint() {
        return _UI_BattleLifeBar.GetCharaIconPoint();
    }

    private void UpdateLifeBar() {
        _UI_BattleLifeBar.DamageGageTimerMove();
        _UI_BattleLifeBarEnemy.DamageGageTimerMove();
    }

    public Vector3 GetUnderPoint() {
        Vector3 targetVec = UnderPointObject.transform.localPosition;
        return targetVec;
    }
}
/// <summary>
/// One side's life bar: a fill gauge, a trailing damage fragment, a character icon, and the HP or
/// count labels.
/// </summary>
public class UI_BattleLifeBar
{
    ViewLabels _lifeBarObjects;

    UISprite timeGageValObj;
    UISprite damageGageValObj;
    UISprite characterIcon;
    FlashIcon characterIcon_flashIcon;
    UILabel  timeLabel;
    UILabel  timeLabel2;
    UILabel  nameLabel;

    /// <summary>
    /// Ratio shown by the main gauge, capped at 1 in GageTimerMove.
    /// </summary>
    float nowScaleVal = 1;//ゲージの割合　０～１
    float nowLife; //表記用時間
    float maxLife; //表記用MaxTimer
    float damageNowTimer; //ダメージの破片表示用ゲージ.
    /// <summary>
    /// Hold time before the damage fragment starts to shrink; zero or below means no hold is
    /// active.
    /// </summary>
    float _damageDisplayTimer;
    bool _isPlayer;

    public UI_BattleLifeBar(ViewLabels timerLabels, bool isPlayer)
    {
        _lifeBarObjects = timerLabels;
        _isPlayer = isPlayer;

        timeGageValObj      = _lifeBarObjects.sprites[0];
        damageGageValObj    = _lifeBarObjects.sprites[1];
        characterIcon	    = _lifeBarObjects.sprites[2];
        characterIcon_flashIcon = characterIcon.GetComponent<FlashIcon>();

        timeLabel      = _lifeBarObjects.labels[0];
        nameLabel      = _lifeBarObjects.labels[1];

        // The third label is optional, and is only needed where UpdateLife is called with enemyNum
        // true.
        if (_lifeBarObjects.labels.Length >= 3) {
            timeLabel2 = _lifeBarObjects.labels[2];
        }
    }

    // 体力Max値や名前などのセット.
    public void SettingLifeData(float max, string text, string icon) {
        maxLife = max;
        nameLabel.text = text;
        characterIcon.spriteName = icon;
        if (_isPlayer) {
            // The player's icon stops flashing here and starts again in GageTimerMove once life
            // reaches a quarter of max.
            characterIcon_flashIcon.isOffFlash = true;
        }
    }

    public void Init() {
        InitDamageDisplay();
    }

    public void UpdateLife(float second, bool num = false)
    {
        GageTimerMove(second, num);
    }


    // ダメージを食らったときの食らわせた感を演出する.
    public void SetDamageDisplay()
    {
        // playerなら画面を光らせる.
        if (_isPlayer) {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.damage);
            Flash flashData = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash) as Flash;
            flashData.SetEffectPattern(1);
            flashData.FlashSetting(Flash.FLASH_TYPE.Flash);
            ShackManager.getInstance ().shake (15f);
        }

        // While a hold is running, further hits do not restart it, so the fragment keeps showing
        // the life from the first hit in a burst.
        if (_damageDisplayTimer <= 0f)
        {
            _damageDisplayTimer = 1.5f;
            damageNowTimer = nowLife;
            // nowLife is the value from the last UpdateLife call, and maxLife must already be set
            // by SettingLifeData.
            damageGageValObj.fillAmount = damageNowTimer / maxLife;
            damageGageValObj.gameObject.SetActive(true);
        }
    }

    //ダメージ演出を消す.
    void InitDamageDisplay() {
        damageNowTimer = 0f;
        damageGageValObj.gameObject.SetActive(false);
    }

    void GageTimerMove(float life, bool enemyNum)
    {
        nowLife = life;

        // Example: life 150 with max 100 gives 1.5, which is capped to 1. Values below 0 are not
        // clamped here.
        nowScaleVal = life / maxLife;
        if (1f <= nowScaleVal)
        {
            nowScaleVal = 1f;
        }

        timeGageValObj.fillAmount = nowScaleVal;

        UILabel labelDestination = timeLabel;
        // Count mode writes to timeLabel2 and hides timeLabel; otherwise timeLabel is shown and
        // timeLabel2 is hidden when present.
        if (enemyNum) {
            labelDestination = timeLabel2;
            timeLabel2.gameObject.SetActive(true);
            timeLabel.gameObject.SetActive(false);
        }
        else {
            if (timeLabel2 != null) {
                timeLabel2.gameObject.SetActive(false);
            }
            timeLabel.gameObject.SetActive(true);
        }

        // 文字の表示.
        string moji = "";
        if (enemyNum) {
            moji = ((long)life ) + "只";
        }
        else {
            string kido = "[ffffff]";
            // Worked example with max 100: life 25 or less is red and restarts the player icon
            // flash, 26 to 50 is yellow, and above 50 stays white.
            if (life <= (maxLife / 4f)) {
                kido = "[ff0000]";
                if (_isPlayer) {
                    characterIcon_flashIcon.isOffFlash = false;
                }
            }
            else {
                if (life <= (maxLife / 2f)) {
                    kido = "[ffff00]";
                }
            }
            // Life and max are cast to long, so fractions are dropped: 37.8/100 shows as HP37/100.
            moji = "[ffffff]" + kido + "HP" + ((long)life) + "/" + (long)maxLife;
        }

        labelDestination.text = moji;
    }

    public void DamageGageTimerMove()
    {
        // Runs from UI_Battle.Move every frame, so the timer keeps falling below zero between
        // hits.
        _damageDisplayTimer -= Time.deltaTime;

        //ゲージの残りタイマーの更新と値の表示
        if (_damageDisplayTimer <= 0)
        {
            float fillTimer = damageGageValObj.fillAmount;
            // After the 1.5 second hold, the fill drops by half of deltaTime per frame, so a full
            // fragment takes two more seconds to vanish.
            fillTimer -= Time.deltaTime / 2f;
            damageGageValObj.fillAmount = fillTimer;

            if (fillTimer <= 0f) {
                InitDamageDisplay();
            }
        }
    }

    // キャラの位置を取得する.
    public Vector3 GetCharaIconPoint() {
        return characterIcon.transform.localPosition;
    }

    public void OnOffLifeVar(bool flag)
    {
        _lifeBarObjects.gameObject.SetActive(flag);
    }
}
// バトルUI上部のキャラのスキルの状況
public class UI_Battle_CharaStatus {
    /// <summary>
    /// Set by the constructor to the last created instance.
    /// </summary>
    public static UI_Battle_CharaStatus main;
    UI_Battle uI_Battle;
    ViewLabels originalPlayerSpecialSkill;
    Transform playerBase;
    ViewLabels[] playerStatusList;
    /// <summary>
    /// Per party slot, indexed like playerStatusList.
    /// </summary>
    bool[] SkillSpOk;
    /// <summary>
    /// Skill index passed to StackSkillReservation when the slot's button is pressed, set by
    /// SetPlayerSkill.
    /// </summary>
    int[] skillSpIndex;
    /// <summary>
    /// True while the slot's special is ready; the button handler and the ready tweens both check
    /// it.
    /// </summary>
    bool[] _special_SkillUseOk;  //予約したときの押せる状態
    long[] scores;
    const int SKILL_LABEL      = 0;
    const int SCORE_LABEL       = 1;
    const int SPRITE_CHARA_ICON = 0;
    const int SPRITE_SP         = 1;
    const int SKILL_DELAY_OBJ   = 0;
    const int SKILL_ICON_ORIGINAL_OBJ = 1;
    const int SKILL_FLASH       = 2;
    /// <summary>
    /// Local y positions of a panel: raised when the special is ready, lowered when not, and the
    /// starting point before the first tween.
    /// </summary>
    const float SKILL_OK_POINT_Y    = 30;
    const float SKILL_NOT_POINT_Y   = -108f;
    const float SKILL_FIRST_POINT_Y = -345f;
    List<UI_Battle_SkillDelayViewer> skillViewerList;

    public UI_Battle_CharaStatus(UI_Battle ui_battle, ViewLabels originalSpecialSkill, Transform playBase)
    {
        uI_Battle = ui_battle;
        originalPlayerSpecialSkill = originalSpecialSkill;
        playerBase = playBase;
        main = this;
        skillViewerList = new List<UI_Battle_SkillDelayViewer>();
    }

    public void UpdateMove()
    {
        foreach (var data in skillViewerList)
        {
            data.IconMove();
        }
    }

    public void CreatePlayerData()
    {
        playerStatusList = new ViewLabels[GameConst.PARTY_PLAYER_MAX];
        SkillSpOk = new bool[GameConst.PARTY_PLAYER_MAX];
        skillSpIndex = new int[GameConst.PARTY_PLAYER_MAX];
        _special_SkillUseOk = new bool[GameConst.PARTY_PLAYER_MAX];
        scores      = new long[GameConst.PARTY_PLAYER_MAX];

        for (int index = 0; index < GameConst.PARTY_PLAYER_MAX; index++)
        {
            // Each slot gets its own clone of the template panel, parented under playerBase.
            playerStatusList[index] = GameObject.Instantiate(originalPlayerSpecialSkill);
            playerStatusList[index].transform.parent = playerBase;

            // Only slots 0 to 2 get an explicit x position; later slots keep the position of the
            // clone.
            if (index == 0)
            {
                playerStatusList[index].transform.localPosition = new Vector3(-253f, SKILL_FIRST_POINT_Y, 0f);
            }
            else if (index == 1)
            {
                playerStatusList[index].transform.localPosition = new Vector3(0f, SKILL_FIRST_POINT_Y, 0f);
            }
            else if (index == 2)
            {
                playerStatusList[index].transform.localPosition = new Vector3(253f, SKILL_FIRST_POINT_Y, 0f);
            }

            playerStatusList[index].transform.localScale = new Vector3(1f, 1f, 1f);
            playerStatusList[index].gameObject.SetActive(false);

            UIButton button = playerStatusList[index].buttons[0];
            // The button's name carries the slot index, and the click handler parses it back
            // rather than capturing the loop variable.
            button.name = index.ToString();
            button.onClick.Clear();
            button.onClick.Add(new EventDelegate(() => {
                int charaIndex = int.Parse(button.name);
                // A reservation is only attempted while the special is ready; otherwise the buzzer
                // plays. The speed sound needs the reservation to be accepted.
                if (_special_SkillUseOk[charaIndex]) {
                    if (PlayerManager.GetInstance().StackSkillReservation(charaIndex, skillSpIndex[charaIndex])) {
                        SoundManager.main.Play(SoundManager.SOUND_TYPE.Speed);
                    }
                }
                else {
                    SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer);
                }
            }));

            playerStatusList[index].labels[SCORE_LABEL].text = "0";
            // The viewer is created here, before SetPlayerName, so skillViewerList[index] lines up
            // with the slot index.
            skillViewerList.Add(new UI_Battle_SkillDelayViewer(index, playerStatusList[index].objs[SKILL_DELAY_OBJ], playerStatusList[index].objs[SKILL_ICON_ORIGINAL_OBJ].GetComponent<ViewLabels>()));
            playerStatusList[index].objs[SKILL_FLASH].gameObject.SetActive(false);

            iTween.Stop(playerStatusList[index].gameObject);
            // Every panel bounces from SKILL_FIRST_POINT_Y up to the not-ready height over one
            // second.
            iTween.MoveTo(playerStatusList[index].gameObject, iTween.Hash(
                "y", SKILL_NOT_POINT_Y,
                "time", 1f,
                "easeType", iTween.EaseType.easeOutElastic,
                "islocal", true));
        }

        // The template is hidden once all the clones exist.
        originalPlayerSpecialSkill.gameObject.SetActive(false);
    }

    //プレイヤーデータの更新 一度設定するとそのままなので１回だけ更新する
    public void SetPlayerName(int index, string charaIcon)
    {
        playerStatusList[index].gameObject.SetActive(true);
        playerStatusList[index].sprites[SPRITE_CHARA_ICON].spriteName = charaIcon;
        skillViewerList[index].IconInit();
    }

    public void SetPlayerSpecial(int index, float nowSp)
    {
        // Example: with nowSp at half of MAX_SP the fill is 0.5. Negative values clamp to 0, and
        // values above MAX_SP are not capped.
        float sp = nowSp / GameConst.MAX_SP;
        if (sp <= 0f)
        {
            sp = 0f;
        }
        ViewLabels targetStatus = playerStatusList[index];
        targetStatus.sprites[SPRITE_SP].fillAmount = sp;

        CharaBase charaBase = PlayerManager.GetInstance().GetPlayer(index);
        // Ready needs both a full gauge and SkillSelectOk for the special skill.
        if (GameConst.MAX_SP <= nowSp && charaBase.status.SkillSelectOk(GameConst.SPECIAL_SKILL))
        {
            // The tween, flash and highlight run only on the change from not ready to ready, so
            // repeated calls with full SP do not restart the tween.
            if (_special_SkillUseOk[index] == false) {
                iTween.Stop(targetStatus.gameObject);
                iTween.MoveTo(targetStatus.gameObject, iTween.Hash(
                    "y", SKILL_OK_POINT_Y,
                    "time", 0.4f,
                    "easeType", iTween.EaseType.linear,
                    "islocal", true));
                FlashIcon spIcon = targetStatus.sprites[SPRITE_SP].GetComponent<FlashIcon>();
                spIcon.isOffFlash = false;
                targetStatus.objs[SKILL_FLASH].gameObject.SetActive(true);
            }
            _special_SkillUseOk[index] = true;
            OnSkillButton(index);
        }
        else
        {
            // Likewise, the panel drops back only on the change from ready to not ready.
            if (_special_SkillUseOk[index])
            {
                iTween.Stop(targetStatus.gameObject);
                iTween.MoveTo(targetStatus.gameObject, iTween.Hash(
                    "y", SKILL_NOT_POINT_Y,
                    "time", 0.4f,
                    "easeType", iTween.EaseType.linear,
                    "islocal", true));
                FlashIcon spIcon = targetStatus.sprites[SPRITE_SP].GetComponent<FlashIcon>();
                spIcon.isOffFlash = true;
                targetStatus.objs[SKILL_FLASH].gameObject.SetActive(false);
            }
            _special_SkillUseOk[index] = false;
            OffSkillButton(index);
        }  
    }

    public void SetPlayerSkill(int index, int skillIndex, int CharaIndex)
    {
        SkillSpOk[index] = true;
        // Only the skill index is stored; it is what the button passes on as a reservation.
        skillSpIndex[index] = skillIndex;
    }

    //スペシャルが使われていないとき
    public void SettingNotUseSpecialSkill(int index)
    {
        SkillSpOk[index] = false;
        playerStatusList[index].labels[SKILL_LABEL].text = "----";
        // An x scale of 0 collapses the SP gauge to nothing while the label reads "----".
        playerStatusList[index].sprites[SPRITE_SP].gameObject.transform.localScale = new Vector3(0f, 1f, 1f);
        OffSkillButton(index);
    }

    //スペシャルが使える
    void OnSkillButton(int index)
    {
        playerStatusList[index].buttons[0].GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
        playerStatusList[index].labels[SKILL_LABEL].color = new Color(1f, 0f, 0f);
    }

    //スペシャルが使えない
    void OffSkillButton(int index)
    {
        // The skill label is greyed as half-transparent black; OnSkillButton turns it red again.
        playerStatusList[index].labels[SKILL_LABEL].color = new Color(0f, 0f, 0f,0.5f);
    }

    //戦利品のスコアを加算する.
    public void AddScore(int index, long score) {
        // The running total per slot is kept here, and the label always shows it.
        scores[index] += score;
        playerStatusList[index].labels[SCORE_LABEL].text = scores[index].ToString();
    }

    //戦利品のスコアを初期化する.
    public void ScoreInit() {
        // Resets every slot to zero, both the stored total and the label.
        for (int i = 0; i < scores.Length; i++) {
            scores[i] = 0;
            playerStatusList[i].labels[SCORE_LABEL].text = "0";
        }
    }
}

//スキル名やディレイを見えるView表示をする
public class UI_Battle_SkillDelayViewer
{
    CharaBase _charaBase;
    /// <summary>
    /// Party slot whose character this viewer reads.
    /// </summary>
    int charaIndex;	//どのキャラだ
    List<ViewLabels> skillIcons;
    const int MAX_SKILL = 4;
    const int SKILL_SPRITE_MAIN = 0;
    /// <summary>
    /// Skill ids start at 1, so icon i shows skill id i + 1.
    /// </summary>
    private int SkillStartIndex = 1;  // スキルアイコン開始位置

    public UI_Battle_SkillDelayViewer(int index, GameObject skillDelayBase, ViewLabels skillIcon)
    {
        charaIndex = index;
        // The character is looked up once here. For an empty slot it is null, and IconInit and
        // IconMove then return early.
        _charaBase = PlayerManager.GetInstance().GetPlayer(charaIndex);
        skillIcons = new List<ViewLabels>();

        for (int i = 0; i < MAX_SKILL; i++)
        {
            skillIcons.Add(GameObject.Instantiate(skillIcon));
            skillIcons[i].transform.parent = skillDelayBase.transform;
            skillIcons[i].transform.localScale = new Vector3(1f, 1f, 1f);
            Vector3 pos = Vector3.zero;
            pos.x = 0f;
            // Example: the four icons sit at y -13, -39, -65 and -91, spaced 26 apart.
            pos.y = -13 - (26 * i);
            skillIcons[i].transform.localPosition = pos;
        }

        // The template icon is hidden after the four clones are made.
        skillIcon.gameObject.SetActive(false);
    }

    public void IconInit()
    {
        if (_charaBase == null)
            return;

        for (int i = 0; i < MAX_SKILL; ++i)
        {
            int index = SkillStartIndex + i;
            // A skill level of 0 hides that icon; IconMove also skips those skills.
            if (_charaBase.getSkillLevel(index) == 0)
            {
                skillIcons[i].sprites[SKILL_SPRITE_MAIN].gameObject.SetActive(false);
            }
            else
            {
                skillIcons[i].sprites[SKILL_SPRITE_MAIN].gameObject.SetActive(true);
            }
        }
    }

    //毎フレームのアイコン表示制御関数
    public void IconMove()
    {
        float speed = Random.Range(1.2f, 2f);
        if (_charaBase == null)
            return;

        SkillFixingBase baseSkillData = _charaBase.skillFixingStatus;

        for (int i = 0; i < MAX_SKILL; ++i)
        {
            int index = SkillStartIndex + i;  // スキルID 指標
            if (_charaBase.getSkillLevel(index) == 0)
                continue;

            // Remaining delay for the skill, indexed by skill id.
            float nowTimer = _charaBase.status.SkillDelay[(SkillStartIndex + i)];
            if (nowTimer > 0) {
                float maxTimer = baseSkillData.getSkillFixingDelay(SkillStartIndex + i);
                // Example: 1 second left of a 4 second delay gives a fill of 0.75, so the icon
                // fills as the delay runs down.
                skillIcons[i].sprites[SKILL_SPRITE_MAIN].fillAmount = 1f - (nowTimer / maxTimer);
            }
            else {
                // With no delay left, the icon is full only while the skill can be selected, and
                // empty otherwise.
                if (_charaBase.status.SkillSelectOk(index)) {
                    skillIcons[i].sprites[SKILL_SPRITE_MAIN].fillAmount =  1f;
                }
                else {
                    skillIcons[i].sprites[SKILL_SPRITE_MAIN].fillAmount = 0f;
                }
            }
        }
    }
}

/// <summary>
/// Shows a long as a row of digit sprites cloned from numOriginal, with the ones digit at x 0 and
/// each higher digit 25 further left.
/// </summary>
public class number : MonoBehaviour
{
    [SerializeField] UISprite numOriginal;
    List<UISprite> numList;
    public const int MAX_NUMS = 20;
    /// <summary>
    /// Starts at -1 so the setNumber(0) call in Awake is not skipped as unchanged.
    /// </summary>
    long oldNum = -1;

    private void Awake()
    {
        numList = new List<UISprite>();

        numOriginal.gameObject.SetActive(false);
        int cnt = 1;
        for (int i = 0; i < MAX_NUMS; i++)
        {
            UISprite num = GameObject.Instantiate(numOriginal);
            num.gameObject.SetActive(false);

            num.transform.parent = transform;
            num.transform.localPosition = new Vector3(0f, 0f, 0f);
            num.transform.localScale = new Vector3(1f, 1f, 1f);

            numList.Add(num);
            // The clones are named by a counter multiplied by 10 each step, so the first ones are
            // named 1, 10 and 100.
            num.name = "" + cnt;

            cnt *= 10;
        }

        setNumber(0);
	}

    /// <summary>
    /// Returns false without touching the sprites when the value has not changed since the last
    /// call.
    /// </summary>
    public bool setNumber(long num)
    {
        if (num == oldNum)
        {
            return false;
        }

        oldNum = num;

        int nums = 0;
        long setnum = num;

        for (int i = 0; i < numList.Count; i++)
        {
            numList[i].gameObject.SetActive(false);
        }
        
        // Digits are taken least significant first, and the loop stops at the top digit, so 0
        // still shows a single "num_0".
        for (int i = 0; i < numList.Count; i++)
        {
            long nowNum = setnum % 10;
            nums++;
            bool endFlag = false;

            if (setnum >= 10)
            {
                setnum /= 10;
            }
            else
            {
                endFlag = true;
            }

            numList[i].spriteName = "num_" + nowNum;
            numList[i].gameObject.SetActive(true);
            if (endFlag)
            {
                break;
            }
        }

        // Example: 305 shows 5 at x 0, 0 at x -25 and 3 at x -50.
        for (int i = 0; i < nums; i++)
        {
            Vector3 pos = numList[i].transform.localPosition;
            pos.x =   -(i * 25);
            numList[i].transform.localPosition = pos;
        }
        return true;
    }
}

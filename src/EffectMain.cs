/*
 * Base component for pooled effects that EffectManager reuses. EffectManager.EffectStart calls
 * InitEffect, activates the object and calls EffectStart. That runs OnStart at once and sets
 * firstMove, so the next Update runs OnFirstMove once before OnMove. hitCreate takes a hit object
 * from HitManager and parents it under the effect, with damage ShotPower × PowerVal. It routes
 * that hit's HitEvent to the virtual HitEraseEvent. The hit is handed back on the next hitCreate
 * or InitEffect, so each effect holds at most one hit.
 */
using UnityEngine;

public class EffectMain : MonoBehaviour {

    /// <summary>
    /// Base attack of the owner. Each hit scales it by its PowerVal, and InitEffect resets it to 0.
    /// </summary>
    private int ShotPower;
    private CharaBase charadata;
    private HitMain nowHit;
    private int EffectPattern;
    private Vector3 TargetPoint;
    private GameObject ReturnMsgObj;
    /// <summary>
    /// Black (0, 0, 0) counts as unset: hitCreate replaces it with white.
    /// </summary>
    public Color damageColor = new Color(1, 1, 1);

    private int patternNumber;

    /// <summary>
    /// 独自HitData
    /// </summary>
    public AddHitDataBase AwakeningHitDataBase;

	void Awake () {
        // The world rotation is zeroed before OnAwake, so subclasses start from an unrotated
        // transform.
        transform.eulerAngles = new Vector3(0, 0, 0);
        OnAwake();
	}

    public virtual void OnAwake() {

    }

    /// <summary>
    /// アップデート
    /// </summary>
	void Update () {

        // firstMove is raised only by EffectStart. This makes OnFirstMove run exactly once, in the
        // first Update after a start, ahead of OnMove in the same frame.
        if (firstMove) {
            firstMove = false;
            OnFirstMove();
        }

        OnMove();
    }

    private bool firstMove;

    public void EffectStart() {
        OnStart(this);
        firstMove = true;
    }

    /// <summary>
    /// エフェクト初期化
    /// </summary>
	public virtual void InitEffect() {
        // Returns the effect to its idle pool state: inactive, under EffectManager.main (which
        // must already exist), at local x -500, with power and awakening data cleared and any hit
        // handed back. charadata, EffectPattern and TargetPoint are not cleared here, so they keep
        // their last values until set again.
        this.gameObject.SetActive(false);
        transform.parent = EffectManager.main.transform;
        transform.localScale = new Vector3(1, 1, 1);
        transform.localPosition = new Vector3(-500, 0, 0);
        ShotPower = 0;
        AwakeningHitDataBase = null;
        returnHit();
    }

    /// <summary>
    /// エフェクト停止
    /// </summary>
    public void stopEffect() {

    }

    /// <summary>
    /// 誰のかを決めるため
    /// </summary>
    /// <param name="chara"></param>
    public void SetCharaData(CharaBase chara) {
        charadata = chara;
    }

    /// <summary>
    /// 攻撃力とチャラのデータ
    /// </summary>
    /// <param name="power"></param>
    public void setPower(CharaBase chara, int power) {
        ShotPower = power;
        charadata = chara;
    }

    /// <summary>
    /// 攻撃力とcharakindを引き継ぐ
    /// </summary>
    /// <param name="effectData"></param>
    public void pastePower(EffectMain effectData) {
        // Overwrites both owner and power with those of the given effect.
        this.setPower(effectData.getcharadata(), effectData.GetShotPower());
    }

    /// <summary>
    /// エフェクトのパターンによって動きなどが変化する
    /// </summary>
    /// <param name="Pattern"></param>
    public void SetEffectPattern(int Pattern) {
        EffectPattern = Pattern;
    }

    /// <summary>
    /// エフェクトのパターン取得
    /// </summary>
    /// <returns></returns>
    public int GetEffectPattern() {
        return EffectPattern;
    }

    /// <summary>
    /// 攻撃力の取得
    /// </summary>
    /// <returns></returns>
    protected int GetShotPower() {
        return ShotPower;
    }

    /// <summary>
    /// ターゲットの向き
    /// </summary>
    /// <param name="target"></param>
    public void setTargetPoint(Vector3 target) {
        TargetPoint = target;
    }

    public Vector3 getTargetPoint() {
        return TargetPoint;
    }


    /// <summary>
    /// 当たり判定生成
    /// </summary>
    /// <param name="hitSize">当たり判定のサイズ</param>
    /// <param name="hold">当たり判定が残る時間</param>
    /// <param name="pointAdd">変動する着弾点</param>
    /// <param name="hitTimer">当たり判定終了までの時間</param>
    /// <param name="hitDead">即死するか</param>
    /// <param name="deadType">即死のタイプ</param>
    /// <param name="HitNum">一意になるように</param>
    /// <param name="PowerVal">威力比例</param>
    public void hitCreate(Vector3 hitSize, Vector3 hold, Vector3 pointAdd, float hitTimer, bool hitDead, EnemyStatus.DEAD_TYPE deadType,int HitNum, float PowerVal)
    {
        // Same as the full overload with holdRandom set to zero.
        hitCreate(hitSize, hold, Vector3.zero, pointAdd,  hitTimer, hitDead, deadType, HitNum,  PowerVal);
    }

    public void hitCreate(Vector3 hitSize,Vector3 hold,Vector3 holdRandom,Vector3 pointAdd,float hitTimer,bool hitDead,EnemyStatus.DEAD_TYPE deadType, int HitNum, float PowerVal) {
        // Any earlier hit is handed back first so the effect never owns two at once.
        returnHit();
        Vector3 EffectPoint;
        EffectPoint = transform.localPosition;
        // The hit is created at the effect's local position, then reparented and moved to
        // pointAdd, so pointAdd is an offset from the effect. The damage cast truncates: a
        // ShotPower of 125 with a PowerVal of 0.3 gives 37.5, which becomes 37.
        nowHit = HitManager.GetInstance().hitAdd(charadata, EffectPoint, (int)(ShotPower * PowerVal), hitSize, hitDead, deadType, hold, holdRandom, HitNum,  hitTimer);
        nowHit.transform.parent = transform;
        nowHit.transform.localPosition = pointAdd;
        nowHit.transform.localScale = new Vector3(1, 1, 1);

        //色なしが来たら初期化する※EffectMainを通して、一括で色共通
        if (damageColor.r ==0f && damageColor.g == 0f && damageColor.b == 0f)
        {
            damageColor = new Color(1, 1, 1);
        }

        if (nowHit.HitEvent != null) {
            // Clears handlers left by the pooled hit's previous owner, so only this effect's
            // HitErase is subscribed afterwards.
            nowHit.HitEvent = null;
        }

        //return時に酷い事になるのでNullでもれて適応させてやる
        nowHit.AwakeningHitDataBase = AwakeningHitDataBase;

        nowHit.HitEvent += (obj) => HitErase(obj);
    }

    /// <summary>
    /// 当たり判定の返却
    /// </summary>
    private void returnHit() {
        // Unity's bool test on a component is also false when it has been destroyed, so a
        // destroyed hit is skipped.
        if (nowHit)
        {
            // Puts the hit back under HitManager and disables it so it can be reused.
            nowHit.transform.parent = HitManager.GetInstance().transform;
            nowHit.gameObject.SetActive(false);
            nowHit = null;
        }
    }

    /// <summary>
    /// オブジェクトから当たり判定のオブジェクトを参照する
    /// </summary>
    /// <returns></returns>
    public HitMain getHitObj() {
        return nowHit;
    }

    public void SetReturnMsgObj(GameObject obj) {
        ReturnMsgObj = obj;
    }

    protected CharaBase getcharadata() {
        return charadata;
    }

    #region 継承用の中身

    /// <summary>
    /// 毎フレームで呼び出される
    /// </summary>
    public virtual void OnMove() {

    }

    /// <summary>
    /// エフェクトのスタート時に呼ばれる
    /// </summary>
    public virtual void OnStart(EffectMain main) {

    }

    /// <summary>
    /// エフェクトの呼ばれた後のフレームで呼ばれる
    /// </summary>
    public virtual void OnFirstMove() {

    }

    /// <summary>
    /// 当たり判定が消えた時に呼ばれる
    /// </summary>
    /// <param name="obj"></param>
    public virtual void HitEraseEvent(GameObject obj) {

    }

    #endregion

    private void HitErase(GameObject obj) {
        HitEraseEvent(obj);
    }

    /// <summary>
    /// プレイヤーから見た敵の方向を算出する
    /// </summary>
    /// <returns></returns>
    protected float CalculationEnemyAngle() {

        // Prefers the player's current target and falls back to a random enemy. It returns 0 when
        // neither exists; otherwise it returns the angle from this effect's world position to the
        // enemy.
        float ret = 0;

        EnemyMove enemy = PlayerManager.GetInstance().getEnemyTarget();
        if (enemy == null) {
            enemy = EnemyManager.getInstance().getEnemyRandom();
        }

        if (enemy == null) {
            ret = 0;
        } else {
            ret = Lib_MoveBase.getTargetAngle(transform.position, enemy.transform.position);
        }

        return ret;
    }

}

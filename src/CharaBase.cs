/*
 * Drives one party character through a per-frame state machine keyed on status.act_Status: it
 * walks in from off-screen to its base point, waits, dashes to an enemy or a point, acts, walks
 * back, takes damage and dies. firstSetting must run before anything that touches the animation or
 * status, because it builds the status, target-move and damage helpers and fetches the animeBase
 * component. While the lazily created town-route mover reports map movement, Update skips all
 * battle logic. AttackStart picks a skill, either a reserved one or a weighted random pick among
 * usable skills, sets up the awakening hit data, then hands over to the virtual AttackSkill.
 * During the action, animation events call ActionMove with string tags that either set per-action
 * parameters or use them to spawn hits and effects; initActionStatus resets most of those
 * parameters at the start of each action.
 */
using UnityEngine;

/// <summary>
/// エリクサー酒場アルテミシア
/// キャラ基礎クラス
/// </summary>

public class CharaBase : MonoBehaviour 
{

	/// <summary>
	/// Base power given to hits and effects; overwritten by "Power_" tags and setSkillPower.
	/// initActionStatus does not reset it, so a value from one action carries into the next.
	/// </summary>
	private int skillPower = 100;
	private int skillHitSize = 100;
	/// <summary>
	/// Name of the animation part used as the hit position when the hit target is PARTS; set by
	/// "HitTargetParts_" tags.
	/// </summary>
	private string targetParts = string.Empty;
	private float effectSize = 1.0f;
	/// <summary>
	/// Knock-away type handed to every hit; reset to STRAIGHT at the start of each action and
	/// changed by "dead_type_" tags.
	/// </summary>
	private EnemyStatus.DEAD_TYPE DeadEnemyType = EnemyStatus.DEAD_TYPE.STRAIGHT;
	private int hitNum = 1;
	/// <summary>
	/// Last known position of the attacked enemy; used in place of the enemy's position when the
	/// target is lost mid-action, and it starts at zero.
	/// </summary>
	private Vector3 oldEnemyPoint = Vector3.zero;

	/// <summary>
	/// デフォルトデータ初期化.
	/// </summary>
	private void InitCharaCter()
	{
		// Stops running tweens first, such as the spin started by setDead, so they cannot keep
		// writing to the transform after it is reset.
		iTween.Stop(gameObject);
		InitEffects();
		transform.localEulerAngles = new Vector3(0,0,0);
		transform.localScale = new Vector3(1,1,1);
		iTween.Stop(gameObject);
		// Restores opaque white, undoing any tint left on the animation.
		getCharaAnime().setColor(1.0f,1.0f,1.0f,1.0f);
	}

	/// <summary>
	/// エフェクトが本体に張り付くタイプの初期化.
	/// </summary>
	protected void InitEffects()
	{
		// Each erase does nothing when its effect is already null, so this can be called
		// repeatedly.
		EraseAura();
		EraseMagicSacle();
	}
	/// <summary>
	/// マップの行き先セット.
	/// </summary>
	/// <param name="firstWay">First way.</param>
	public void MapSetting(RouteObj firstWay)
	{
		// Needs firstSetting to have run already, because InitCharaCter calls setColor on
		// _charaAnime, which is only assigned there.
		InitCharaCter();
		getMapMove().OnMapMove();
		//マップで並ぶように左にずらす。
		Vector3 setPoint = firstWay.transform.localPosition;
		// Staggers characters in a row, for example charaIndex 2 stands 240 units left of the
		// first waypoint.
		setPoint.x -= (this.charaIndex * 120);
		transform.localPosition = setPoint;
		//全速前進
		getCharaAnime().ChangeAnimeation(animeBase.AnimeType.walk, false, false, false);

	}

	/// <summary>
	/// Created on first use; Update calls this every frame, so the mover exists after the first
	/// frame.
	/// </summary>
	public CharaBase_ActionTownRoute getMapMove(){
		
		if (mapMove == null) {
			mapMove = new CharaBase_ActionTownRoute (this);
		}
		return mapMove;
	}

	//初期化
	public void firstSetting()
	{
		// The helpers are built before onStart so subclass overrides can use them; act_Status is
		// set to FIRST after onStart, so any state onStart sets is replaced.
		_charaBase_TargetMove = new CharaBase_TargetMove(this);
		status = new CharaStatus(this);
		skillFixingStatus = new SkillFixingBase();
		_charaBaseDamage = new CharaBase_Damage(this);
		_charaAnime = GetComponent<animeBase>();
		_charaAnime.SetCharaBase(this);
		onStart();
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.FIRST;
		InitCharaCter();
	}

	public void SetBasePoint(GameObject obj)
	{
		BasePoint = obj;
	}
	public void SetStatus(CharaStatus.CHARA_ACT_STATUS st)
	{
		status.act_Status = st;
	}
	/// <summary>
	/// カメラの設定
	/// </summary>
	/// <param name="camera">Camera.</param>
	public void SetRenderCamera(RenderCameraManager camera)
	{
		renderCameraManager = camera;
	}
	/// <summary>
	/// バトル開始
	/// </summary>
	public void BattleStart()
	{
		// Re-entering FIRST makes the next Update run FirstMove, which restarts the walk-in from
		// off-screen.
		SetStatus(CharaStatus.CHARA_ACT_STATUS.FIRST);
		PlayerManager.GetInstance().upDateSpecial(charaIndex);
	}

	private void Update () 
	{
		MaintenanceDrawPriority ();
		// Draw order is still maintained during map movement, but nothing else runs.
		if (getMapMove ().IsMapMove == true) {
			return;
		}
		
		if(status.act_Status == CharaStatus.CHARA_ACT_STATUS.DEAD)
		{
			deadMove();
			return;
		}

		// The entry states are handled before the pause check, so the walk-in continues while the
		// game is stopped.
		switch(status.act_Status)
		{
			case	CharaStatus.CHARA_ACT_STATUS.FIRST:
				FirstMove();
			break;
			case	CharaStatus.CHARA_ACT_STATUS.MOVE_START_POINT:
				MoveStartPoint();
			break;
		}
		if(GameManager.getInstance().isGameStop() == true)
		{
			return;
		}

		// KAMAE does nothing and ACTION only ticks the charge timer; the action itself advances
		// through animation events calling ActionMove.
		switch(status.act_Status)
		{
			case	CharaStatus.CHARA_ACT_STATUS.NORMAL:
				WaitMove();
				break;
			case	CharaStatus.CHARA_ACT_STATUS.DASH_TARGET:
				TargetMove();
			break;
			case	CharaStatus.CHARA_ACT_STATUS.OVERLAP_MOVE:
			case	CharaStatus.CHARA_ACT_STATUS.TARGET_POINT: 
				pointTargetMove();
			break;
			case	CharaStatus.CHARA_ACT_STATUS.KAMAE:
			break;
			case	CharaStatus.CHARA_ACT_STATUS.ACTION:
			TimeCountCharge();
			break;
			case	CharaStatus.CHARA_ACT_STATUS.TURN:
				turnMove();
			break;
			case	CharaStatus.CHARA_ACT_STATUS.DAMAGE:
			_charaBaseDamage.DamageMove();

			break;
			case		CharaStatus.CHARA_ACT_STATUS.SKILL_WAIT:
				WaitMove();
				break;
		}
		//リリースしないスペシャルを加算する
		status.notAddSpecialRelease ();
		// Timed status changes only apply once the battle timer has started and the scene is a
		// battle or boss scene.
		if(GameManager.getInstance().GetBattleManager().GetBattleTimer().IsStartTimer() == true) {
			if(GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BATTLE_SCENE ||
				GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BOSS_SCENE ) {
				status.TimeToStatusChange();
			}
		}
		
	}

	/// <summary>
	/// 初期起動
	/// </summary>
	public virtual void onStart()
	{
		
	}

	/// <summary>
	/// スキルのアニメーション名を返す
	/// </summary>
	/// <returns>The skill anime.</returns>
	public virtual string getSkillAnime(int index)
	{
		return string.Empty;
	}
	/// <summary>
	/// スキルのレベルを返す
	/// </summary>
	/// <returns>The skill level.</returns>
	/// <param name="index">Index.</param>
	public int	getSkillLevel(int index)
	{
		// Reads the saved level by the character kind's integer value; a level of 0 makes
		// AttackStart skip the skill.
		return SaveLoad.get_skill_Level((int)charakind,index);
	}
	private void FirstMove()
	{
		// Starts at x = -500 and tweens to the base point over 2.5 s; waitTimer is set to the same
		// 2.5 s so MoveStartPoint can tell when the tween should be done.
		transform.localPosition = new Vector3(-500,0,0);
		transform.localEulerAngles = new Vector3(0,0,0);
		setAnime(animeBase.AnimeType.walk, string.Empty);
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.MOVE_START_POINT;
		waitTimer = 2.5f;
		iTween.MoveTo(gameObject,BasePoint.transform.localPosition,2.5f);
		status.charaIndex = charaIndex;
	}

	private void MoveStartPoint()
	{
		transform.localScale = new Vector3(1,1,1);
		transform.localEulerAngles = new Vector3(0,0,0);
		waitTimer -= Time.deltaTime;
		if(waitTimer <= 0.0f)
		{
			// Stops the tween in case it has not fully arrived and snaps z to 0. waitTimer is set
			// to 1.0, which is already past WaitMove's 0.4 s threshold, so the first NORMAL frame
			// tries to attack at once.
			iTween.Stop(gameObject);
			status.act_Status = CharaStatus.CHARA_ACT_STATUS.NORMAL;
			waitTimer = 1.0f;
			setAnime(animeBase.AnimeType.walk, string.Empty);
			Vector3 pos = transform.localPosition;
			pos.z = 0 ;
			transform.localPosition = pos;
		}
	}
	/// <summary>
	/// Counts up while waiting; at 0.4 s it resets to 0 and, once the battle timer runs, tries to
	/// attack. It sets NORMAL first, so a SKILL_WAIT character passes the state check in
	/// SettingTarget.
	/// </summary>
	private void WaitMove()
	{
		waitTimer += Time.deltaTime;
		if (waitTimer >= 0.4F) 
		{
			status.act_Status = CharaStatus.CHARA_ACT_STATUS.NORMAL;
			if (GameManager.getInstance().GetBattleManager().GetBattleTimer().IsStartTimer()) {
				setAttackFlag ();
			}
			waitTimer = 0.0f;
		}
	}

	public void DamageReceived(float damage)
	{
		_charaBaseDamage.Damage (damage);
	}

	public void setAttackFlag()
	{
		// No attack during the walk-in or after death.
		if(status.act_Status == CharaStatus.CHARA_ACT_STATUS.FIRST || 
			status.act_Status == CharaStatus.CHARA_ACT_STATUS.DEAD ||
			status.act_Status == CharaStatus.CHARA_ACT_STATUS.MOVE_START_POINT)
		{
			return;
		}

		if (SettingTarget () == false) {
			return;
		}
		// With no enemy found the character stays NORMAL, and WaitMove retries 0.4 s later.
		if (_charaBase_TargetMove.NowAttackEnemy != null) {
			AttackStart();
		}else{
			goWait();
		}
	}
	private bool SettingTarget () {
		// The player-chosen target is assigned before the state check, so callers in other states,
		// such as Infighting, still get their target updated even though false is returned.
		_charaBase_TargetMove.SetNowTargetEnemy (PlayerManager.GetInstance().getEnemyTarget()); 
		if (status.act_Status != CharaStatus.CHARA_ACT_STATUS.TURN &&
			status.act_Status != CharaStatus.CHARA_ACT_STATUS.NORMAL) {
			return false;
		}
		if (_charaBase_TargetMove.NowAttackEnemy == null) {
			// With no player-chosen target, asks EnemyManager to scan from this position and takes
			// its nearest enemy, which can still be null.
			EnemyManager.getInstance().AttackTargetEnemys (transform.localPosition,-1,600);
			_charaBase_TargetMove.SetNowTargetEnemy (EnemyManager.getInstance().getEnemyNear());
		}
		return true;
	}
	/// <summary>
	/// Tween time depends on distance: 100 or more gives 1.0 s, under 100 gives 0.6 s, and 50 or
	/// less gives 0.3 s. For example, 70 units away gives 0.6 s. The distance ignores z.
	/// </summary>
	private void pointTargetMove()
	{
		Vector3 targetPos = targetMovePoint;
		float move_time = 0.0f;
		if (Vector2.Distance (this.transform.position, targetPos) >= 100.0f) {
			move_time = 1.0f;
		}
		if (Vector2.Distance (this.transform.position, targetPos) < 100.0f) {
			move_time = 0.6f;
		}
		if (Vector2.Distance (this.transform.position, targetPos) <= 50.0f) {
			move_time = 0.3f;
		} 
		iTween.MoveUpdate (gameObject, iTween.Hash(
			"position", targetPos,
			"time", move_time,
			"easetype", iTween.EaseType.linear,
			"islocal", true));

		// Arrival within 32 units starts the action.
		if(Vector2.Distance(this.transform.position,targetPos) <= 32){
			goAction();
		}
	}
	private void TargetMove()
	{ 
		// Still moving keeps the state; reaching the target starts the action; losing the target
		// drops back to NORMAL, where WaitMove retries.
		switch (_charaBase_TargetMove.TargetMove_ReturnResult ()) {
			case CharaBase_TargetMove.TARGET_MOVE_RESULT.TARGET_MOVE:
				break;
			case CharaBase_TargetMove.TARGET_MOVE_RESULT.TARGET_EMD:
				goAction();
				break;
			case CharaBase_TargetMove.TARGET_MOVE_RESULT.TARGET_NON:
				getStatus().act_Status = CharaStatus.CHARA_ACT_STATUS.NORMAL;
				break;
		}
	}

	public void setTargetInfightDistance(int distance) {
		_charaBase_TargetMove.TargetInfightDistance = distance;
	}

	public void setTargetMovePoint(Vector3 point)
	{
		targetMovePoint = point;
	}
	/// <summary>
	/// アニメーションポイントを足した値を返す。
	/// </summary>
	/// <returns>The anime plus lpoint.</returns>
	/// <param name="parts">Parts.</param>
	public Vector3 getAnimePlusePoint(string parts)
	{
		// Adds the animation part's x and y offset to the world position and keeps the character's
		// z. For example, position (100,50) and offset (10,-5) give (110,45).
		Vector3 plus = transform.position;
		Vector3 anime = _charaAnime.GetMovePoint(parts);
		plus.x += anime.x;
		plus.y += anime.y;
		return plus;
	}

	public Vector3 getAnimePlusePointCastam(string parts)
	{
		Vector3 plus = transform.position;
		Vector3 anime = _charaAnime.GetMovePoint(parts);
		// Same as getAnimePlusePoint, but stretches the x offset by 1.5, so an offset of 10 adds
		// 15.
		plus.x += anime.x * 1.5f;
		plus.y += anime.y;
		return plus;
	}

	/// <summary>
	/// アニメーションポイントを足した値を返す。
	/// </summary>
	/// <returns>The anime plus lpoint.</returns>
	public Vector3 GetAnimePointBase()
	{
		return getAnimePlusePoint ("Base");
	}

	public void setAnime(object anime, string numStr = "" ,bool animeGo = false)
	{
		// The animation name is the enum member name plus the suffix, for example AnimeType.walk
		// with "" gives "walk".
		_charaAnime.ChangeAnimeation(anime.ToString()+numStr,false,false,animeGo);
	}

	public void goWait()
	{
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.NORMAL;
	}
	public virtual	 void goAction()
	{
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.ACTION;
	}
	private void turnMove()
	{
		// While turnTimer is non-negative it counts down and switches to the back animation when
		// it crosses zero. After that, the character tweens home until it is within 50 units of
		// the base point, then clears the aura and returns to NORMAL.
		if(turnTimer >= 0.0f)
		{
			turnTimer -= Time.deltaTime;
			if(turnTimer <= 0.0f)
			{
				setAnime(animeBase.AnimeType.back,string.Empty);
			}
		}else
		{
			if(Vector2.Distance(transform.localPosition,BasePoint.transform.localPosition) <= 50)
			{
				EraseAura();
				status.act_Status = CharaStatus.CHARA_ACT_STATUS.NORMAL;
				setAnime(animeBase.AnimeType.walk,string.Empty);
			}else
			{
				iTween.MoveUpdate (gameObject, iTween.Hash(
						"position", BasePoint.transform.localPosition,
						"time", 1.5f,
						"easeType", iTween.EaseType.linear));
			
				setAnime(animeBase.AnimeType.back,string.Empty);
			}
		}
	}
	private void deadMove()
	{
		// Keeps tweening toward the death point for about five seconds, the deadTimer set in
		// setDead, then stops updating.
		if (deadTimer >= 0.0f) {
			iTween.MoveUpdate (gameObject, iTween.Hash (
						"position", deadMovePoint,
						"time", 4.5f,
						"easeType", iTween.EaseType.linear));
			deadTimer -= Time.deltaTime;
		}
	}

	public void setDead()
	{
		deadTimer = 5.0f;
		// Picks a random destination with x between -1500 and -800 and y drawn from the range
		// given by 3000 and -3000.
		deadMovePoint = new Vector3(Library.getRandomFloat(-1500,-800),Library.getRandomFloat(3000,-3000),0);
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.DEAD;
		// Spins the character from 0 to 1100 degrees, about three turns, over 3 s by calling
		// UpdateAngle each tween step.
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0,
			"to", 1100,
			"time", 3.0f,
			"onupdate", "UpdateAngle"
		));
	}
	/// <summary>
	/// Called by name through iTween's "onupdate", so renaming it breaks the death spin.
	/// </summary>
	private void UpdateAngle(float value)
	{
		gameObject.transform.eulerAngles = new Vector3(0,0,value);
	}
	/// <summary>
	/// 攻撃開始.
	/// </summary>
	public virtual void AttackStart()
	{
		// Runs before the state checks, so the target point is refreshed even when the attack is
		// refused.
		_charaBase_TargetMove.TargetUpdatePoint (); 
		if(status.act_Status == CharaStatus.CHARA_ACT_STATUS.DEAD ||
		   status.act_Status == CharaStatus.CHARA_ACT_STATUS.DAMAGE)
		{
			return;
		}
		if(GameManager.getInstance().isGameStop() == true){
			return;
		}
		_charaBase_TargetMove.TargetUpdate ();
		if(_charaBase_TargetMove.NowAttackEnemy == null)
		{
			getStatus().act_Status = CharaStatus.CHARA_ACT_STATUS.NORMAL;
			return;
		}

		// Clears per-action parameters before the new animation's tags start setting them.
		initActionStatus ();

		getStatus().act_Status = CharaStatus.CHARA_ACT_STATUS.ACTION;
		status.skillBit = 1;
		status.skillBitNow = 0;

		//アクションでやる

		_nowActionSkillIndex = 0;
		_nowSkillAwakeningLevel = 0;
	
		//技IDを一つに絞る
		status.skillBitNow = 1;
		status.skillBit = 0;
		// A reserved skill, taken off the reservation list, wins over the random pick; -1 means
		// none is reserved.
		int resercation = status.NextSkillResercationToRemove ();
		if (resercation != -1) {
			status.skillBitNow = Library.getMathPow (resercation);
			_nowActionSkillIndex = resercation;
		} else {
			System.Collections.Generic.List<int> AbleSkillIndexList = new System.Collections.Generic.List<int> ();
			float totalFixing = 0.0f;
			// Only indices 0 to 5 are considered; a skill is skipped if it is unlearned (level 0),
			// has zero weight, targets a boss while the current enemy's condition is NORMAL, or is
			// refused by SkillUseOk.
			for (int i = 0; i < GameConst.MAX_SKILLNUM; i++) {
				if (getSkillLevel (i) == 0) {
					continue;
				}
				if (skillFixingStatus.getSkillFixingPar (i) == 0.0f) {
					continue;
				}
				if (skillFixingStatus.getSkillTarget (i) == SkillFixingBase.SKILL_TARGET.BOSS) {
					// NowAttackEnemy cannot be null here, because the method returned earlier when
					// it was.
					var state = _charaBase_TargetMove.NowAttackEnemy.GetCondition ();
					if (state == EnemyStatus.ENEMY_CONDITION.NORMAL) {
						continue;
					}
				}
				if (!status.SkillUseOk (i)) {
					continue;
				}
				AbleSkillIndexList.Add (i);
				totalFixing += skillFixingStatus.getSkillFixingPar (i);
			}
			// Weighted pick: with usable weights skill 0 = 2 and skill 2 = 1 the total is 3, and a
			// roll of 2.5 passes the running sums 2 and then 3, so skill 2 is chosen. With no
			// usable skill the list is empty and nothing changes.
			float ranValueFix = Library.getRandomFloat (0.0f, totalFixing);
			float nowVal = 0.0f;
			for (int i = 0; i < AbleSkillIndexList.Count; i++) {
				int checkSkill = AbleSkillIndexList [i];
				nowVal += skillFixingStatus.getSkillFixingPar (checkSkill);
				if (ranValueFix <= nowVal) {
					status.skillBitNow = Library.getMathPow (checkSkill);
					_nowActionSkillIndex = checkSkill;
					break;
				}
			}
			//終わり
		}
		// Starts the chosen skill's delay, taken from its fixing data.
		status.setSkillDelay ( skillFixingStatus.getSkillFixingDelay (_nowActionSkillIndex), _nowActionSkillIndex );

		// アクションスキル決定時にセリフ発生
		if ( _nowActionSkillIndex == GameConst.SPECIAL_SKILL || _nowActionSkillIndex >= 1 && Random.Range(0, 3) == 0 ){
			string SerihuString = skillFixingStatus.getSkillName(_nowActionSkillIndex);

			// 必殺技のセリフ
			// エフェクトが生成されていたらスキルのセリフを出さない。
			bool create = false;
			System.Collections.Generic.List<EffectMain> tmpList = EffectManager.main.GetEffectDataList( EffectConst.EFFECT_TYPE.SkillSerihu ); 
			// Looks for an active speech effect already attached to this character, matched by
			// charaIndex, so a second bubble is not stacked on it.
			foreach (EffectMain effectMain in tmpList) {
				if(!effectMain.gameObject.activeSelf){
					continue;
				}
				SkillSerihu sr = effectMain as SkillSerihu;
				if(sr.targetChara == null){
					continue;
				}
				if(charaIndex == sr.targetChara.charaIndex){
					create = true;
					break;
				}
			}
			if(!create){
				SkillSerihu effectSeriruSkil = EffectManager.main.EffectCreate( EffectConst.EFFECT_TYPE.SkillSerihu ) as SkillSerihu;
				effectSeriruSkil.SettingSerihu ( this, SerihuString + "!" );
			}
		}

		//覚醒レベルを取得
		_nowSkillAwakeningLevel = SaveLoad.GetSkillAwakening ((int)charakind, _nowActionSkillIndex);
		AwakeningSkill();
		AttackSkill ();
	}

	public virtual void AttackSkill()
	{
		
	}
	public animeBase getCharaAnime()
	{
		return _charaAnime;
	}

	public CharaStatus getStatus()
	{
		return status;
	}

	public void Infighting()
	{
		setAnime (animeBase.AnimeType.dash);
		getStatus().act_Status = CharaStatus.CHARA_ACT_STATUS.DASH_TARGET;
		// The return value is ignored: the state is now DASH_TARGET, so SettingTarget returns
		// false but still assigns the player-chosen target.
		SettingTarget();
	}

	public void startMoveTargetPoint()
	{
		setAnime (animeBase.AnimeType.dash);
		getStatus().act_Status = CharaStatus.CHARA_ACT_STATUS.TARGET_POINT;
	}
	
	public void setSkillPower(int power)
	{
		skillPower = power; 
	}
	
	/// <summary>
	/// 敵の吹っ飛びを取得する.
	/// </summary>
	/// <returns>The dead type.</returns>
	public EnemyStatus.DEAD_TYPE getDeadType()
	{
		return DeadEnemyType;
	}

	/// <summary>
	/// オーラを作る
	/// </summary>
	protected void AuraCreate(Color col)
	{
		// Only one aura exists at a time; a second call while one exists keeps the old aura and
		// its color.
		if (AuraEffect == null) {
			AuraEffect = EffectManager.main.EffectCreate( EffectConst.EFFECT_TYPE.Aura ) as AuraMove;
			AuraEffect.ColorChange(col);
			AuraEffect.SetCharaData(this);
			Vector3 auraPoint = GetAnimePointBase();
			auraPoint.y -= 20;
			auraPoint.z += 10;
			// Sits 20 units below the body point and 10 units further along z.
			AuraEffect.gameObject.transform.localPosition = auraPoint;
		}
	}
	// オーラを消す
	protected void EraseAura()
	{
		if (AuraEffect != null) {
			AuraEffect.InitEffect();
			// Dropping the reference lets AuraCreate build a new aura next time.
			AuraEffect = null;
		}
	}
	// 魔法陣作る
	protected void CreateMagicSacle()
	{
		if (MagicSacleEffect == null) {
			MagicSacleEffect = EffectManager.main.EffectCreate( EffectConst.EFFECT_TYPE.MagicSacle ) as MoveMagicSacle ;
			// Parented to the character so the circle follows its movement, 35 units below its
			// origin.
			MagicSacleEffect.gameObject.transform.parent = this.gameObject.transform ;
			MagicSacleEffect.gameObject.transform.localPosition = new Vector3 (0, -35, 0);
		}
	}
	protected void EraseMagicSacle() {
		if (MagicSacleEffect != null) {
			MagicSacleEffect.EndSacle ();
			MagicSacleEffect = null;
		}
	}
	/// <summary>
	/// 描画プライオリティを変更する
	/// </summary>
	private void MaintenanceDrawPriority()
	{
		Vector3 nextPos = transform.localPosition;
		// Depth follows height: y = 200 gives z = 0, y = 600 gives 200, and y = 800 would give
		// 300, which is capped at 250. It is rewritten every frame, so other z changes do not
		// last.
		nextPos.z = -100+( transform.localPosition.y/2);
		if (nextPos.z >= 250) {
			nextPos.z = 250;
		}
		transform.localPosition = nextPos;
	}
	/// <summary>
	/// キャラクターの表示非表示
	/// </summary>
	/// <param name="display">If set to <c>true</c> display.</param>
	public void DisplayCharacter( bool display )
	{
		// Hides the animation object and its shadow together; GetDisplay reads only the animation
		// object.
		getCharaAnime ().charaAnimation.gameObject.SetActive (display);
		getCharaAnime ().DiaPlayShadow (display);
	
	}
	/// <summary>
	/// キャラクターの表示確認
	/// </summary>
	/// <returns><c>true</c>, if foo was displayed, <c>false</c> otherwise.</returns>
	public bool GetDisplay()
	{
		return getCharaAnime ().charaAnimation.gameObject.activeSelf;
	}
	/// <summary>
	/// チャージの終了
	/// </summary>
	protected virtual	void EndCharge()
	{
		InitEffects ();
	}

	/// <summary>
	/// チャージやエフェクトのタイマー
	/// </summary>
	private void TimeCountCharge()
	{
		// EndCharge fires once, on the frame the timer crosses zero. If SetChargeTimer was not
		// called, a timer left at 0 already triggers it on the first ACTION frame, and it then
		// stays negative.
		if (chargeTimer >= 0.0f) {
			chargeTimer -= Time.deltaTime;
			if(chargeTimer <= 0.0f)
			{
				EndCharge();
			}
		}
	}
	protected void SetChargeTimer(float time) {
		chargeTimer = time;
	}
	/// <summary>
	/// レンダーを起動する
	/// </summary>
	private void StartRenderCamera()
	{
		
	}

	/// <summary>
	/// レンダーを停止して描画をストップ
	/// </summary>
	private	void EndRenderCamera()
	{
		
	}

	private RenderTexture GetRenderTexture() 
	{
		var renderTexture = renderCameraManager.GetRenderTexture(this);
		var texture = new Texture2D( renderTexture.width, 
		                            renderTexture.height,
		                            TextureFormat.ARGB32,
		                            false,
		                           		 false);
		texture.Apply();
		
   		return renderCameraManager.GetRenderTexture(this);


	}

	/// <summary>
	/// レンダーを解放する
	/// </summary>
	private void ReleaceRender()
	{
	}

	public void StackSkillReservation(int skillIndex)
	{
	}


	/// <summary>
	/// アクション前の初期化.
	/// </summary>
	private void initActionStatus () {
		// Resets the parameters that tags change during an action; power, hit size, target parts,
		// hit target, create type and hold offset are not reset here.
		InitEffects ();
		hitNum = 1;
		effectSize = 1.0f;
		effectAngle = 0;
		effectRandomPosition = 0;
		DeadEnemyType = EnemyStatus.DEAD_TYPE.STRAIGHT;
		PointAdd = Vector3.zero;
		EFPointAdd = Vector3.zero;
		EFScaleAdd = new Vector3 (1, 1, 1);
		holdRandomPoint = Vector3.zero;
		blowPoint = Vector3.zero;
		blowRandomPoint = Vector3.zero;
		effectPattern = 0;
		visionNow = false;
		// A fresh object for each action, so the hit and effect data from earlier actions keeps
		// its own settings.
		_awakeningHitDataBase = new AddHitDataBase ();
	}

	private Effect_Normal.SLASH_TYPE effectSlashType;
	private Vector3 targetMovePoint;
	private EffectConst.EFFECT_CREATE_TYPE effectCreateType;

	private EffectConst.EFFECT_HIT_TARGET effectHitTarget;
	private float effectRandomPosition;
	private float effectAngle;

	private bool holdFlag;
	private Vector3 holdHit;
	
	private Vector3 PointAdd;
	private Vector3 EFPointAdd;
	private Vector3 EFScaleAdd;
	
	private int	effectPattern ;

	private Vector3 holdRandomPoint ;
	private Vector3 blowPoint ;
	private Vector3 blowRandomPoint ;

	public void ActionMove(string tag)
	{
		// Tags are tested in order, and the prefix tests match anywhere in the tag, so the first
		// branch that matches wins. Parameter tags must come before the "attack", "damage" and
		// "ef_" tags that use them, and a bad number or enum name makes Parse throw.
		if (tag == "damage" || tag == "attack") {
			Vector3 pos = Vector3.zero;
			switch(effectHitTarget){
			case	EffectConst.EFFECT_HIT_TARGET.HIT_TARGET_PARTS:
				pos = getAnimePlusePoint(targetParts);
				break;
			case	EffectConst.EFFECT_HIT_TARGET.HIT_TARGET_PLATER:
				pos = getAnimePlusePoint("Base");
				break;
			case	EffectConst.EFFECT_HIT_TARGET.HIT_TARGET_ENEMY:
				if (_charaBase_TargetMove.NowAttackEnemy == null) {
						pos = oldEnemyPoint;
				}else{
					pos = _charaBase_TargetMove.NowAttackEnemy.transform.position;
					oldEnemyPoint = _charaBase_TargetMove.NowAttackEnemy.transform.position;
				}
				break;
			}
			bool playerOrEnemy = false;
			if(tag == "damage")
			{
				// "damage" passes false and "attack" passes true as hitAdd's side flag.
				playerOrEnemy = false;
			}
			else if(tag == "attack")
			{
				playerOrEnemy = true;
			}
			Vector3 hold = Vector3.zero;
			// 相手を捕まえる時用
			if(holdFlag == true)	{
				hold = getAnimePlusePoint("Base");
				hold.x += holdHit.x;
				hold.y += holdHit.y;
				holdFlag = false;
				holdHit = Vector3.zero;
			}
			pos.x += PointAdd.x;
			pos.y += PointAdd.y;
			
			Vector2 size = new Vector2(skillHitSize, skillHitSize);
			// Scales the tag-set power through the saved data for this skill and character.
			int setPower = SaveLoad.GetSkillDamageToBasePower (skillPower, _nowActionSkillIndex, charakind);
			HitMain hit = HitManager.GetInstance().hitAdd(this,pos,setPower, size,playerOrEnemy,DeadEnemyType,hold,holdRandomPoint,hitNum,0.5f);

			hit.SetBlow(blowPoint);
			hit.AwakeningHitDataBase = _awakeningHitDataBase;

		}
		else if (tag == "end"){
			// With waitTimer at 0, WaitMove waits the full 0.4 s before the next attack attempt.
			getStatus().act_Status = CharaStatus.CHARA_ACT_STATUS.SKILL_WAIT;
			waitTimer = 0.0f;
		
		}
		else if (tag == "effectMy" || tag == "effectEnemy" || tag =="effectFree")
		{
			if(tag == "effectMy"){
				effectCreateType = EffectConst.EFFECT_CREATE_TYPE.My;
			}
			else if(tag == "effectEnemy"){
				effectCreateType = EffectConst.EFFECT_CREATE_TYPE.Enemy;
			}
			else if(tag == "effectFree"){
				effectCreateType = EffectConst.EFFECT_CREATE_TYPE.None;
			}
		}
		else if (tag.IndexOf ("ef_") >= 0) {
			// The rest of the tag must name an EFFECT_TYPE member exactly, or Enum.Parse throws.
			string eName = tag.Replace ("ef_", string.Empty);
				
			var effectType = (EffectConst.EFFECT_TYPE)System.Enum.Parse (typeof(EffectConst.EFFECT_TYPE), eName);
			var effect = EffectManager.main.EffectCreate (effectType);
			effect.SetCharaData (this);
			
			// effectCreateType is not reset per action, so an effect without its own "effect…" tag
			// uses the last placement mode; None leaves the position EffectCreate gave it.
			switch (effectCreateType) {
			case	EffectConst.EFFECT_CREATE_TYPE.My:
						// 自分の胴体に発生させる
				effect.transform.position = getAnimePlusePoint("Base");
			break;
			case	EffectConst.EFFECT_CREATE_TYPE.Enemy:
				// 敵が居ない場合は多分待機中なので、そのままにする
				if (_charaBase_TargetMove.NowAttackEnemy == null) {
					effect.transform.position = oldEnemyPoint;
				} else {
						effect.transform.position = _charaBase_TargetMove.NowAttackEnemy.transform.position;
						oldEnemyPoint = _charaBase_TargetMove.NowAttackEnemy.transform.position;
				}	
			break;
			case	EffectConst.EFFECT_CREATE_TYPE.None:
				// 何もしていない。
			break;
			}
				
			// それぞれでずらすことが出来るポイントを足す。
			Vector3 effpos = effect.transform.position;
			
			if(effectRandomPosition != 0)
			{
				effpos.x += Library.getRandomFloat(-effectRandomPosition,effectRandomPosition);
				effpos.y += Library.getRandomFloat(-effectRandomPosition,effectRandomPosition);
			}
			
			
			// z is lowered by a random amount between 4.45 and 5.55 before the tag offsets are
			// added.
			effpos.z -= (5.0f + Library.getRandomFloat(-0.55f,0.55f));
			effpos.x += EFPointAdd.x;
			effpos.y += EFPointAdd.y;
			effpos.z += EFPointAdd.z;
			effect.transform.position = effpos;
			Vector3 tmpScale = effect.transform.localScale;
			// Scale is effectSize times the per-axis factor, for example effectSize 1.5 with
			// "efScale_x_2" gives x 3 and y 1.5; z scale is kept.
			tmpScale.x = effectSize;
			tmpScale.y = effectSize;
			tmpScale.x *= EFScaleAdd.x;
			tmpScale.y *= EFScaleAdd.y;
				
			effect.transform.localScale = tmpScale;
			effect.transform.localEulerAngles = new Vector3 (0, 0, effectAngle);
			
			// Vision effects get no power, pattern or awakening data.
			if(effectType == EffectConst.EFFECT_TYPE.Vision) {
			}
			else {
				int setPower = SaveLoad.GetSkillDamageToBasePower (skillPower, _nowActionSkillIndex, charakind);
				effect.setPower(this,setPower);
				effect.SetEffectPattern( effectPattern );
				effect.AwakeningHitDataBase = _awakeningHitDataBase;
				//ヒット情報を付与する
			}
			
		}
		else if(tag == "visionStart"){
			StartRenderCamera();
			visionNow = true;
			visionTimer = 0;
		}
		else if(tag == "visionEnd"){
			EndRenderCamera();
			visionNow = false;
		}
		else if(tag == "slash_l_down"){
			effectSlashType = Effect_Normal.SLASH_TYPE.L_DOWN;
		}else if(tag == "slash_l_upper")
		{
			effectSlashType = Effect_Normal.SLASH_TYPE.L_UPPER;
		}
		else if (tag == "HitTargetEnemy") {
			effectHitTarget = EffectConst.EFFECT_HIT_TARGET.HIT_TARGET_ENEMY;
		}else if (tag == "HitTargetPlayer") {
			effectHitTarget = EffectConst.EFFECT_HIT_TARGET.HIT_TARGET_PLATER;
		}
		else if (tag.IndexOf ("HitTargetParts_") >= 0) {

			effectHitTarget = EffectConst.EFFECT_HIT_TARGET.HIT_TARGET_PARTS;
			string num = tag.Replace ("HitTargetParts_", string.Empty);
			targetParts = num;
		}
		else if (tag.IndexOf ("Power_") >= 0) {
			
			
			string num = tag.Replace ("Power_", string.Empty);
			
			skillPower = int.Parse(num);
		}else if (tag.IndexOf ("HitSize_") >= 0) {
			string num = tag.Replace ("HitSize_", string.Empty);
			
			skillHitSize = int.Parse(num);
		}
		else if (tag.IndexOf ("effectSize_") >= 0) {
			string num = tag.Replace ("effectSize_", string.Empty);
			
			effectSize = float.Parse (num);
		}
		else if (tag.IndexOf ("effectAngle_") >= 0) {
			string num = tag.Replace ("effectAngle_", string.Empty);
			// "rand" uses the integer overload of Random.Range, so the angle is a whole degree
			// from 0 to 359.
			if(num == "rand")
			{
				effectAngle = Random.Range(0,360);
			}
			else
			{
				effectAngle = float.Parse (num);
			}
		}
		else if (tag.IndexOf ("effectRandPoint_") >= 0) {
			string num = tag.Replace ("effectRandPoint_", string.Empty);
			effectRandomPosition = float.Parse (num);
		}
		else if (tag.IndexOf ("dead_type_") >= 0) {
				string num = tag.Replace ("dead_type_", string.Empty);
				DeadEnemyType = (EnemyStatus.DEAD_TYPE)System.Enum.Parse (typeof(EnemyStatus.DEAD_TYPE), num);
		}
		else if (tag.IndexOf ("hold_x_") >= 0) 
		{
				string num = tag.Replace ("hold_x_", string.Empty);
				holdFlag = true;
				// Each axis tag keeps the other axis, so "hold_x_" and "hold_y_" can arrive in
				// either order.
				holdHit = new Vector3 (float.Parse (num), holdHit.y, 0);
		}
		else if (tag.IndexOf ("hold_y_") >= 0) 
		{
				string num = tag.Replace ("hold_y_", string.Empty);
				holdFlag = true;
				holdHit = new Vector3 (holdHit.x, float.Parse (num), 0);
		}
		else if (tag.IndexOf ("holdRandPointX_") >= 0) {
			
			string num = tag.Replace ("holdRandPointX_", string.Empty);
			holdRandomPoint.x = float.Parse (num);
		}
		else if (tag.IndexOf ("holdRandPointY_") >= 0) {
			string num = tag.Replace ("holdRandPointY_", string.Empty);
			holdRandomPoint.y = float.Parse (num);
		}
		else if (tag.IndexOf ("blowX_") >= 0) {
			
			string num = tag.Replace ("blowX_", string.Empty);
			blowPoint.x = float.Parse (num);
		}
		else if (tag.IndexOf ("blowY_") >= 0) {
			string num = tag.Replace ("blowY_", string.Empty);
			blowPoint.y = float.Parse (num);
		}
		else if (tag.IndexOf ("blowRandX_") >= 0) {
			
			string num = tag.Replace ("blowRandX_", string.Empty);
			blowRandomPoint.x = float.Parse (num);
		}
		else if (tag.IndexOf ("blowRandY_") >= 0) {
			string num = tag.Replace ("blowRandY_", string.Empty);
			blowRandomPoint.y = float.Parse (num);
		}
		else if (tag.IndexOf ("pointAdd_x_") >= 0) {
			string num = tag.Replace ("pointAdd_x_", string.Empty);
			// PointAdd always has z = 0, while EFPointAdd keeps its z for "efAdd_z_".
			PointAdd = new Vector3 (float.Parse (num), PointAdd.y, 0);
		}
		else if (tag.IndexOf ("pointAdd_y_") >= 0) {
			string num = tag.Replace ("pointAdd_y_", string.Empty);
			PointAdd = new Vector3 (PointAdd.x, float.Parse (num), 0);
		}
		else if (tag.IndexOf ("efAdd_x_") >= 0) {
			string num = tag.Replace ("efAdd_x_", string.Empty);
			EFPointAdd = new Vector3 (float.Parse (num), EFPointAdd.y, EFPointAdd.z);
		}
		else if (tag.IndexOf ("efAdd_y_") >= 0) {
			string num = tag.Replace ("efAdd_y_", string.Empty);
			EFPointAdd = new Vector3 (EFPointAdd.x, float.Parse (num), EFPointAdd.z);
		}
		else if (tag.IndexOf ("efAdd_z_") >= 0) {
			string num = tag.Replace ("efAdd_z_", string.Empty);
			EFPointAdd = new Vector3 (EFPointAdd.x, EFPointAdd.y, float.Parse (num));
		}
		else if (tag.IndexOf ("efScale_x_") >= 0) {
			string num = tag.Replace ("efScale_x_", string.Empty);
			EFScaleAdd = new Vector3 (float.Parse (num), EFScaleAdd.y, 0);
		}
		else if (tag.IndexOf ("efScale_y_") >= 0) {
			string num = tag.Replace ("efScale_y_", string.Empty);
			EFScaleAdd = new Vector3 (EFScaleAdd.x, float.Parse (num), 0);
		}
		else if (tag.IndexOf ("efPattern_") >= 0) {
			string num = tag.Replace ("efPattern_", string.Empty);
			effectPattern = int.Parse (num);
		}
		else if (tag.IndexOf ("hitNum_") >= 0) {
			string num = tag.Replace ("hitNum_", string.Empty);
			hitNum = int.Parse (num);
		}
		else if (tag.IndexOf ("shake_") >= 0) {
			
			
			string num = tag.Replace ("shake_", string.Empty);
			ShackManager.getInstance().shake (float.Parse (num));
		}
		else if (tag.IndexOf ("se_") >= 0) {
			string num = tag.Replace ("se_", string.Empty);
			var st = (SoundManager.SOUND_TYPE)System.Enum.Parse (typeof(SoundManager.SOUND_TYPE), num);
			SoundManager.main.Play( st, false, 1.0f, 0.8f );
		}
		else if (tag.IndexOf ("aura_") >= 0) {
			
			
			string num = tag.Replace ("aura_", string.Empty);
			
			// The number must parse as an int; any value other than 0 to 3 gives white.
			int numI = int.Parse(num);
			Color col;
			switch(numI)
			{
			case	0:
					//赤
					col = new Color(1.0f,0.5f,0.5f);
			break;
			case	1:
					//緑
					col = new Color(0.5f,1.0f,0.5f);
			break;
			case	2:
					//青
					col = new Color(0.5f,0.5f,1.0f);
			break;
			case	3:
					//黄
					col = new Color(1.0f,1.0f,0.5f);
			break;
			default:
					//白
					col = new Color(1.0f,1.0f,1.0f);
			break;
			}
			// The sound plays even when an aura already exists and AuraCreate keeps the old one.
			SoundManager.main.Play( SoundManager.SOUND_TYPE.statusup, false, 1.0f, 0.8f );
			AuraCreate (col);
		}
		else if (tag.IndexOf ("auraErase") >= 0) {
			EraseAura ();
		}
		else if(tag != string.Empty)
		{
			// Empty tags are ignored; any other unknown tag only logs an error.
			Debug.LogError(this.name+"_nowActionSkillIndex"+_nowActionSkillIndex+"===============EERRRR"+tag);
		}
		
		// Decreases once per ActionMove call, not once per frame.
		if (visionNow == true) {
			visionTimer -= Time.deltaTime;
		}
		
		
	}

	/// <summary>
	/// 覚醒スキルを設定する.
	/// </summary>
	private void AwakeningSkill() {
		
		// Level 1 or higher gives the awakening kind, power and percent for that level; otherwise
		// the hit data is set to NONE. _awakeningHitDataBase exists here because AttackStart calls
		// initActionStatus first.
		if (_nowSkillAwakeningLevel >= 1) {
			var skillDataBase = SkillStatusFixingManager.getInstance().getSkillData(charakind);
			var skillAwakeningData = skillDataBase.GetAwakening(_nowActionSkillIndex);

			_awakeningHitDataBase.SetAwakeningData(skillAwakeningData.kind, skillAwakeningData.GetPower(_nowSkillAwakeningLevel), skillAwakeningData.GetPercent(_nowSkillAwakeningLevel));
		}else{
			_awakeningHitDataBase.SetAwakeningData (SkillFixingBase.AWAKENING_SKILL_KIND.NONE, 0, 0);
		}
		// The special flag is added on top of whichever awakening data was set.
		if (_nowActionSkillIndex == GameConst.SPECIAL_SKILL) {
			_awakeningHitDataBase.SetIsSpecial();
		}
	}


	/// <summary>
	/// Home position for the walk-in and the return walk; it must be set before FirstMove or
	/// turnMove run.
	/// </summary>
	private GameObject BasePoint;
	private float deadTimer;
	private Vector3 deadMovePoint;
	/// <summary>
	/// Used for the map stagger, the special update in BattleStart, and matching speech bubbles to
	/// this character.
	/// </summary>
	public int charaIndex;

	private CharaBase_ActionTownRoute mapMove;
	private float chargeTimer;

	private RenderCameraManager renderCameraManager;

	// キャラが表示する各アニメーションデータ
	private animeBase	_charaAnime;
	// キャラクターの吹き出しオーラ
	private AuraMove AuraEffect;
	// 魔法陣
	private MoveMagicSacle MagicSacleEffect;
	
	/// <summary>
	/// Per-skill weight, delay, target and name data used when choosing and announcing skills.
	/// </summary>
	public	SkillFixingBase skillFixingStatus;

	// キャラクターのステータスデータ
	
	[System.NonSerialized]
	public CharaStatus	status;
	
	// ターゲット探索移動
	private CharaBase_TargetMove _charaBase_TargetMove;


	// ダメージ処理
	private CharaBase_Damage	_charaBaseDamage;



	
	/// <summary>
	/// キャラ固有のデータ
	/// </summary>
	[System.NonSerialized]
	public SkillStatusFixingManager.CHARA_KIND charakind;

	
	// 行動が始まるまでの時間
	private float waitTimer;
	public int SpecialSkillIndex = 0;

	private float turnTimer;

	/// <summary>
	/// Index of the skill in progress; ActionMove and AwakeningSkill read it for power and
	/// awakening lookups.
	/// </summary>
	private int		_nowActionSkillIndex = 0;
	private int		_nowSkillAwakeningLevel = 0;
	
	private bool visionNow = false;
	private float visionTimer;
	private bool nextVision;
	
	private AddHitDataBase	_awakeningHitDataBase;
}

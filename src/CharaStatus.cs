/*
 * Holds one character's battle state: per-skill cooldowns, a FIFO queue of reserved skill indices,
 * the special gauge and earned experience. BattleDataInit allocates the 25-slot SkillDelay array
 * and must run before SkillUseOk, SkillSelectOk or setSkillDelay; TimeToStatusChange returns early
 * until then. TimeToStatusChange counts cooldowns down and fills the gauge faster as the battle
 * timer runs low. PlaySpecialSkill queues the special skill, empties the gauge and blocks
 * refilling for that skill's delay, which notAddSpecialRelease counts down.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharaStatus {
	public enum CHARA_TARGET {
		BOSS_TARGET,	//ボスを優先的に
		NEAR_TARGET,	//自動
		FOR_TARGET,		//前方
		RANDOM_TARGET,	//ランダム
	};

	private CharaBase _charaBase;

	public float[] SkillDelay { get; private set; } //スキルボタンの遅延タイマー
	public float Now_Sp { get; private set; }

	public CHARA_TARGET targetType;

	public enum CHARA_ACT_STATUS {
		FIRST,		//はじめの一回
		MOVE_START_POINT,
		NORMAL, //通常
		DASH_TARGET, //特定位置へダッシュ中
		OVERLAP_MOVE, //他のキャラと重なった時の移動確認
		TARGET_POINT, //ターゲット位置へ移動
		KAMAE,	// 構え状態出撃待ち
		ACTION,	// 攻撃動作中
		TURN,	// 反転中
		DEAD,	// 死亡中
		DAMAGE,	// ダメージ中

		SKILL_WAIT,	//スキル使用の後のアニメーションタイミング
	};
	public CHARA_ACT_STATUS act_Status;
	public long skillBit;
	/// <summary>
	/// Skill indices waiting to run, taken from the front by NextSkillResercationToRemove.
	/// </summary>
	List<int> _stackSkillReservationList = new List<int>();
	public long skillBitNow;
	public int charaIndex;

	public bool notAddSpecial;
	public float notAddSpecialTimer;

	long exp; //このキャラが倒した敵の経験値


	public CharaStatus( CharaBase charabase ) {
		_charaBase = charabase;
	}

	public bool SkillUseOk( int index ) {
		//スキルの再使用が可能かチェックする
		if( SkillDelay[ index ] <= 0.0f ) {
			return true;
		}
		return false;
	}


	public bool SkillSelectOk( int index ) {

		//再使用可能かチェック
		if( SkillUseOk( index ) == false ) {
			return false;
		}

		//スキルが選ばれていないか
		if( _stackSkillReservationList.Contains( index ) == true ) {
			return false;
		}

		return true;
	}

	//指定したスキルの遅延スキルを更新する
	public void setSkillDelay(float delay, int index) {
		SkillDelay[index] = delay;
	}

	public enum ACT_DEAD_TYPE {
		BLOW,	//吹き飛び系
		UNDER,	//下方系
	};

	public void BattleDataInit(){

		//キャラステークス初期化
		SkillDelay = new float[ 25 ];

		//1回目のゲームだったら80%でスタート
		if (SaveLoad.GetTutorialHelp() <= E_TUTORIAL_HELP_TYPE.BATTLE_TOUCH) {
			// Until the tutorial passes BATTLE_TOUCH the gauge starts at 80; afterwards it starts
			// at a random 0 to 50.
			SetSpecial( 80.0f ); 
		}else{
			//0%～50%で数値入力
			SetSpecial( Random.Range( 0.0f, 50.0f ) ); 

		}

		_stackSkillReservationList.Clear ();
	}

	public void SetSpecial(float val){
		Now_Sp = val;
	}

	public void addSp(float sp){

		//ゲージ溜めれない時は駄目
		if (notAddSpecial) {
			return;
		}

		Now_Sp += sp;

		// Capped at MAX_SP. The panel update below still runs on every accepted add, even when the
		// gauge is already full.
		if( Now_Sp >= GameConst.MAX_SP ) {
			Now_Sp = GameConst.MAX_SP;
		}

		//プレイヤーマネージャーパネルへ経過通知
		PlayerManager.GetInstance().upDateSpecial(charaIndex);
	}

	public void notAddSpecialRelease(){

		if( notAddSpecial ) {
			// Needs to be called repeatedly; each call removes one frame's time from the block.
			notAddSpecialTimer -= Time.deltaTime;
			if( notAddSpecialTimer <= 0.0f ) {
				notAddSpecialTimer = 0.0f;
				notAddSpecial = false;
			}
		}
	}

	//プレイヤーからの呼び出し専用
	public void PlaySpecialSkill() {

		// The special skill goes to the back of the queue, behind any skills already reserved.
		AddSkillReservationList( _charaBase.SpecialSkillIndex );

		notAddSpecial = true;
		// Gauge filling stays blocked for this skill's fixing delay, counted down in
		// notAddSpecialRelease.
		notAddSpecialTimer = _charaBase.skillFixingStatus.getSkillFixingDelay( _charaBase.SpecialSkillIndex );

		SetSpecial( 0.0f );
		
		
	}

	//遅延スキルの経過処理
	public void TimeToStatusChange() {
		
		if( SkillDelay == null ) {
			return;
		}
			
		//遅延タイマーを減らす
		for( int i = 0; i < SkillDelay.Length; i++ ) {
			// Only positive timers count down, so a ready skill stays ready.
			if( SkillDelay[ i ] > 0.0f ) {
				SkillDelay[ i ] -= Time.deltaTime;
			}
		}

		//スペシャルゲージ経過
		float rateSp = 3.0f;

		//メインタイマーによって経過速度を速く
		BattleTimer timer = GameManager.getInstance().GetBattleManager().GetBattleTimer();

		// The checks run in order, so the lowest band wins. With a maximum of 90: the rate is 3
		// per second above 60, 5 at 60 or less, 6 at 45 or less and 7 at 22.5 or less.
		if( timer.GetTimer() <= timer.GetMaxTimer() / 3.0f * 2.0f ) {
			rateSp = 5.0f;
		}
		if( timer.GetTimer() <= timer.GetMaxTimer() / 2.0f ) {
			rateSp = 6.0f;
		}
		if( timer.GetTimer() <= timer.GetMaxTimer() / 4.0f ) {
			rateSp = 7.0f;
		}

		addSp( Time.deltaTime * rateSp );
	}

	public void AddExp( long exp ) {
		this.exp += exp;
	}

	public long GetItemAddExp() {
		// Adds the item bonus percent, truncated to whole points. For 200 exp with 15%, the result
		// is 200 + 30 = 230; for 10 exp, 1.5 becomes 1, giving 11.
		long returnExp = exp + (int)( exp * GameManager.getInstance().specialItemDataBase.GetExpUp() / 100.0f );

		return returnExp;
	}

	public void InitExp() {
		exp = 0;
	}

	public void AddSkillReservationList( int index ) {
		_stackSkillReservationList.Add( index );
	}
	public void RemoveSkillReservationList( int index ) {
		// List.Remove takes out only the first matching entry, so a duplicate index stays queued.
		_stackSkillReservationList.Remove( index );
	}

	public int NextSkillResercationToRemove() {

		// FIFO: returns the front index and removes it, or -1 when the queue is empty.
		if( _stackSkillReservationList.Count >= 1 ) {	
			int index = _stackSkillReservationList[ 0 ];
			_stackSkillReservationList.Remove( index );
			return index;
		} else {
			return -1;
		}
	}
}

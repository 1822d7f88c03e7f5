/*
 * Steers a character toward the enemy it attacks. SetNowTargetEnemy stores the enemy and a point
 * TargetInfightDistance to its left and 10 below, shifted vertically for members 1 and 2 when
 * PlayerManager reports overlap. TargetMove_ReturnResult first refreshes the target through
 * TargetUpdate, then moves at 500 units per second and reports moving, arrived or no target.
 * TargetUpdate drops dead or outside enemies and, outside the boss scene, asks EnemyManager for
 * the nearest one.
 */
using UnityEngine;

public class CharaBase_TargetMove {
	public enum TARGET_MOVE_RESULT {
		TARGET_MOVE,	//移動中
		TARGET_EMD,		//移動対象の座標にいる
		TARGET_NON		//対象が消えた
	}

	CharaBase _charaBase;
	
	public EnemyMove NowAttackEnemy { get; private set; } //ターゲット中の敵
	public Vector3 NowTargetPoint { get; private set; } //移動中のポジション
	/// <summary>
	/// Horizontal gap kept to the left of the enemy; 32 unless changed.
	/// </summary>
	public int TargetInfightDistance = 32;

	public CharaBase_TargetMove( CharaBase charaBase ) {
		_charaBase = charaBase;
	}

	//ターゲット中の敵をセット
	//同時にターゲット位置もセットしちゃう
	public void SetNowTargetEnemy(EnemyMove enemy) {

		// A null enemy leaves the previous target and point unchanged.
		if( enemy == null ) {
			return;
		}

		// Stops any iTween running on the character before a new point is chosen.
		iTween.Stop( _charaBase.gameObject );

		NowAttackEnemy = enemy;

		//ターゲットの座標取得
		Vector3 pos = NowAttackEnemy.transform.position;

		//うしろにもどすっていうか敵座標への設定
		pos.x -= TargetInfightDistance;
		// Example: an enemy at (400, 100) with distance 120 gives the point (280, 90).
		pos.y -= 10.0f;

		//敵のいる場所にセット
		NowTargetPoint = pos;

		//重なっているなら座標を強制指定
		int charaIndex = _charaBase.charaIndex;
		bool isOverLap = PlayerManager.GetInstance().isCharacterOverLap( charaIndex);

		//一人目以外で重なっていたら位置指定
		if( isOverLap && charaIndex != 0 ) {

			Vector3 moveValue = NowTargetPoint;
			
			//2人目以降は１人目と２人目で変更させてみる
			if( charaIndex == 1 ) {
				// Member 1 moves 25 to 50 lower. Member 2 subtracts a value between -25 and -50,
				// so it moves 25 to 50 higher. Members from index 3 keep the point.
				moveValue.y -= Random.Range(25.0f, 50.0f);
			} else if( charaIndex == 2 ) {
				moveValue.y -= Random.Range( -25.0f, -50.0f );
			}

			NowTargetPoint = moveValue;
		}
	}

	public TARGET_MOVE_RESULT TargetMove_ReturnResult() {

		//ターゲット中の敵を管理
		TargetUpdate();

		if( NowAttackEnemy != null ) {

			//ターゲットのポジション取得
			Vector3 pos = _charaBase.transform.position;

			//敵までの方向を取得
			Vector3 targetdir = Lib_MoveBase.GetTarget2DPoint( _charaBase.transform.position, NowTargetPoint ); ;

			//指定アングルへ移動                  
			pos.x += targetdir.x * Time.deltaTime * 500.0f;
			pos.y += targetdir.y * Time.deltaTime * 500.0f;

			//敵のいる場所に到着
			// Arrived within one step too: at x1.5 a step (25 on 30 fps) can jump the 10 band both ways.
			if( Vector2.Distance( NowTargetPoint, _charaBase.transform.position ) <= Mathf.Max( 10.0f, Time.deltaTime * 500.0f ) ) {

				//到着した際に重なったら位置更新
				if( Vector2.Distance( NowAttackEnemy.transform.position, _charaBase.transform.position ) <= 30 ) {
					// Arrived but within 30 of the enemy itself: the point is recomputed and the
					// character keeps moving instead of stopping on top of it.
					SetNowTargetEnemy( NowAttackEnemy );
					return TARGET_MOVE_RESULT.TARGET_MOVE;
				}

				//丁度良い場所に移動
				pos = NowTargetPoint;
				// Snaps exactly onto the point, so later frames measure zero distance.
				_charaBase.transform.position = pos;

				//到着
				return TARGET_MOVE_RESULT.TARGET_EMD;
			}

			//移動結果
			_charaBase.transform.position = pos;
			// The arrival check used the position from before this step, so arrival is reported on
			// the frame after the character gets close.
			return TARGET_MOVE_RESULT.TARGET_MOVE;
		}

		//対象がいない
		return TARGET_MOVE_RESULT.TARGET_NON;
	}
		
	/// <summary>
	/// Recomputes the point for the current enemy, including the overlap shift. It does nothing
	/// when there is no target.
	/// </summary>
	public void TargetUpdatePoint() {
		SetNowTargetEnemy( NowAttackEnemy );
	}

	//ターゲットしている敵を見直し
	public void TargetUpdate() {

		//侵入している敵を更新
		if( NowAttackEnemy != null ) {
			//死んだ
			if( NowAttackEnemy.getDead() ) {
				NowAttackEnemy = null;
			} 
			//砦外
			else if( NowAttackEnemy.EnemyOutSide() ) {
				NowAttackEnemy = null;
			}
		}

		//救世主ボス戦以外
		if( NowAttackEnemy == null&& GameManager.getInstance().getScene() != GameManager.GAME_SCENE.BOSS_SCENE) {
			// Searches within 600 units of the character's local position. It is skipped in the
			// boss scene, so there a lost target stays null.
			EnemyManager.getInstance().AttackTargetEnemys( _charaBase.transform.localPosition, -1, 600.0f);


			if( EnemyManager.getInstance().getEnemyNear() != null ) {
				SetNowTargetEnemy( EnemyManager.getInstance().getEnemyNear() );
			}
		}
	}
}

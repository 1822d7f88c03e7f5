/*
 * Walks a party member along a list of waypoint GameObjects on the town map, using a coroutine
 * started on the character's MonoBehaviour. At the route's end the member hides itself, and once
 * PlayerManagerMap reports that all are hidden, the destination's action kind is passed to
 * UI_HOME. OnMapMove must set IsMapMove before SetMoveWayTarget; otherwise the loop exits on its
 * first frame and goes straight to the end-of-route steps. OnEventStop pauses the walk frame by
 * frame without ending it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharaBase_ActionTownRoute {
	public enum TOWN_ROUTE_STATUS {
		WAIT,
		ROUTE_MOVE,
		BUILDING_ERASE
	}

	/// <summary>
	/// Facing is done by setting localScale.x to +1 or -1, which overwrites any other x scale the
	/// character had.
	/// </summary>
	const float SCALE_X = 1.0f;
	const float SCALE_Y = 1.0f;

	public bool IsMapMove { get; private set; }
	public bool IsEventStop { get; private set; }

	CharaBase charaBaseObj;

	/// <summary>
	/// Set to a random 2 to 3 seconds each time waitInit puts the state back to WAIT.
	/// </summary>
	float waitTimer;
	Coroutine walkCoroutine;

	TOWN_ROUTE_STATUS townRouteStatus = TOWN_ROUTE_STATUS.WAIT;

	List<GameObject> wayPoints;
	int nowWayPoint;

	public CharaBase_ActionTownRoute( CharaBase obj ) {
		charaBaseObj = obj;
	}

	//マップ移動
	public void OnMapMove() {
		// Besides enabling the walk, this drops the state back to WAIT with a fresh wait time.
		IsMapMove = true;
		waitInit();
	}

	public void OffMapMove() {
		IsMapMove = false;
	}


	//イベント中の時の挙動をとめるため
	public void OnEventStop() {
		// wayMove keeps yielding each frame but skips all movement until OffEventStop, so route
		// progress freezes rather than ends.
		IsEventStop = true;
		waitInit();
	}

	public void OffEventStop() {
		IsEventStop = false;
	}

	public void SetMoveWayTarget( List<GameObject> Points ) {
		// Restarts from the first waypoint. A running walk is stopped first, so two coroutines
		// never move the same character.
		nowWayPoint = 0;
		wayPoints = Points;

		SetTownRouteStatus( TOWN_ROUTE_STATUS.ROUTE_MOVE );

		if( walkCoroutine != null ) {
			charaBaseObj.GetComponent<MonoBehaviour>().StopCoroutine( walkCoroutine );
		}
		walkCoroutine = charaBaseObj.GetComponent<MonoBehaviour>().StartCoroutine( wayMove() );
	}

	public void stopWayMove() {
		if( walkCoroutine != null ) {
			charaBaseObj.GetComponent<MonoBehaviour>().StopCoroutine( walkCoroutine );
			walkCoroutine = null;
		}

		waitInit();

	}

	public GameObject GetNowTargetWay() {
		if( wayPoints == null ) {
			return null;
		}

		// Requires a non-empty list. wayMove never advances past the last index, so nowWayPoint
		// stays within range.
		return wayPoints[ nowWayPoint ];
	}

	//街中での行動状態の変更
	public TOWN_ROUTE_STATUS GetTownRouteStatus() {
		return townRouteStatus;
	}

	void SetTownRouteStatus( TOWN_ROUTE_STATUS status ) {
		townRouteStatus = status;
	}

	//待機時間のinit
	void waitInit() {
		SetTownRouteStatus( TOWN_ROUTE_STATUS.WAIT );
		// Random.Range with floats can return any value from 2.0 to 3.0.
		waitTimer = Random.Range( 2.0f, 3.0f );
	}

	//マップ上のルート移動
	IEnumerator wayMove() {
		CharaBase frontChara = null;

		// The member ahead is the one with the next lower index, looked up once when the walk
		// starts.
		if( charaBaseObj.charaIndex != 0 ) {
			frontChara = PlayerManager.GetInstance().GetPlayer( charaBaseObj.charaIndex - 1 );
		}

		// Turns toward the first waypoint before the first step is taken.
		AngleTargetRoute( wayPoints[ 0 ].transform );

		while( true ) {
			//1F経過
			yield return null;

			//イベント中は待機
			if( IsEventStop == true ) {
				continue;
			}

			//ルートを終了させる
			if( this.IsMapMove == false ) {
				break;
			}

			//一人目以外は2人目以降は前の奴に当たらないように間隔をあける
			if( charaBaseObj.charaIndex != 0 ) {

				if( frontChara != null
					&& frontChara.GetDisplay() == true ) {
					// Spacing rule: a member stays put this frame while it is within 110 units of
					// the displayed member ahead. For example, at 100 units it waits, and at 120
					// it moves.
					float diffPoint = Vector2.Distance( charaBaseObj.transform.localPosition, frontChara.transform.localPosition );

					//その場で待機するのでskip
					if( diffPoint <= 110 ) {
						continue;
					}
				}
			}
			
			//対象の座標へ移動
			bool IsMove = MoveTargetRoute( wayPoints[ nowWayPoint ].transform );

			//動けたらskip
			if( IsMove == true ) {
				continue;
			}
			
			// MoveTargetRoute returned false, so the character already stands on the waypoint. At
			// the last index the loop ends; otherwise it advances and turns to face the next
			// point.
			if( nowWayPoint >= wayPoints.Count - 1 ) {
				break;
			} else {
				nowWayPoint++;
				AngleTargetRoute( wayPoints[ nowWayPoint ].transform );
			}

		}

		//全部終わったら
		//1人目の時だけルートの通知
		if( charaBaseObj.charaIndex == 0 ) {
			// Only member 0 reports the finished route, so the notification happens once per
			// party.
			PlayerManagerMap.GetInstance().UpdateMoveStartRoute();
		}

		// Reached both when the last waypoint is reached and when IsMapMove was turned off.
		ActionInBuilding();
	}

	//施設内での行動
	public void ActionInBuilding() {
		//ここから建物の中に入ったら消すかストーリーイベントはそのまま行けよで分岐

		UI_HOME.ACTION_KIND_MAPROUTE goActionType = PlayerManagerMap.GetInstance().getTargetWayObj().displayType;

		// The enum's default value means no destination action: the member goes back to waiting
		// and stays visible.
		if( goActionType == default( UI_HOME.ACTION_KIND_MAPROUTE ) ) {
			waitInit();
			return;
		}


		SetTownRouteStatus( townRouteStatus );

		//施設動作遷移
		bool isNextEvent = false;

		//ひとまず皆殺し
		charaBaseObj.DisplayCharacter( false );

		//消しステートへ
		townRouteStatus = TOWN_ROUTE_STATUS.BUILDING_ERASE;

		//全員消えたらイベントへ
		if( PlayerManagerMap.GetInstance().CheckAllBuilding_Erase() ) {
			// Each member hides itself and enters BUILDING_ERASE. Movement restriction and the UI
			// action happen only on a call where PlayerManagerMap's check returns true, while the
			// sound below plays on every call.
			isNextEvent = true;
		}

		//ここでストーリーマップへ
		if( isNextEvent == true ) {
			//移動不可能に
			PlayerManagerMap.GetInstance().SwitchingMovementRestriction( false );

			//場所の種類に応じて画面タッチで分岐のイベント易！
			UI_HOME.main.ActionMapRoutePoint( goActionType );
		}

		//ステージインのぱっとした効果音
		SoundManager.main.Play( SoundManager.SOUND_TYPE.stageIn, false, 1.0f, 1.0f );
	}

	//指定の座標を向く
	void AngleTargetRoute( Transform targetPoint ) {
		float Scale_x = SCALE_X;

		Vector3 SCALE = charaBaseObj.transform.localScale;
		Vector3 now = charaBaseObj.transform.localPosition;

		// A target to the left gives scale -1; an equal or greater x keeps +1.
		if( now.x > targetPoint.localPosition.x ) {
			Scale_x = -SCALE_X;
		}

		SCALE.x = Scale_x;
		charaBaseObj.transform.localScale = SCALE;
	}

	//指定の座標へ移動
	bool MoveTargetRoute( Transform targetPoint ) {
		Vector3 now = charaBaseObj.transform.localPosition;

		bool IsMove = false;

		// Units per second, applied to each axis separately. At deltaTime 0.02 a step is 17 on x
		// and 17 on y, about 24 units diagonally.
		const float MOVE_POINT = 850.0f;
		
		//対象の方向へ移動 左右
		if( now.x > targetPoint.localPosition.x ) {
			//左へ
			now.x -= Time.deltaTime * MOVE_POINT;
			IsMove = true;

			//越えるなら座標セット
			if( now.x < targetPoint.localPosition.x ) {
				// Clamping to the target stops overshoot, so the coordinate becomes exactly equal
				// and the next frame reports no movement on this axis.
				now.x = targetPoint.localPosition.x;
			}

		} else if( now.x < targetPoint.localPosition.x ) {
			//右へ
			now.x += Time.deltaTime * MOVE_POINT;
			IsMove = true;

			if( now.x > targetPoint.localPosition.x ) {
				now.x = targetPoint.localPosition.x;
			}
		}

		//対象の方向へ移動 上下
		if( now.y > targetPoint.localPosition.y ) {
			//上へ
			now.y -= Time.deltaTime * MOVE_POINT;
			IsMove = true;

			//越えるなら座標セット
			if( now.y < targetPoint.localPosition.y ) {
				now.y = targetPoint.localPosition.y;
			}

		} else if( now.y < targetPoint.localPosition.y ) {
			//下へ
			now.y += Time.deltaTime * MOVE_POINT;
			IsMove = true;

			if( now.y > targetPoint.localPosition.y ) {
				now.y = targetPoint.localPosition.y;
			}
		}

		//移動した
		charaBaseObj.transform.localPosition = now;
		// True if either axis moved this frame. It is false only when both coordinates already
		// equal the target, which the clamps guarantee after enough frames.
		return IsMove;
	}
}

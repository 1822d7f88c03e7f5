/*
 * Runs a character's hit reaction. Damage subtracts the damage from the shared battle timer and
 * starts a 0.5-second window. DamageMove, advanced by Time.deltaTime on each call, pushes the
 * character left, blinks its alpha and tints it red, then sets act_Status back to NORMAL once the
 * window has run out.
 */
using UnityEngine;

public class CharaBase_Damage {
	

	CharaBase _charaBase;
	float damageTimer;
	float flashTimer;
	bool flashOnOff;

	float alphe = 1.0f;
	const float MAX_DAMAGE_TIMER = 0.5f;

	public CharaBase_Damage( CharaBase chara ) {
		_charaBase = chara;
	}

	public void Damage(float damage) {
		damageTimer = MAX_DAMAGE_TIMER;
		alphe = 1;
		flashOnOff = true;
		
		UI_Battle.main.SetTimeDamageDisplay( true );
		
		// Damage is taken from the battle clock, so a hit of 3 removes 3 from the timer.
		GameManager.getInstance().GetBattleManager().GetBattleTimer().AddTimer(
			-damage
		);
	}

	public void DamageMove() {

		//後ろへ待避
		Vector3 now = _charaBase.transform.localPosition;
		now.x -= Time.deltaTime * 200.0f;

		// The retreat stops at x = -350.
		if( now.x <= -350.0f ) {
			now.x = -350.0f;
		}

		_charaBase.transform.localPosition = now;


		//ダメージタイマーを減らす
		damageTimer -= Time.deltaTime;
		flashTimer += Time.deltaTime;

		//フラッシュ点滅
		if( flashTimer >= 0.05f ) {
			flashTimer = 0.0f;
			// Every 0.05 seconds the alpha toggles between 1 and 0.5, giving the blink.
			flashOnOff = flashOnOff ? false : true;

			//フラッシュさせる
			if( flashOnOff ) {
				alphe = 1.0f;
			} else {
				alphe = 0.5f;
			}
		}

		//フラグを切られた持ち時間をオーバーした
		if( damageTimer <= 0.0f ) {
			// At the end the state returns to NORMAL with full alpha. The tint sets green and blue
			// to 1 - damageTimer/0.5*0.5: 0.5 (red) at the hit, rising to 1 (no tint) when the
			// timer reaches 0.
			_charaBase.status.act_Status = CharaStatus.CHARA_ACT_STATUS.NORMAL;
			damageTimer = 0.0f;
			alphe = 1.0f;
		}

		//赤くする
		_charaBase.getCharaAnime().setColor( 1.0f, 1.0f - damageTimer / MAX_DAMAGE_TIMER * 0.5f, 1.0f - damageTimer / MAX_DAMAGE_TIMER * 0.5f, alphe );
	}
}

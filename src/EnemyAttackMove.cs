/*
 * Runs one enemy's attack cycle. While the enemy is alive and attacking, a timer fills unless the
 * enemy is stunned or in its post-attack pause, and a gauge shows the timer's progress. When the
 * timer reaches its maximum, it resets, starts a random pause of 0.5 to 1.0 seconds with the gauge
 * hidden, and launches a pooled weapon from the weapon manager. StartEnemyAttack sets the cycle
 * up; until it passes true, UpdateAttackMove only hides the gauge.
 */
using UnityEngine;

public class EnemyAttackMove {
    private bool _isAttack = false;
    private float _attackMaxTimer;
    private float _attackWait = 0;
    private float _attackTimer = 0;
    private DisplayEnemyAttackGage _displayEnemyAttackGage;
    private EnemyWeaponManager _enemyWeaponManager;
    private EnemyWeapon.EnemyWeaponStatus _weaponStatus;

    public EnemyAttackMove(DisplayEnemyAttackGage displayEnemyAttackGage , EnemyWeaponManager weaponManager) {
        _displayEnemyAttackGage = displayEnemyAttackGage;
        _enemyWeaponManager = weaponManager;
    }

    public void StartEnemyAttack(bool isAttack , float attackMaxTimer , EnemyWeapon.EnemyWeaponStatus weaponStatus) {
        _isAttack = isAttack;
        _attackMaxTimer = attackMaxTimer;
        _attackTimer = 0;
        _displayEnemyAttackGage.gameObject.SetActive( _isAttack );
        //ゲージ、場所調整
        Vector3 displayPos = _displayEnemyAttackGage.transform.localPosition;
        // The int overload of Random.Range excludes its maximum, so the gauge's depth offset is
        // -30 to 29.
        displayPos.z = UnityEngine.Random.Range(-30 , 30);
        _displayEnemyAttackGage.transform.localPosition = displayPos;

        _displayEnemyAttackGage.SettingAttackCountDown(_attackMaxTimer , 0 , false);
        this._weaponStatus = weaponStatus;

        // UpdateGage may show the gauge, but the next line hides it again, so it first appears on
        // an UpdateAttackMove call.
        UpdateGage(false);
        _displayEnemyAttackGage.gameObject.SetActive( false );
    }

    //ステージごとに攻撃力上昇
    public void PowerAddToLevel(int level) {
        // The status is a shared reference object, so repeated calls compound: a power of 30 at
        // level 5 becomes 30 + 30*5/15 = 40.
        _weaponStatus.Power += _weaponStatus.Power * level / 15;
    }

    public void UpdateAttackMove(EnemyMove enemyObj , bool stan) {
        if (!_isAttack || enemyObj.getStatus().hp <= 0) { //攻撃してないので更新しない
            _displayEnemyAttackGage.gameObject.SetActive(false);
            return;
        }

        // The timer freezes while stunned or during the post-attack pause.
        if( !stan && _attackWait <= 0) {
            _attackTimer += Time.deltaTime;
        }

        //攻撃
        if (_attackTimer >= _attackMaxTimer) {
            _attackTimer = 0;
            // The timer is already reset, so if no weapon is free the attack is simply skipped.
            _attackWait = UnityEngine.Random.Range( 0.5f , 1.0f);
            _displayEnemyAttackGage.SettingAttackCountDown(_attackMaxTimer , 0 , false);
        
            //攻撃する
            EnemyWeapon weapon = _enemyWeaponManager.CreateEnemyWeapon( _weaponStatus );
            // A null weapon means the pool slot at the cursor is still in flight.
            if (weapon != null) {
                weapon.AttackDown(enemyObj);
                Vector3 createPos = _displayEnemyAttackGage.transform.position;
                createPos.y += 25;
                weapon.transform.localPosition = createPos; 
            }
        }else { //ゲージ更新
            UpdateGage(stan);
        }
    }

    //ゲージ更新
    private void UpdateGage(bool stan) {
        // The pause counts down only here, so it drains on frames where no attack fires, even
        // while stunned.
        if (_attackWait > 0) {
            _attackWait -= Time.deltaTime;
            _displayEnemyAttackGage.gameObject.SetActive(false);
            return;
        }else {
            _displayEnemyAttackGage.gameObject.SetActive(true);
        }
        _displayEnemyAttackGage.SettingAttackCountDown(_attackMaxTimer , _attackTimer , stan);
    }
}

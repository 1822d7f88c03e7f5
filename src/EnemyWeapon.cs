/*
 * A pooled projectile. On its first frame after activation it aims at the enemy target point with
 * a random angular spread, then moves each frame at a speed lowered by its power. Coming within
 * half its width of the target spawns a hit effect, subtracts its power from the battle timer,
 * shows the time damage display and deactivates it. Otherwise it deactivates after five seconds.
 * Both outcomes free its pool slot.
 */
using UnityEngine;

public class EnemyWeapon : MonoBehaviour {

    private EnemyWeaponStatus _weaponStatus;    
    private int scene;
    //移動速度
    private float _weaponMoveTimer;
    private const float WEAPON_MOVE_MAX_TIME = 1;
    private float _moveAngle;
    //移動範囲
    private Vector3 _targetPoint;

    void Start() {
        // Start runs once per object, so a reused pool instance keeps the target point from its
        // first activation.
        _targetPoint = EnemyManager.getInstance().GetEnemyTargetPoint();
    }

    void Update() {
        switch(scene) {
            case 0:
                scene++;
                _weaponMoveTimer = 0;
                _moveAngle = Lib_MoveBase.getTargetAngle(transform.position, _targetPoint);
                // The int overload is used, so with a MissPar of 10 the spread is -10 to 9
                // degrees.
                _moveAngle += UnityEngine.Random.Range(-_weaponStatus.MissPar , _weaponStatus.MissPar);
                //画像を回転
                transform.localEulerAngles = new Vector3(0.0f, 0.0f, _moveAngle);
            break;
            //移動
            case 1:
                _weaponMoveTimer += Time.deltaTime;
                //重さでスピードを変える
                float speed = 13;
                // At power 20 the speed is 13 / (1 + 2), about 4.3 units per frame. Below 10 it
                // stays 13, so power 10 halves it to 6.5.
                if (_weaponStatus.Power >= 10) {
                    speed /= 1 + _weaponStatus.Power / 10;
                }
                transform.localPosition = Lib_MoveBase.MoveAngle(transform.localPosition, _moveAngle , speed);
                
                //敵ダメージ判定
                if (Vector2.Distance( transform.localPosition , _targetPoint ) <= _weaponStatus.Width/2) {
                    EffectMain hitImpactEffect = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.HitImpact);
                    hitImpactEffect.transform.localPosition = transform.localPosition;
                    GameManager.getInstance().GetBattleManager().GetBattleTimer().AddTimer(-_weaponStatus.Power);
                    UI_Battle.main.SetTimeDamageDisplay(true);
                    DeleteWeapon();
                }else if( _weaponMoveTimer >= WEAPON_MOVE_MAX_TIME * 5) {
                    DeleteWeapon();
                }
                break;
        }
    }

    private void DeleteWeapon() {
        gameObject.SetActive(false);
    }

    public void InitWeapon(EnemyWeaponStatus status) {
        scene = 0;
        _weaponStatus = status;
        ScaleUpdate();
    }

    public void AttackDown(EnemyMove enemyObj) {
        // The power is truncated to an int before the reduction. This status is the shared
        // instance, so the reduction persists for later weapons too.
        _weaponStatus.Power = enemyObj.EnemyBadStatusManager.CalculationBadStatusDownDamage( (int)_weaponStatus.Power);
        ScaleUpdate();      
    }

    private void ScaleUpdate() {
        // A power of 20 gives three times the normal scale.
        float scalePlus = 1 + _weaponStatus.Power / 10;
        transform.localScale = new Vector3(scalePlus , scalePlus , scalePlus);
    }

    public class EnemyWeaponStatus {
        public enum WEAPON_MOVE {
            NORMAL,
        }

        public int Width { get; private set; }
        public float Power;
        public int MissPar;

        /// <summary>
        /// Width is fixed at 60 for every status.
        /// </summary>
        public EnemyWeaponStatus(float power , int miss) {
            Power = power;
            Width = 60;
            MissPar = miss;
        }
    }
}

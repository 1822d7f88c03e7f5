/*
 * Keeps a pool of ten inactive copies of a weapon template under the enemy manager and hands them
 * out in rotation. InitEnemyWeaponList destroys any earlier pool and builds a new one, and it must
 * run before CreateEnemyWeapon. A weapon returns to the pool by deactivating itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyWeaponManager {

    private List<EnemyWeapon> _enemyWeapons;
    public const int MAX_ENEMY_WEAPON = 10;
    private EnemyWeapon _enemyWeaponOriginal;
    private EnemyManager _enemyManager;
    private int _nowIndex;

    public EnemyWeaponManager(EnemyManager enemyManager , EnemyWeapon weapon) {
        _enemyWeaponOriginal = weapon;
        _enemyManager = enemyManager;
    }

    public void InitEnemyWeaponList() {
        ClearEnemyWeaponList();

        _enemyWeapons = new List<EnemyWeapon>();
        for (int i = 0; i < MAX_ENEMY_WEAPON; i++) {
            EnemyWeapon weapon = UnityEngine.Object.Instantiate(_enemyWeaponOriginal);
            // Parenting to the enemy manager makes each weapon's localPosition relative to it.
            weapon.transform.parent = _enemyManager.transform;
            weapon.gameObject.SetActive(false);
            weapon.gameObject.name = "EnemyWeapon" + i;
            _enemyWeapons.Add(weapon);
        }
        _nowIndex = 0;
    }

    public void ClearEnemyWeaponList() {
        if (_enemyWeapons != null) {
            foreach (EnemyWeapon weapon in _enemyWeapons) {
                GameObject.Destroy(weapon.gameObject);
            }
            _enemyWeapons = null;
        }
    }

    //弾作成
    public EnemyWeapon CreateEnemyWeapon(EnemyWeapon.EnemyWeaponStatus status) {
        // The cursor advances only on success. If the slot at the cursor is still active, null is
        // returned even when other slots are free, and the same slot is tried next time.
        EnemyWeapon newWeapon = _enemyWeapons[_nowIndex];
        if (newWeapon.gameObject.activeSelf) {
            Debug.Log("CreateEnemyWeapon Over");
            return null;
        }
        _nowIndex++;
        if (_nowIndex >= MAX_ENEMY_WEAPON) {
            _nowIndex = 0;
        }
        newWeapon.gameObject.SetActive(true);
        newWeapon.InitWeapon(status);
        return newWeapon;
    }
}

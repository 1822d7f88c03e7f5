/*
 * Shadow for an enemy. initShadow makes it a child of the enemy, places it at the given height and
 * 4 units along z, and stores the starting height in firstY for other code to read or override.
 * deadShadow moves it under the EnemyManager so it stays when the enemy is removed. From then on
 * Update copies the former parent's local x every frame while that parent still exists.
 */
using UnityEngine;

/// <summary>
/// 敵の影
/// </summary>
public class EnemyShadow : MonoBehaviour {

    private Transform oyaObj;
    private float yHeight;
    private float firstY;
    private bool deadShadowFlag;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (deadShadowFlag)
        {
            Vector3 v3 = transform.localPosition;

            //死んだ場合は影を残す　X軸の位置は最後の親に合わせる
            if (oyaObj != null) {
                // Only x follows the former parent; y and z stay where they were when the shadow
                // was detached.
                v3.x = oyaObj.transform.localPosition.x;

                transform.localPosition = v3;
            }

        }
    }

    /// <summary>
    /// 親を指定して、影を子として生成。
    /// </summary>
    public void initShadow( Transform oya , float y) {
        // The dead flag is cleared so a reused shadow stops tracking its previous owner.
        deadShadowFlag = false;
        oyaObj = oya;
        transform.parent = oyaObj.transform;
        transform.localScale = new Vector3(1f, 1f, 1f);
        // firstY is the given offset plus the parent's local y at setup; setHeight does not change
        // it.
        firstY = y + oyaObj.transform.localPosition.y;
        Vector3 v3 = Vector3.zero;
        v3.y = y;
        v3.z = v3.z + 4f;
        transform.localPosition = v3;
    }

    public void deadShadow()
    {
        transform.parent = EnemyManager.getInstance().transform;
        deadShadowFlag = true;
    }

    public void setHeight(float y)
    {
        Vector3 v3 = transform.localPosition;
        v3.y = y;
        transform.localPosition = v3;
    }

    public void setFirstY(float y)
    {
        firstY = y;
    }

    public void setScale( float scale ) {

        transform.localScale = new Vector3(scale, scale, scale);
    }

    // 初期Y位置などを取得・・・
    public float getFirstY() {
        return firstY;
    }
}

/*
 * Static helpers for turning transforms, measuring distances and stepping positions toward targets
 * or along angles. Angles are in degrees: getTargetAngle returns one and MoveAngle consumes one.
 * Distance checks and gotoTarget work on the x/z plane, while the 2D movers work on x/y. Each
 * per-frame step is scaled by timerMove, so distance covered per second stays the same at any
 * frame rate.
 */
using UnityEngine;

public class Lib_MoveBase : MonoBehaviour //移動
{
    public static float DEF_Z = -1.5f;
    public static float DEF_BIG = 1f;

    public bool is_NextMove;

    public const float WORD_SPEED = 51f;

    //------回転----------
    public static Transform setAngleZ(Transform transform, float z)
    {
        return setAngleZ(transform, z, true);
    }
    /// <summary>
    /// The rotation is applied only when xRock is true; otherwise the transform is returned
    /// unchanged. The two-argument overload passes true, so it always rotates.
    /// </summary>
    public static Transform setAngleZ(Transform transform, float z, bool xRock)
    {
        if (xRock)
        {
            transform.localEulerAngles = new Vector3(0.0f, 0.0f, z);
        }
        return transform;
    }

    //------判定----------
    //２D座標の値
    public static float getDestans(Vector3 my, Vector3 target)
    {
        // Only x and z are compared, so height differences are ignored.
        Vector2 my2d = new Vector2(my.x, my.z);
        Vector2 target2d = new Vector2(target.x, target.z);
        return getDestans(my2d, target2d);
    }

    public static float getDestans(Vector2 my2d, Vector2 target2d)
    {
        float destans = Vector2.Distance(my2d, target2d);
        return destans;
    }
    public static float getDestans(Vector3 my2d, Vector2 target2d)
    {
        // Unity converts my2d to a Vector2 by dropping z, so this overload compares x and y,
        // unlike the Vector3 pair overload, which compares x and z.
        float destans = Vector2.Distance(my2d, target2d);
        return destans;
    }

    //指定した距離内にいるかどうか
    public static bool isTargetOk(Vector3 my, Vector3 target, float size)
    {

        Vector2 my2d = new Vector2(my.x, my.z);
        Vector2 target2d = new Vector2(target.x, target.z);

        float destans = Vector2.Distance(my2d, target2d);
        // The comparison is strict, so a distance exactly equal to size counts as out of range.
        if (destans < size) return true;
        return false;
    }

    public static Vector3 MoveAngle(Vector3 my, float angle, float speed)
    {
        //ラジアン値に変換
        float setX = Mathf.Cos(angle * Mathf.PI / 180f) * timerMove(speed);
        float setY = Mathf.Sin(angle * Mathf.PI / 180f) * timerMove(speed);

        // z is kept as it is. For example, angle 90 with a frame step of 2 adds about 2 to y and
        // almost nothing to x.
        Vector3 data = new Vector3(my.x + setX, my.y + setY, my.z);

        return data;
    }

    public static float getTargetAngle(Vector3 my, Vector3 target)
    {
        //ターゲットを睨む
        float tan = Mathf.Atan2((target.y - my.y), (target.x - my.x));


        //ラジアン値に
        float angle = tan * 180 / Mathf.PI;
        // Atan2 yields -180 to 180 degrees, with 0 pointing along +x and 90 along +y.
        return angle;
    }

    //--------移動-------
    //------XZ移動-----------
    public static Vector3 gotoTarget(Vector3 my, Vector3 target, float speed)
    {
        return gotoTarget(my, target, speed, false);
    }

    public static Vector3 gotoTarget(Vector3 my, Vector3 target, float speed, bool YMove)
    {
        //ターゲットを睨む
        float tan = Mathf.Atan2((target.z - my.z), (target.x - my.x));

        //ラジアン値に
        float angle = tan * 180 / Mathf.PI;

        //逆側も出しておく
        tan = Mathf.Atan2((target.x - my.x), (target.z - my.z));

        //ラジアン値に変換
        float setX = Mathf.Cos(angle * Mathf.PI / 180f) * timerMove(speed);
        // The step length ignores the remaining gap, so when the gap is shorter than the step the
        // result passes the target. When my equals target, Atan2(0,0) is 0 and the point moves
        // along +x.
        float setZ = Mathf.Sin(angle * Mathf.PI / 180f) * timerMove(speed);

        float setY = 0;

        if (YMove)
        {
            //逆側も出しておく
            tan = Mathf.Atan2((target.x - my.x), (target.y - my.y));

            // setY is computed from the same XZ angle, so it always equals setZ.
            setY = Mathf.Sin(angle * Mathf.PI / 180f) * timerMove(speed);
        }


        //移動座標
        Vector3 data = new Vector3(my.x + setX, my.y + setY, my.z + setZ);
        return data;
    }


    //------2D移動-----------
    //XZの移動量を渡してログ2Dベクターで返却
    public static Vector3 GetTarget2DPoint(Vector3 my, Vector3 target)
    {
        //ターゲットを睨む
        float tan = Mathf.Atan2((target.y - my.y), (target.x - my.x));

        //ラジアン値に
        float angle = tan * 180 / Mathf.PI;

        //逆側も出しておく
        tan = Mathf.Atan2((target.x - my.x), (target.y - my.y));

        //ラジアン値に変換
        float setX = Mathf.Cos(angle * Mathf.PI / 180f);
        float setY = Mathf.Sin(angle * Mathf.PI / 180f);


        //移動座標
        Vector3 data = new Vector3(setX, setY, 0f);
        return data;
    }

    //XYで移動させる
    public static Vector3 GetTarget2D(Vector3 my, Vector3 target, float speed)
    {
        //ターゲットを睨む
        float tan = Mathf.Atan2((target.y - my.y), (target.x - my.x));

        //ラジアン値に
        float angle = tan * 180 / Mathf.PI;

        //逆側も出しておく
        tan = Mathf.Atan2((target.x - my.x), (target.y - my.y));

        //ラジアン値に変換
        float setX = Mathf.Cos(angle * Mathf.PI / 180f) * timerMove(speed);
        float setY = Mathf.Sin(angle * Mathf.PI / 180f) * timerMove(speed);


        //移動座標
        Vector3 data = new Vector3(setX, setY, 0f);
        return data;
    }

    //XYで移動させる
    public static Vector3 gotoTarget2D(Vector3 my, Vector3 target, float speed)
    {
        //ターゲットを睨む
        float tan = Mathf.Atan2((target.y - my.y), (target.x - my.x));

        //ラジアン値に
        float angle = tan * 180 / Mathf.PI;

        //逆側も出しておく
        tan = Mathf.Atan2((target.x - my.x), (target.y - my.y));

        //ラジアン値に変換
        float setX = Mathf.Cos(angle * Mathf.PI / 180f) * timerMove(speed);
        float setY = Mathf.Sin(angle * Mathf.PI / 180f) * timerMove(speed);


        //移動座標
        Vector3 data = new Vector3(my.x + setX, my.y + setY, my.z);
        return data;
    }

    //一フレの時間を考慮して移動を行う
    private static float timerMove(float speed)
    {
        float hx = Time.deltaTime;
        // Speed is measured per 1/50 second. Speed 2 moves 2 units per frame at 50 fps, and about
        // 2*0.0167*50 ≈ 1.67 units per frame at 60 fps.
        return (speed * hx * 50f);
    }
}

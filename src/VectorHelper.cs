/*
 * Converts between 2D directions and Z rotation angles, where angle 0 points along +y. Vectors can
 * also be rebuilt from an angle and a length.
 */
using UnityEngine;

public static class VectorHelper
{
    //只改長度，方向不改
    public static Vector2 SetLength(this Vector2 target, float length)
    {
        return target.normalized * length;
    }
    public static Vector3 SetLength(this Vector3 target, float length)
    {
        return target.normalized * length;
    }
    //以Z軸旋轉/向量，2D網頁遊戲用
    public static float GetZRotationAngle(Vector2 Direction)
    {
        // Takes the atan2 angle in degrees, measured from +x, and shifts it by -90 so that +y
        // gives 0. For example, (0,1) gives 90-90=0 and (1,0) gives -90.
        return -90 + 57.29578f * Mathf.Atan2(Direction.y, Direction.x);
    }

    //用數學公式將角度(Z軸旋轉)換成2D向量
    public static Vector2 GetDirectionUnit(float zAngle)
    {
        //向量換向量每次都做90度。超好記
        float aa = zAngle + 90;
        // Undoes the -90 shift of GetZRotationAngle. Angle 0 becomes 90°, which gives (cos, sin) =
        // (0,1), the +y direction.
        aa = aa * Mathf.Deg2Rad;
        float xx = Mathf.Cos(aa);
        float yy = Mathf.Sin(aa);
        Vector2 result = new Vector2(xx, yy);
        return result;
    }

    public static Vector2 SetDirection(this Vector2 target, float zAngle)
    {
        // Keeps the magnitude and replaces the direction. A zero vector stays zero because its
        // length is 0.
        return CreateVector2DByRotateAndLength(zAngle, target.magnitude);
    }
    public static Vector2 CreateVector2DByRotateAndLength(float zAngle, float Length)
    {
        return GetDirectionUnit(zAngle).SetLength(Length);
    }

    //向量旋轉數值計算
    public static Quaternion GetZRotateQuternin(Vector2 Direction)
    {
        return Quaternion.AngleAxis(GetZRotationAngle(Direction), Vector3.forward);
    }
}

/*
 * Clamping, wrapping and stepping helpers for numbers. Lock clamps any comparable type. Ring wraps
 * a value through a range that includes max, as if in a repeating sequence. Mirror bounces it off
 * the ends. Both loops count against the shared safe counter, so a value more than 10000 steps
 * away throws.
 */
using System;

using UnityEngine;

public static class vc
{
    /// <summary>
    /// The upper bound is the largest float below 1, so the result stays under 1.
    /// </summary>
    public static float Lock01no1(float v) { return Lock(v, 0, 0.99999994f); }
    public static float Lock01(float v) { return Lock(v, 0, 1); }
    public static T LockSmall<T>(T v, T min) where T : IComparable<T>
    {
        // Uses CompareTo, so this works for any comparable type, not only float.
        bool smaller = v.CompareTo(min) < 0;
        if (smaller) return min;
        return v;
    }
    public static T LockBig<T>(T v, T max) where T : IComparable<T>
    {
        bool biger = v.CompareTo(max) > 0;
        if (biger) return max;
        return v;
    }
    public static T Lock<T>(T v, T min, T max) where T : IComparable<T>
    {
        // The minimum is applied first. If min is above max, the result is always max.
        v = LockSmall(v, min);
        v = LockBig(v, max);
        return v;
    }

    public static float Ring(float v, float min, float max)
    {
        //使數字像是在網格形的數列中行走
        safe.SafeStart();
        float ville = v;
        // The span counts max itself, as for whole numbers. For 0..9 the length is 10.
        float length = max - min + 1;

        while (ville < min)
        {
            safe.LoopNoToLarge();
            //更動為大於
            ville += length;
        }

        // The result stays in [min, max+1). Ring(12,0,9) gives 2 and Ring(-1,0,9) gives 9.
        while (ville >= max + 1)
        {
            safe.LoopNoToLarge();
            //更動為小於等於
            ville -= length;
        }
        return ville;
    }

    public static float Mirror(float v, float min, float max)
    {
        float ville = v;
        float change = 0;
        safe.SafeStart();
        //較為複雜的循環，因為必須要同時用兩個方法
        while (ville < min || ville > max)
        {
            safe.LoopNoToLarge();

            //一種方法：遇到則索引與之的步數
            if (ville > max)
            {
                // How far past the bound the value is. Subtracting twice that reflects it.
                // Mirror(12,0,10) gives 12-2*2 = 8, and Mirror(-3,0,10) gives -3+6 = 3.
                change = ville - max;
            }
            if (ville < min)
            {
                change = ville - min;
            }

            //一種方法：反彈，遇到1步則回頭走2步
            ville -= 2 * change;
        }
        return ville;
    }

    public static float Abs(this float v)
    {
        if (v < 0)
        {
            v = -v;
        }
        return v;
    }
    public static float AbsStatic(float v)
    {
        return (v < 0 ? -v : v);
    }
    public static void AbsStaticDirect(ref float v)
    {
        // Calls the extension Abs and writes the result back through the reference.
        v = Abs(v);
    }

    //移動 不允許超過目標的版本--若是條件指向大於要用<
    public static float Target(float v, float speed, float target)
    {
        if (v < target)
        {
            v += speed;
            if (v > target)
            {
                // Snaps to the target instead of passing it. v=9, speed 3, target 10 gives 12,
                // which is then set to 10.
                v = target;
            }
        }
        else if (v > target)
        {
            v -= speed;
            if (v < target)
            {
                v = target;
            }
        }
        return v;
    }

    public static float Distance(float v1, float v2)
    {
        return Mathf.Abs(v1 - v2);
    }

    public static float AngleSign(float MyAngle, float TargetAngle)
    {
        // DeltaAngle gives the shortest signed turn, so 350 to 10 is +20 and the sign is 1. An
        // equal angle also gives 1.
        return Mathf.Sign(Mathf.DeltaAngle(MyAngle, TargetAngle));
    }
}

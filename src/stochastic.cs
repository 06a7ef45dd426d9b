/*
 * Random helpers built on UnityEngine.Random: chances, ranges, picks from collections, and points
 * in circles or spheres. Picks without repeats remove each chosen index from a working copy, so
 * the caller's array is never changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class stochastic
{
    public static float MultiplyNearOne()
    {
        return Random.Range(0f, 1f);
    }

    public static bool Probability(float TrueProbability)
    {
        // The float Range includes both 0 and 1. So 0 is never true, and 1 is true unless the draw
        // is exactly 1.
        if (TrueProbability > MultiplyNearOne())
        {
            return true;
        }
        return false;
    }

    public static bool YesOrNo()
    {
        return Probability(0.5f);
    }

    public static float DotValue(float from, float to)
    {
        return DotValue(from, to, 10000);
    }
    /// <summary>
    /// 取值，小數點 n 位
    /// </summary>
    public static float DotValue(float from, float to, float DotLevel)
    {
        // The range is scaled, truncated and drawn as integers, then divided back.
        // DotValue(0.5,2,10) draws from 5..20 and gives 0.5 to 2.0 in steps of 0.1.
        return Value((int)(from * DotLevel), (int)(to * DotLevel)) / DotLevel;
    }

    //靠近最大值的浮點數
    public static float DotValueNearTop(float min, float noIncludeMax)
    {
        return Random.Range(min, noIncludeMax);
    }

    //360 隨機
    public static float Angle360()
    {
        return DotValueNearTop(0, 360);
    }

    public static int Value(int from, int to)
    {
        if (to == from)
        {
            return to;
        }
        // This puts the smaller value in from, so the Range call below runs low to high and both
        // ends can come out.
        if (from > to)
        {
            //to跟啦為從大變小，互換兩者。
            basic.Swap(ref from, ref to);
        }
        // Unity's int Range leaves out its upper bound, so adding 1 lets to itself come out.
        // Value(1,3) gives 1, 2 or 3.
        return Random.Range(from, to + 1);
    }

    public static int PostiveOrNegative()
    {
        if (YesOrNo())
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
    public static int PostiveOrNegativeOrZero()
    {
        // Gives -1, 0 or 1 with equal chance.
        return Value(-1, 1);
    }

    public static int InValue(int Length)
    {
        // Gives 0 to Length-1. With Length 0 it gives 0, so Child on an empty collection throws
        // when it indexes.
        return Random.Range(0, Length);
    }

    //需要你餵他資料，即統計時選隨機，那你就是統計少的
    public static T Child<T>(List<T> Arr)
    {
        return Arr[InValue(Arr.Count)];
    }

    public static T Child<T>(params T[] Arr)
    {
        return Arr[InValue(Arr.Length)];
    }

    public static T[] MassArray<T>(List<T> Arr)
    {
        return NoSameChild(Arr, Arr.Count);
    }
    public static T[] MassArray<T>(T[] Arr)
    {
        // Asks for as many picks as there are items, which returns every item in a shuffled order.
        return NoSameChild(Arr, Arr.Length);
    }

    public static T[] NoSameChild<T>(List<T> Arr, int WantDifferentChildCount)
    {
        return NoSameChild(Arr.ToArray(), WantDifferentChildCount);
    }
    public static T[] NoSameChild<T>(T[] Arr, int WantDifferentChildCount)
    {
        List<T> nowlist = new List<T>();
        nowlist.AddRange(Arr);

        T[] result = new T[WantDifferentChildCount];

        for (int i = 0; i < result.Length; i++)
        {
            int rand = InValue(nowlist.Count);
            result[i] = nowlist[rand];
            // Removing the picked entry means each position is used once. Equal values at
            // different positions can still both appear. Asking for more than Arr holds throws
            // once the list runs out.
            nowlist.RemoveAt(rand);
        }
        return result;
    }


    public static Vector2 Cicle(float Length)
    {
        // Any point inside a disk of this radius. CicleRing gives points only on the edge.
        return Random.insideUnitCircle * Length;
    }
    public static Vector2 CicleRing(float Length)
    {
        return VectorHelper.CreateVector2DByRotateAndLength(Angle360(), Length);
    }


    public static Vector3 Ball(float Lenth)
    {
        return Random.insideUnitSphere * Lenth;
    }
    public static Vector3 BallRing(float Lenth)
    {
        // Stretches a point inside the ball out to full length, so the result lies on the sphere's
        // surface.
        return VectorHelper.SetLength(Ball(Lenth), Lenth);
    }
}

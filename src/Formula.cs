/*
 * Battle arithmetic: 10 damage per eliminated block, and a distance that ignores z.
 */
using UnityEngine;

public class Formula
{
    /// <summary>
    /// 消除count個方塊的總傷害，每個方塊10；呼叫端再平分給每個方塊。
    /// </summary>
    public static float EliminateEffect(int count)
    {
        // For example, count 3 gives 30 and count 0 gives 0.
        return count * 10f;
    }

    /// <summary>
    /// 只算x和y的距離。
    /// </summary>
    public static float Distance2D(Vector3 a, Vector3 b)
    {
        // Each Vector3 converts to a Vector2 by dropping z. For example, (0,0,5) and (3,4,-2) are
        // 5 apart.
        return Vector2.Distance(a, b);
    }
}

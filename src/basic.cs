/*
 * Generic helpers that copy one referenced value onto another by direction, exchange two
 * referenced values, and lazily replace null with a fallback.
 */
using System;

public class basic {
    /// <summary>
    /// Direction -1 copies left into right, 1 copies right into left, and any other value changes
    /// neither.
    /// </summary>
    public static void Give<T>(ref T objLeft, ref T objRight, int ThrowDirection) {
        switch (ThrowDirection) {
            case -1: {
                    objRight = objLeft;
                    break;
                }
            case 1: {
                    objLeft = objRight;
                    break;
                }
        }
    }
    public static void Swap<T>(ref T objLeft, ref T objRight) {
        T temp = objLeft;
        objLeft = objRight;
        objRight = temp;
    }
    /// <summary>
    /// The ifNull factory runs only when obj is null; a non-nullable value type is never null, so
    /// it is returned unchanged.
    /// </summary>
    public static T DontNull<T>(T obj, Func<T> ifNull) {
        if (obj == null)
            return ifNull();
        return obj;
    }

}

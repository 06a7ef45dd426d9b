/*
 * A game clock that callers advance by calling MyTimeUpdate once per frame. The step size depends
 * on myTimeState. Playing adds smoothDeltaTime capped at 0.03, Stop adds nothing, and Back
 * subtracts deltaTime capped at 0.05. The field's zero default is Playing.
 */
using UnityEngine;

public static class t
{
    public static float avgTotal;
    public static float myTotal = 0;
    public static float total
    {
        get
        {
            return myTotal;
        }
    }

    public static float MyTime;

    public static MyTimeState myTimeState;

    public static float delta
    {
        get
        {
            switch (myTimeState)
            {
                case MyTimeState.Playing:
                    // A long 0.1 s frame still advances the clock by only 0.03, so the clock falls
                    // behind real time during slow frames.
                    return vc.LockBig(Time.smoothDeltaTime, 0.03f);
                case MyTimeState.Stop:
                    return 0;
                case MyTimeState.Back:
                    // Negative, so MyTime runs backwards and can go below zero.
                    return -vc.LockBig(Time.deltaTime, 0.05f);
                default:
                    throw new ExceptionDALLETRO(ExceptionDALLETRO.ErrorType.Imposible);
            }
        }
    }

    public static void ResetMyTime()
    {
        MyTime = 0;
    }

    public static void MyTimeUpdate()
    {
        MyTime += delta;
    }

    /// <summary>
    /// Two decimals, so 1.234 shows as "1.23".
    /// </summary>
    public static string MyTimeText { get { return MyTime.ToString("0.00"); } }

    public static void print()
    {
        Debug.Log("MyTime:" + MyTimeText);
    }

    public enum MyTimeState { Playing, Stop, Back };
}

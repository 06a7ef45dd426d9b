/*
 * Holds a float whose writes through V go through a vc helper chosen by mode: LockSmall passes
 * only min, LockBig only max, LockTween both; reads return the stored value.
 */
using System;
using UnityEngine;
/// <summary>
/// 夾鎖型浮點數
/// </summary>
[Serializable]
public class LockFloat
{
    /// <summary>
    /// 鎖類型
    /// LockSmall:只鎖最小值
    /// LockBig:只鎖最大值
    /// LockTween:鎖最大與最小直接的數值
    /// </summary>
    public enum Mode { LockSmall, LockBig, LockTween }
    public Mode mode = Mode.LockTween;
    /// <summary>
    /// 最大值
    /// </summary>
    public float max = 1;
    public float inside_v;
    /// <summary>
    /// 最小值
    /// </summary>
    public float min;
    /// <summary>
    /// 目標數值
    /// </summary>
    public float V
    {
        get
        {
            return inside_v;
        }
        set
        {
            switch (mode)
            {
                case Mode.LockSmall:
                    inside_v = vc.LockSmall(value, min);
                    break;
                case Mode.LockBig:
                    inside_v = vc.LockBig(value, max);
                    break;
                case Mode.LockTween:
                    inside_v = vc.Lock(value, min, max);
                    break;
                default:
                    // Reached only for a Mode value outside the three named ones, such as one cast
                    // from an integer; inside_v then keeps its previous value.
                    throw new ExceptionDALLETRO(ExceptionDALLETRO.ErrorType.Exceed);
            }
        }
    }
    /// <summary>
    /// 設定最大最小,不檢查,只替換掉原有min與max
    /// </summary>
    /// <param name="minIn">新最小值</param>
    /// <param name="maxIn">新最大值</param>
    public void SetLock(float minIn, float maxIn)
    {
        // inside_v is not reprocessed here, so the new bounds take effect only on the next write
        // to V.
        min = minIn;
        max = maxIn;
    }
}

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 觸發的相關總集
/// </summary>
public static class Trigger
{
    /// <summary>
    /// 隔著固定時間觸發事件
    /// </summary>
    [Serializable]
    public class Time
    {
        /// <summary>
        /// 下次觸發時間
        /// </summary>
        public float ToTriggerTime;
        /// <summary>
        /// 以第一次的觸發要不要被省略
        /// </summary>
        public bool NoFirst;
        /// <summary>
        /// 一個循環的長度
        /// </summary>
        public float Cycle = 1;
        public TimeType aTimeType;
        public enum TimeType { World, AVG }
        /// <summary>
        /// 刷新觸發：包含體系
        /// </summary>
        public Action RefreshTrigger;
        /// <summary>
        /// 自動轉換成下一個刷新點
        /// </summary>
        public bool AutoRefresh = true;
        /// <summary>
        /// A new Time starts on the world clock; call SwitchTimeType to move it to unscaled time.
        /// </summary>
        public Time()
        {
            //預設的時間體系是遊戲體系(WorldTime)
            RefreshTrigger = worldRefreshTrigger;
        }
        void worldRefreshTrigger()
        {
            // The next trigger point is one Cycle after the current world time, so a late call
            // pushes every later point back rather than catching up.
            ToTriggerTime = t.total + Cycle;
        }
        void AVGRefreshTrigger()
        {
            // AVG mode counts from unscaled time, so time-scale changes do not stretch the cycle.
            ToTriggerTime = UnityEngine.Time.unscaledTime + Cycle;
        }
        public void SwitchTimeType(TimeType newTimeType)
        {
            aTimeType = newTimeType;
            switch (aTimeType)
            {
                case TimeType.World:
                    RefreshTrigger = worldRefreshTrigger;
                    break;
                case TimeType.AVG:
                    RefreshTrigger = AVGRefreshTrigger;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 嘗試觸發
        /// </summary>
        /// <returns>這次是否觸發;在觸發時會自動刷新觸發;NoFirst為真不會觸發</returns>
        public bool Trigger()
        {
            //是否經過了指定時間
            if (ReadIsTrigger)
            {
                //自動重設時間
                if (AutoRefresh)
                {
                    // The refresh runs before the NoFirst check, so a skipped first firing still
                    // starts the next cycle.
                    RefreshTrigger();
                }
                //省略第一次時間
                if (NoFirst)
                {
                    // NoFirst is cleared here, so only the first due firing is swallowed.
                    NoFirst = false;
                    return false;
                }
                //觸發
                return true;
            }
            // If AutoRefresh is false and nothing resets ToTriggerTime, every later call keeps
            // returning true.
            return false;
        }
        /// <summary>
        /// 唯讀，是否觸發
        /// </summary>
        /// <returns>是否時間已經超出經過時間</returns>
        public bool ReadIsTrigger
        {
            get
            {
                // Compares against the clock the trigger runs on: unscaled time in AVG mode, world
                // time otherwise.
                return (aTimeType == TimeType.AVG ? UnityEngine.Time.unscaledTime : t.total) >= ToTriggerTime;
            }
        }
    }
    [Serializable]
    public class State<T> where T : System.Collections.Generic.IEqualityComparer<T>
    {
        T old = default(T);
        public State()
        { }
        public bool SetAndCheckChange(T t)
        {
            // The result is true when the value is unchanged, despite the method name. With a
            // reference-type T, old starts as null, which differs from any value but null.
            bool IsSame = Equals(old, t);
            old = t;
            return IsSame;
        }
    }
    [Serializable]
    public class Count
    {
        public float NowCount;
        public bool AutoReset = true;
        public float IfCountUpTarget = 3;

        /// <summary>
        /// 只是把記數歸零
        /// </summary>
        public void ResetCountFromZero()
        {
            NowCount = 0;
        }
        /// <summary>
        /// 根據設定，將現在count+1，如果達標回傳true
        /// </summary>
        /// <returns>是否達成指定x記</returns>
        public bool AddOneAndCheckCompleted()
        {
            NowCount++;
            // The comparison uses >=, so a target of 3 fires on the third call; a target of 0 or
            // less fires on every call.
            if (NowCount >= IfCountUpTarget)
            {
                if (AutoReset)
                {
                    // With AutoReset off, the count keeps climbing and every later call also
                    // returns true.
                    ResetCountFromZero();
                }
                return true;
            }
            return false;
        }


    }
}

/*
 * Typed shortcuts over one generic loader, so every asset read here is a Resources.Load<T> with a
 * path under a Resources folder. Also holds a dictionary whose Add replaces the value of an
 * existing key.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 遊戲的資源讀取，全部經過Resources.Load，路徑下沒有東西就傳回null。
/// </summary>
public class data
{
    public static T GetData<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
    public static TextAsset GetText(string path)
    {
        return GetData<TextAsset>(path);
    }
    public static GameObject GetGameObject(string path)
    {
        return GetData<GameObject>(path);
    }
    public static AudioClip GetMusic(string path)
    {
        return GetData<AudioClip>(path);
    }

    /// <summary>
    /// Add遇到已有的鍵就覆寫，不丟例外。
    /// </summary>
    public class EasyDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        /// <summary>
        /// This Add hides the base method rather than overriding it. Through a Dictionary or
        /// IDictionary reference, the base Add runs and throws on a duplicate key.
        /// </summary>
        public new void Add(TKey key, TValue value)
        {
            this[key] = value;
        }
    }
}

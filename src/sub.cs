/*
 * Gets the component of type T from an object, adding one only when none is present.
 */
using UnityEngine;

public class sub
{
    /// <summary>
    /// 物件上的T，沒有就加上一個。
    /// </summary>
    public static T Keep<T>(GameObject go) where T : Component
    {
        T c = go.GetComponent<T>();
        // Unity's overloaded == also counts a destroyed component as null, so a new one is added
        // in its place.
        if (c == null)
        {
            c = go.AddComponent<T>();
        }
        return c;
    }
}

/*
 * Debug logging helpers for arrays and null checks. Both null checks return whether the object was
 * null.
 */
using UnityEngine;
using System.Text;

public class report
{
    public static void ShowArray<T>(T[] arr)
    {
        StringBuilder sb = new StringBuilder();
        // Every item is followed by a comma, so [1,2] logs "1,2,". An item that is null makes the
        // ToString call throw.
        foreach (var item in arr)
        {
            sb.Append(item.ToString());
            sb.Append(',');
        }
        Debug.Log(sb.ToString());
    }

    public static bool isNull(object obj)
    {
        bool result = (obj == null);
        if (result)
        {
            Debug.Log("Null");
        }
        else
        {
            // Logs only when the value is not null, since this branch uses ToString.
            Debug.Log("[" + obj.ToString() + "]有值");
        }
        return result;
    }
    public static bool WarnNull(object obj)
    {
        bool result = (obj == null);
        if (result)
        {
            // Unlike isNull, this stays silent for non-null values.
            Debug.Log("Null");
        }
        return result;
    }
}

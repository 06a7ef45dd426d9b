/*
 * Shakes the object each frame within ±RangeX and ±RangeY of the position taken on enable. Reback
 * puts it back there.
 */
using UnityEngine;

/// <summary>
/// 英雄晃動：啟用時，物件在原位的±RangeX、±RangeY內亂晃；Reback放回原位。
/// </summary>
public class Sway : DALLETROBase
{
    public float RangeX;
    public float RangeY;
    Vector3 Origin;

    void OnEnable()
    {
        // The origin is taken on every enable. If the object is disabled without Reback, the next
        // enable takes the shaken position as its origin.
        Origin = transform.localPosition;
    }

    void Update()
    {
        // A fresh offset is drawn each frame from the origin, so the shake never drifts.
        transform.localPosition = Origin + new Vector3(Random.Range(-RangeX, RangeX), Random.Range(-RangeY, RangeY), 0);
    }

    public void Reback()
    {
        transform.localPosition = Origin;
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Resizes its rect each frame to fit the vertical span of its children, in whole grid cells.
/// </summary>
public class SizeWithChild : DALLETROBase
{
    public GridLayoutGroup group;
    public RectTransform aRectTransform;
    public float Top = float.PositiveInfinity, Bottom;
    public float count, constraintCount;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Top = float.NegativeInfinity;
        Bottom = float.PositiveInfinity;
        // With no children, Top and Bottom stay infinite, so the count is not finite.
        foreach (RectTransform i in this.transform)
        {
            Top = Mathf.Max(Top, i.position.y + i.sizeDelta.y);
            Bottom = Mathf.Min(Bottom, i.position.y - i.sizeDelta.y);
        }
        // For example, a span of 300 with a cell height of 100 gives a count of 3, and the height
        // becomes 3*(100+2*spacing).
        count = vc.Distance(Bottom, Top) / group.cellSize.y;
        aRectTransform.sizeDelta = new Vector2(
            aRectTransform.sizeDelta.x,
            count * (group.cellSize.y+group.spacing.y*2)
            );
        constraintCount = group.constraintCount;
    }
}

/*
 * Maps a scroll position onto a Scrollbar using the tallest anchorMax.y among the grid's children.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemScrollView : DALLETROBase
{
    public Scrollbar bar;
    public GridLayoutGroup aGridLayoutGroup;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public float MaxY;
    public void OnValueChange(Vector2 v)
    {
        foreach (RectTransform aRectTransform in aGridLayoutGroup.transform)
        {
            if (aRectTransform.anchorMax.y > MaxY)
            {
                MaxY = aRectTransform.anchorMax.y;
            }
        }
        // MaxY only ever grows; with MaxY 4, a v.y of 2 gives value 0.5 and size 0.25.
        bar.value = v.y / MaxY;
        bar.size = 1 / MaxY;
    }
}

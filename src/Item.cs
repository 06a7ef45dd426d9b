/*
 * Lets a UI item be dragged between slots. OnMouseDown registers it as the static DragingItem and
 * frees its slot, and OnMouseDrag keeps it under the cursor. Meanwhile ItemContainer's enter and
 * exit handlers write the hovered slot into aItemContainer. OnMouseUp settles on that slot or on
 * oldItemContainer, and Update then glides the item there. ItemSystem.The is told at the start,
 * during and at the end of each drag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : DALLETROBase
{
    public ItemContainer aItemContainer,oldItemContainer;
    /// <summary>
    /// Shared with ItemContainer, which redirects an item only while it is set here; it is null
    /// outside a drag.
    /// </summary>
    static public Item DragingItem = null;
    Vector2 MouseDelta;

    Image aImage;

    GameObject Target;
    public bool Follow;
    public float SmoothTime = 0.3f;
    Vector2 v = Vector2.zero;
    public string tip = string.Empty;
    // Use this for initialization
    void Start()
    {
        // aItemContainer must be set before Start, because the item is placed on it and registered
        // as its contents.
        aImage = this.GetComponent<Image>();
        transform.SetParent(aItemContainer.transform);
        transform.position = aItemContainer.transform.position;
        aItemContainer.innerItem = this;
        oldItemContainer = aItemContainer;
        Card.sprite = aImage.sprite;
    }

    // Update is called once per frame
    void Update()
    {
        if (Follow)
        {
            tre.Set(transform);
            tre.xPos = Mathf.SmoothDamp(tre.xPos, Target.transform.position.x, ref v.x, SmoothTime);
            tre.yPos = Mathf.SmoothDamp(tre.yPos, Target.transform.position.y, ref v.y, SmoothTime);
            // Reparenting happens only when the distance is exactly zero, so the item stays under
            // its current parent until SmoothDamp lands on the slot.
            if (Vector2.Distance(Position2D, Target.transform.position) == 0)
            {
                transform.SetParent(Target.transform);
            }
        }
    }
    public GameObject AirStyle;
    public void OnMouseDown()
    {
        Follow = false;
        DragingItem = this;
        // This is the offset from cursor to item, so the grab point stays put: an item at (100,
        // 50) with the cursor at (90, 40) gives (10, 10).
        MouseDelta = Position2D - (Vector2)Input.mousePosition;
        aImage.raycastTarget = false;
        transform.SetParent(AirStyle.transform);

        if (aItemContainer)
        {
            aItemContainer.innerItem = null;
        }
        ItemSystem.The.StartDrag(this);
    }
    public void OnMouseDrag()
    {
        tre.Set(transform);
        var xy = (Vector2)Input.mousePosition + MouseDelta;
        tre.xPos = xy.x;
        tre.yPos = xy.y;
        ItemSystem.The.Draging(this);
    }
    public CardSkill Card;
    public void OnMouseUp()
    {
        Follow = true;

        if (oldItemContainer == aItemContainer)
        {
            aItemContainer = oldItemContainer;
            transform.SetParent(aItemContainer.transform);
        }

        if (DragingItem != null && aItemContainer != null)
        {
            oldItemContainer = aItemContainer;
            transform.SetParent(aItemContainer.transform);
            Target = aItemContainer.gameObject;
            aItemContainer.innerItem = this;
        }
        else if (DragingItem != null && aItemContainer == null)
        {
            // Dropped outside every slot: it goes back to its last slot and is written back there.
            aItemContainer = oldItemContainer;
            Target = oldItemContainer.gameObject;
            aItemContainer.innerItem = this;
        }
        DragingItem = null;
        aImage.raycastTarget = true;
        ItemSystem.The.EndDrag();
    }
}

/*
 * Marks a slot for dragged items: entering it makes it the drop target of Item.DragingItem,
 * leaving it clears that target, and the optional Choosing object shows the hover state.
 */
using UnityEngine;

public class ItemContainer : DALLETROBase
{
    public const string TagName = "ItemContainer";
    public enum Type
    {
        OnShow,
        ItemOnShow
    }
    public GameObject Choosing;
    public Item innerItem;
    public Type type;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void OnMouseEnter()
    {
        // OnShow lights Choosing on any hover; ItemOnShow lights it only while an item is being
        // dragged.
        switch (type)
        {
            case Type.OnShow:
                {
                    if (Item.DragingItem)
                    {
                        Item.DragingItem.aItemContainer = this;
                    }
                    if (Choosing)
                    {
                        Choosing.SetActive(true);
                    }
                }
                break;
            case Type.ItemOnShow:
                {
                    if (Item.DragingItem)
                    {
                        Item.DragingItem.aItemContainer = this;
                        if (Choosing)
                        {
                            Choosing.SetActive(true);
                        }
                    }
                }
                break;
        }
    }
    public void OnMouseExit()
    {
        // Clearing the target here lets Item.OnMouseUp send an item dropped outside every slot
        // back to its last one.
        if (Item.DragingItem)
        {
            Item.DragingItem.aItemContainer = null;
        }
        if (Choosing)
        {
            Choosing.SetActive(false);
        }
    }
    public void OnMouseUp()
    {
    }

}

/*
 * Drives the equipment panel with simulated mouse input and checks four things: how items move
 * between slots, how slots highlight, how worn items reach the battle's skill bar, and how the
 * scrolling list sizes itself. The first four tests call BuildPanel, which fills the slots, items
 * and system fields that the tests then read. Drag, or direct Host calls, set the mouse state and
 * advance frames with Host.Step. EngineTest's constructor runs before each test and resets the
 * host and several game statics, and parallel runs are off, so tests do not share that state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EquipmentTests : EngineTest
{
    /// <summary>
    /// Set by BuildPanel: indices 0 to 5 are the worn slots (ItemOnShow), also given to
    /// TopSystem.PlayerSixWear, and 6 and 7 are bag slots (OnShow); slot i sits at x = i * 100.
    /// </summary>
    ItemContainer[] slots;
    /// <summary>
    /// items[0] starts in slots[0] and items[1] in slots[6]; the index here is the position in this
    /// array, not the slot number.
    /// </summary>
    Item[] items;
    ItemSystem system;

    /// <summary>The escape menu's item panel: six worn slots (TopSystem.PlayerSixWear) and two bag slots at
    /// x = 0, 100, ... 700, an item in slots 0 and 6, and the ItemSystem with its tip.</summary>
    void BuildPanel()
    {
        Scenes.TopSystemPrefab();
        Scenes.Camera();
        var top = TopSystem.TheTopSystem;
        var panel = top.PanelItem;
        system = panel.AddComponent<ItemSystem>();
        system.Tip = Scenes.Child(panel, "Tip");
        system.TipText = Scenes.Add<Text>(system.Tip, "TipText");
        system.Tip.SetActive(false);
        var air = Scenes.Child(panel, "Air");
        // Colliders of 80 on a spacing of 100 leave gaps between slots, and the drop point (300,
        // 300) used by the tests lies outside every slot.
        slots = Enumerable.Range(0, 8).Select(i =>
        {
            var slot = Scenes.Add<ItemContainer>(panel, "Slot" + i);
            slot.transform.position = new Vector3(i * 100, 0, 0);
            slot.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(80, 80);
            slot.Choosing = Scenes.Child(slot.gameObject, "Choosing");
            slot.Choosing.SetActive(false);
            slot.type = i < 6 ? ItemContainer.Type.ItemOnShow : ItemContainer.Type.OnShow;
            return slot;
        }).ToArray();
        // Only the first six slots become the worn set, so moving an item into slot 4 maps it to
        // skill key 4 in the skill-bar test.
        top.PlayerSixWear = slots.Take(6).ToArray();
        items = new[] { 0, 6 }.Select(i =>
        {
            var image = Scenes.Add<Image>(panel, "Item" + i);
            image.sprite = new Sprite { name = "卡" + i };
            var item = image.gameObject.AddComponent<Item>();
            item.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(60, 60);
            item.aItemContainer = slots[i];
            item.AirStyle = air;
            // The card gets the same name as the sprite, "卡0" or "卡6", which the skill-bar test
            // compares with the button sprite's name.
            item.Card = BattleScene.Card("卡" + i);
            item.tip = "說明" + i;
            return item;
        }).ToArray();
        top.Canvas.SetActive(true);
        Host.Step();
    }

    /// <summary>
    /// Holds the left button at from for two frames, moves to to for one frame, then releases and
    /// steps once more; the glide into place after the drop takes further steps, which the callers
    /// wait for with StepUntil.
    /// </summary>
    static void Drag(Vector2 from, Vector2 to)
    {
        Host.mousePosition = from;
        Host.Mouse(0, true);
        Host.Step();
        Host.Step();
        Host.mousePosition = to;
        Host.Step();
        Host.Mouse(0, false);
        Host.Step();
    }

    [Fact]
    public void AnItemDragsWithItsTipIntoAnotherSlotAndGlidesThere()
    {
        BuildPanel();
        Host.mousePosition = slots[0].transform.position;
        Host.Mouse(0, true);
        Host.Step();
        // A press on a slot holding an item picks the item up in the same frame: it becomes
        // Item.DragingItem, the tip shows the card name and text as "(卡0)說明0", and the slot is
        // empty while dragging.
        Assert.Same(items[0], Item.DragingItem);
        Assert.True(system.Tip.activeSelf);
        Assert.Equal("(卡0)說明0", system.TipText.text);
        Assert.Null(slots[0].innerItem);
        Host.mousePosition = new Vector3(150, 10, 0);
        Host.Step();
        // While dragging, the item's x follows the mouse exactly (to zero decimals).
        Assert.Equal(150, items[0].transform.position.x, 0);
        Host.mousePosition = slots[1].transform.position;
        Host.Step();
        // Hovering a worn slot during a drag lights its Choosing object;
        // TheHighlightFollowsTheSlotsTypes shows that the same slot stays dark without a drag.
        Assert.True(slots[1].Choosing.activeSelf);
        Host.Mouse(0, false);
        Host.Step();
        Assert.Same(items[0], slots[1].innerItem);
        Assert.False(system.Tip.activeSelf);
        // On release the item is moved to slot 1 at once but reaches the slot's position over
        // later frames, so StepUntil waits for it to come within 0.01, with a limit of 5.
        Assert.True(Host.StepUntil(() => Vector2.Distance(items[0].Position2D, slots[1].Position2D) < 0.01f, 5));
    }

    [Fact]
    public void ADropOnItsOwnSlotOrOutsideEverySlotKeepsItInItsSlot()
    {
        BuildPanel();
        // The drop lands outside every slot collider, so the item goes back to slot 0 and stays
        // linked to it both ways.
        Drag(slots[0].transform.position, new Vector2(300, 300));
        Assert.Same(items[0], slots[0].innerItem);
        Assert.Same(slots[0], items[0].aItemContainer);
        Assert.True(Host.StepUntil(() => Vector2.Distance(items[0].Position2D, slots[0].Position2D) < 0.01f, 5));

        Drag(slots[0].transform.position, slots[2].transform.position);
        Assert.Same(items[0], slots[2].innerItem);
        Host.StepUntil(() => Vector2.Distance(items[0].Position2D, slots[2].Position2D) < 0.01f, 5);
        // After a move, dropping outside sends the item back to slot 2, its current slot, and slot
        // 0 where it began stays empty.
        Drag(slots[2].transform.position, new Vector2(300, 300));
        Assert.Same(items[0], slots[2].innerItem);
        Assert.Null(slots[0].innerItem);
        Host.StepUntil(() => Vector2.Distance(items[0].Position2D, slots[2].Position2D) < 0.01f, 5);
        // Dropping on its own slot keeps it there, with the slot's transform still its parent.
        Drag(slots[2].transform.position, slots[2].transform.position);
        Assert.Same(items[0], slots[2].innerItem);
        Assert.Same(slots[2].transform, items[0].transform.parent);
    }

    [Fact]
    public void TheHighlightFollowsTheSlotsTypes()
    {
        BuildPanel();
        Host.mousePosition = slots[3].transform.position;
        Host.Step();
        // Without a drag, a worn (ItemOnShow) slot does not light under the mouse, while a bag
        // (OnShow) slot does, and that highlight clears when the mouse leaves every slot.
        Assert.False(slots[3].Choosing.activeSelf);
        Host.mousePosition = slots[7].transform.position;
        Host.Step();
        Assert.True(slots[7].Choosing.activeSelf);
        Host.mousePosition = new Vector2(300, 300);
        Host.Step();
        Assert.False(slots[7].Choosing.activeSelf);
    }

    [Fact]
    public void TheWornItemsGiveTheBattleItsCards()
    {
        BuildPanel();
        // slots[6] holds items[1], and worn slot 4 receives it; items[0] stays in slot 0, so keys
        // 0 and 4 get cards while key 1 stays null with its button hidden.
        Drag(slots[6].transform.position, slots[4].transform.position);
        var bar = BattleScene.SkillBar(new GameObject("Battle"), null);
        // With DEBUGTestItem off, the next step fills KeyToSkill from the worn slots, as the
        // asserts below check.
        bar.DEBUGTestItem = false;
        Host.Step();
        Assert.Same(items[0].Card, bar.KeyToSkill[0]);
        Assert.Same(items[1].Card, bar.KeyToSkill[4]);
        Assert.Null(bar.KeyToSkill[1]);
        Assert.False(bar.SkillButtonImagez[1].gameObject.activeSelf);
        Assert.Equal("卡0", bar.SkillButtonImagez[0].GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TheListScrollsOnTheWheelAndSizesToItsChildren()
    {
        var content = Scenes.Add<RectTransform>(null, "Content");
        var scroll = content.gameObject.AddComponent<ItemScrollRect>();
        scroll.aRectTransform = content;
        var grid = content.gameObject.AddComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(100, 100);
        grid.spacing = new Vector2(0, 10);
        for (int i = 0; i < 3; i++)
        {
            var cell = Scenes.Add<RectTransform>(content.gameObject, "Cell" + i);
            cell.position = new Vector3(0, -i * 100, 0);
            cell.sizeDelta = new Vector2(100, 50);
            cell.anchorMax = new Vector2(1, i + 1);
        }
        var size = content.gameObject.AddComponent<SizeWithChild>();
        size.group = grid;
        size.aRectTransform = content;
        var view = content.gameObject.AddComponent<ItemScrollView>();
        view.aGridLayoutGroup = grid;
        view.bar = Scenes.Add<Scrollbar>(null, "Bar");
        Host.Step();
        // SizeWithChild counts the three cells, and the test expects a content height of 360 for
        // cells of 100 with a spacing of 10.
        Assert.Equal(3, size.count);
        Assert.Equal(360, content.sizeDelta.y);
        // Calling OnValueChange with y = 1.5 directly, the test expects a bar value of 0.5 and a
        // bar size of 1/3 for the three cells.
        view.OnValueChange(new Vector2(0, 1.5f));
        Assert.Equal(0.5f, view.bar.value);
        Assert.Equal(1 / 3f, view.bar.size);
        // A positive wheel value on the next step moves the content below zero on y.
        Host.scrollWheel = 1;
        Host.Step();
        Assert.True(content.position.y < 0);
    }
}

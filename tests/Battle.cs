using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>The host's part of the "game" scene and its prefabs, built once for every battle test.</summary>
public static partial class Battle
{
    /// <summary>The skill bar: a PlayerSkill with six SKillButtonImages bound to the keys 1 to 6.</summary>
    public static PlayerSkill SkillBar(GameObject parent, GameTable2 table)
    {
        var bar = Scenes.Add<PlayerSkill>(parent, "PlayerSkill");
        bar.table = table;
        bar.ShortcutKey = new[] { "1", "2", "3", "4", "5", "6" };
        bar.KeyToSkill = new CardSkill[6];
        bar.DarkCD = Color.black;
        bar.OKCD = Color.white;
        bar.ThunderBlack = Scenes.Child(parent, "ThunderBlack");
        bar.ThunderBlack.SetActive(false);
        bar.SkillButtonImagez = Enumerable.Range(0, 6).Select(i =>
        {
            var img = Scenes.Add<Image>(bar.gameObject, "Skill" + i);
            img.gameObject.AddComponent<CanvasGroup>();
            img.gameObject.AddComponent<Animator>();
            img.gameObject.AddComponent<dalletroOutline>();
            var b = img.gameObject.AddComponent<SKillButtonImage>();
            b.CD = Scenes.Add<Image>(img.gameObject, "CD");
            b.Charge = Scenes.Add<Image>(img.gameObject, "Charge");
            b.Counter = Scenes.Add<Text>(img.gameObject, "Counter");
            b.SkillCDOver = Scenes.Child(img.gameObject, "Over");
            return b;
        }).ToArray();
        return bar;
    }

    public static CardSkill Card(string name, CardSkill.type type = CardSkill.type.InitiativeSkill, params string[] special)
    {
        return new CardSkill { name = name, aType = type, special = special, CD = new LockFloat(), sprite = new Sprite { name = name } };
    }
}

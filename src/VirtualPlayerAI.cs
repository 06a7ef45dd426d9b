/*
 * Plays the board automatically from a small text script. Start splits script into lines, and each
 * time updater.Trigger() returns true, Update runs every line in order as one instruction against
 * GameTable2.Table and PlayerSkill. Click instructions pick touch icons and call their
 * OnMyMouseDown. Skill instructions use every skill whose SkillCDOver object is active, with
 * variants that hold back healing or "wait" skills. GetSameAroundCount scores an icon by the size
 * of the list that table.GetSameAround fills for it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VirtualPlayerAI : MonoBehaviour
{
    GameTable2 table;
    public Trigger.Time updater;
    [Multiline]
    public string script;
    string[] linez;
    public PlayerSkill aPlayerSkill;

    // Use this for initialization
    void Start()
    {
        table = GameTable2.Table;
        // Lines must match an instruction exactly; a line with a trailing '\r' from CRLF line
        // endings, or with extra spaces, matches no case and is skipped.
        linez = script.Split('\n');
    }
    // Update is called once per frame
    void Update()
    {
        if (updater.Trigger())
        {
            foreach (string instruction in linez)
            {
                // Unknown lines fall through the switch without effect.
                switch (instruction)
                {
                    case "click":
                        {
                            // Clicks a random icon whatever its type, death icons included.
                            var aTouchIcon = table.GetRandomTouchIcon();
                            aTouchIcon.OnMyMouseDown();
                        }
                        break;
                    case "click-no-choas":
                        {
                            var aTouchIcon = table.GetRandomTouchIcon();
                            // Same as click, except that a death icon is passed over and no other
                            // icon is drawn in its place on this trigger.
                            if (aTouchIcon.iconType != TouchIcon.IconType.death)
                            {
                                aTouchIcon.OnMyMouseDown();
                            }
                        }
                        break;
                    case "use skill":
                        {
                            // Every skill whose SkillCDOver object is active is used in the same
                            // pass, not just the first.
                            for (int i = 0; i < aPlayerSkill.SkillButtonImagez.Length; i++)
                            {
                                if (aPlayerSkill.SkillButtonImagez[i].SkillCDOver.activeSelf)
                                {

                                    aPlayerSkill.UseSkill(i);
                                }
                            }
                        }
                        break;
                    case "click-avoid-choas":
                        {
                            var aTouchIcon = table.GetRandomTouchIcon();
                            if (aTouchIcon.iconType != TouchIcon.IconType.death)
                            {
                                // Clicks only when the count is at least 2; otherwise nothing is
                                // clicked on this trigger.
                                if (GetSameAroundCount(aTouchIcon) >= 2)
                                    aTouchIcon.OnMyMouseDown();
                            }
                        }
                        break;
                    case "click-avoid-choas-max":
                        {
                            TouchIcon target = null;
                            // Starting max at 1 means only a count of 2 or more qualifies, and the
                            // strict comparison keeps the first icon on a tie.
                            int max = 1;
                            for (int i = 0; i < table.TouchIconz.Count; i++)
                            {
                                var aTouchIcon = table.TouchIconz[i];
                                if (aTouchIcon.iconType != TouchIcon.IconType.death)
                                {
                                    var count = GetSameAroundCount(aTouchIcon);
                                    if (count > max)
                                    {
                                        max = count;
                                        target = aTouchIcon;
                                    }
                                }
                            }
                            // If no icon reaches 2, target stays null and nothing is clicked.
                            if (target != null)
                            {
                                target.OnMyMouseDown();
                            }
                        }
                        break;
                    case "click-avoid-choas-wait-big":
                        {
                            TouchIcon targetMax = null;
                            TouchIcon targetMin = null;
                            int max = 1;
                            int min = int.MaxValue;
                            for (int i = 0; i < table.TouchIconz.Count; i++)
                            {
                                var aTouchIcon = table.TouchIconz[i];
                                if (aTouchIcon.iconType != TouchIcon.IconType.death)
                                {
                                    var count = GetSameAroundCount(aTouchIcon);
                                    if (count > max)
                                    {
                                        max = count;
                                        targetMax = aTouchIcon;
                                    }
                                    // targetMin is the smallest group of at least 2, tracked
                                    // alongside the largest.
                                    if (count < min && count >= 2)
                                    {
                                        min = count;
                                        targetMin = aTouchIcon;
                                    }
                                }
                            }
                            // Small groups are cleared while none reaches 10; from 10 upward the
                            // largest is taken. Counts of 3, 5 and 12 click the 12; counts of 3
                            // and 5 click the 3.
                            if (max < 10)
                            {
                                if (targetMin != null)
                                {
                                    targetMin.OnMyMouseDown();
                                }
                            }
                            else
                            {
                                if (targetMax != null)
                                {
                                    targetMax.OnMyMouseDown();
                                }
                            }
                        }
                        break;
                    case "use skill-no-waste":
                        {
                            for (int i = 0; i < aPlayerSkill.SkillButtonImagez.Length; i++)
                            {
                                if (aPlayerSkill.SkillButtonImagez[i].SkillCDOver.activeSelf)
                                {
                                    // Skills with a positive PlayerHpChangePercent are held back
                                    // while HP is above 10% of max and the missing HP is below max
                                    // times (percent - 0.1).
                                    if (aPlayerSkill.KeyToSkill[i].PlayerHpChangePercent > 0)
                                    {
                                        if (
                                            table.aPlayerInfomation.HP.V > table.aPlayerInfomation.HP.max * 0.1f
                                            && table.aPlayerInfomation.HP.max - table.aPlayerInfomation.HP.V
                                            <
                                            table.aPlayerInfomation.HP.max * (aPlayerSkill.KeyToSkill[i].PlayerHpChangePercent - 0.1f)
                                            )
                                        {
                                            // Example with max 100 and percent 0.3: the limit is
                                            // 20, so at 85 HP (15 missing) the skill waits, while
                                            // at 80 HP (20 missing), or at 10 HP or less, it is
                                            // used.
                                            continue;
                                        }
                                    }

                                    aPlayerSkill.UseSkill(i);
                                }
                            }
                        }
                        break;
                    case "use skill-no-wait-no-waste":
                        {
                            for (int i = 0; i < aPlayerSkill.SkillButtonImagez.Length; i++)
                            {
                                if (aPlayerSkill.SkillButtonImagez[i].SkillCDOver.activeSelf)
                                {
                                    if (aPlayerSkill.KeyToSkill[i].PlayerHpChangePercent > 0)
                                    {
                                        if (
                                            table.aPlayerInfomation.HP.V > table.aPlayerInfomation.HP.max * 0.1f
                                            && table.aPlayerInfomation.HP.max - table.aPlayerInfomation.HP.V
                                            <
                                            table.aPlayerInfomation.HP.max * (aPlayerSkill.KeyToSkill[i].PlayerHpChangePercent - 0.1f)
                                            )
                                        {
                                            // Same healing hold-back as in use skill-no-waste.
                                            continue;
                                        }
                                    }
                                    // Also skips any skill whose special list holds "wait";
                                    // FindIndex returns -1 when no entry matches.
                                    if (Array.FindIndex(aPlayerSkill.KeyToSkill[i].special, item => item == "wait") == -1)
                                    {
                                        aPlayerSkill.UseSkill(i);
                                    }

                                }
                            }
                        }
                        break;
                }
            }
        }
    }

    public int GetSameAroundCount(TouchIcon ti)
    {
        // Returns 0 when table.CheckCanEffect rejects the icon or the icon has no seat, so such
        // icons never pass the at-least-2 checks above.
        if (table.CheckCanEffect(ti))
        {

            var seat = ti.seat;
            if (!seat)
            {
                print("error");
                return 0;
            }
            List<TouchIcon> aList = new List<TouchIcon>();
            // The count is however many entries table.GetSameAround adds to the fresh list for
            // this icon type and seat point.
            table.GetSameAround(ti.iconType, seat.Point, aList);
            return aList.Count;
        }
        else
            return 0;
    }
}

/*
 * Drives enemy skills, player cards, the combo counter and hint popups on a built battle table.
 * Start registers the skill prefabs and sets the enemy team before Build, steps once and then
 * calls Pattern. Enemy and Count read the static table brought in by the using static of
 * BattleScene. Fire swaps an enemy's data for a single skill with TimeToUse -1 and re-runs Ini,
 * which the tests show fires the skill at once. Use loads a card into a slot, charges it and uses
 * it in one call.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static BattleScene;

public class SkillTests : EngineTest
{
    /// <summary>
    /// Order matters: the prefabs and EnemyTeam must be set before Build reads them, and Pattern
    /// runs only after the first step.
    /// </summary>
    GameTable2 Start(params string[] team)
    {
        SkillPrefabs();
        EnemyzSystem.EnemyTeam = team;
        var tb = Build();
        Host.Step();
        Pattern();
        return tb;
    }
    /// <summary>
    /// The index is into the live AIz list, which shrinks when an enemy dies, so Enemy(1) can name
    /// a different enemy after a death.
    /// </summary>
    static EnemyAI Enemy(int i) { return table.aEnemyzSystem.AIz[i]; }
    static int Count(System.Func<TouchIcon, bool> which) { return table.TouchIconz.Count(which); }
    /// <summary>Gives the enemy a file whose one skill fires at once (a one-shot), and re-reads it.</summary>
    static void Fire(EnemyAI ai, string type, string keys = "")
    {
        // Keys are written with ";" and "=" and turned into data lines; for example
        // ";Burns.count=2;Burns.hurt=4" becomes "\nskill0.Burns.count:2\nskill0.Burns.hurt:4". The
        // leading ";" only adds an empty line.
        ai.EnemyData = new TextAsset("name:試\nimage:monster1\nhp:100\nskill0:" + type + "\nskill0.TimeToUse:-1\n" + keys.Replace(";", "\nskill0.").Replace("=", ":"));
        ai.Ini();
    }

    [Fact]
    public void AnEnemySkillFiresWhenDueAndHurtsThePlayer()
    {
        // e1's first skill lands near 4 seconds. It takes 5 HP, poisons 3 tiles, puts the woman in
        // beHurt, shows its name in the state text and starts the sway.
        var tb = Start("e1");
        var ai = Enemy(0);
        Assert.True(Host.StepUntil(() => tb.aPlayerInfomation.HP.V < 100, 6));
        Assert.InRange(ai.eTime, 3.9f, 4.2f);
        Assert.Equal(95, tb.aPlayerInfomation.HP.V);
        Assert.Equal(3, Count(ti => ti.Poisoning));
        Assert.Equal("beHurt", tb.aWoman.character.state);
        Assert.True(Host.StepUntil(() => ai.aStateTextShower.Text.text == "毒孢子", 1));
        Assert.True(Host.StepUntil(() => tb.sway.enabled, 1));
        // 1000 damage is far above the enemy's HP, so it plays Death1 and is then deactivated.
        ai.HurtEnemy(1000);
        Assert.True(Host.StepUntil(() => ai.aEnemyAction.aActionType == EnemyAction.ActionType.Death1, 2));
        Assert.False(ai.gameObject.activeSelf);
    }

    [Fact]
    public void DueSkillsArePickedByWeightOneShotsGoAndACycleStartsOver()
    {
        var tb = Start("e0");
        var ai = Enemy(0);
        // skill0 has chance 0 and is never picked, skill1 has chance 3 and hits for 2, and skill2
        // is a one-shot with TimeToUse -1.
        ai.EnemyData = new TextAsset("name:試\nimage:monster1\nhp:100\ntime-cycle:1\n"
            + "skill0:Attack\nskill0.name:甲\nskill0.chance:0\nskill0.at:50\nskill0.TimeToUse:0.5\n"
            + "skill1:Attack\nskill1.name:乙\nskill1.chance:3\nskill1.at:2\nskill1.TimeToUse:0.5\n"
            + "skill2:Attack\nskill2.name:丙\nskill2.animation:roar\nskill2.TimeToUse:-1");
        // eTime is reset so both timed skills start their wait from zero.
        ai.eTime = 0;
        ai.Ini();
        // The one-shot is used during Ini and dropped, so only the two timed skills stay in the
        // list. Its roar animation and its queued name show that it ran.
        Assert.Equal(new[] { "甲", "乙" }, ai.EnemySkillz.Select(k => k.name));
        Assert.Equal("roar", ai.aAnimator.state);
        Assert.Contains("丙", ai.aStateTextShower.StateQueue);
        // Over 2.2 seconds with half-second skills and a one-second cycle, only skill1 is picked,
        // hitting twice for 2: 100 - 2*2 = 96.
        Host.StepUntil(() => false, 2.2f);
        Assert.Equal(96, tb.aPlayerInfomation.HP.V);
    }

    [Fact]
    public void EveryEnemyActionDoesWhatItNames()
    {
        // Three enemies, so RandomSmile and Resurrection have other targets to choose from.
        var tb = Start("e0", "e1", "e0");
        var ai = Enemy(0);
        Fire(ai, "InitiativeBlockGenerate", ";InitiativeBlockGenerate.count=3");
        // The asserted range is 1 to 3 death tiles, not exactly 3.
        Assert.InRange(tb.HowMany(TouchIcon.IconType.death), 1, 3);
        Assert.Equal("Chaos", ai.aAnimator.state);
        int deaths = tb.HowMany(TouchIcon.IconType.death);
        // The explosion costs 2 HP per death tile on the board, counted just before it fires: with
        // 3 death tiles HP goes from 100 to 94.
        Fire(ai, "BlockExplosion", ";BlockExplosion.count=9;BlockExplosion.hurt=2");
        Assert.Equal(100 - deaths * 2, tb.aPlayerInfomation.HP.V);
        // The exploded death tiles are cleared within 3 seconds.
        Assert.True(Host.StepUntil(() => Count(ti => tb.CheckCanEffect(ti) && ti.iconType == TouchIcon.IconType.death) == 0, 3));
        Fire(ai, "RandomIceLock", ";RandomIceLock.count=2;RandomIceLock.layer=3");
        Assert.Equal(2, Count(ti => ti.IceLock == 3));
        Assert.Equal("beHurt", tb.aWoman.character.state);
        Fire(ai, "Poison", ";Poison.count=2;Poison.time=1");
        Assert.Equal(2, Count(ti => ti.Poisoning));
        Fire(ai, "Burns", ";Burns.count=2;Burns.hurt=4");
        Assert.Equal(2, Count(ti => ti.ClickExplosion == 4));
        int empty = Count(ti => ti.nowState == TouchIcon.State.fullEmpty);
        Fire(ai, "Incineration", ";Incineration.count=2");
        // Incineration empties 2 more tiles on top of those already empty.
        Assert.Equal(empty + 2, Count(ti => ti.nowState == TouchIcon.State.fullEmpty));
        // Two seconds let the board settle before DeathLine writes its column.
        Host.StepUntil(() => false, 2);
        Fire(ai, "DeathLine", ";DeathLine.line=3;DeathLine.lamda=3");
        // DeathLine fills column x == 3 with at least 5 stable death tiles.
        Assert.True(Count(ti => ti.Point.x == 3 && ti.nowState == TouchIcon.State.stable && ti.iconType == TouchIcon.IconType.death) >= 5);
        Fire(ai, "fireClaw", ";fireClaw.Burns.hurt=6");
        // Nested keys reach the claw's burn. The claw's tiles satisfy y - x + 3 == 5, that is y =
        // x + 2, such as (0,2) or (1,3), and at least one of them gets a burn of 6.
        Assert.Contains(tb.TouchIconz, ti => ti.Point.y - ti.Point.x + 3 == 5 && ti.ClickExplosion == 6);
        Assert.NotNull(GameObject.Find("RedClaw(Clone)"));
        Fire(ai, "BlackView", ";BlackView.Arg=80,1,3");
        Assert.Same(tb.CanvasGame.transform, Object.FindObjectOfType<Skill_BlackView>().transform.parent);

        // ATUp raises baseAT by 5 for 1 second; within 2 seconds it is back to 0.
        Fire(ai, "ATUp", ";ATUp.up=5;ATUp.time=1");
        Assert.Equal(5, ai.aEnemyInfomation.baseAT);
        Assert.Equal("ATUp", ai.aAnimator.state);
        Assert.True(Host.StepUntil(() => ai.aEnemyInfomation.baseAT == 0, 2));
        var other = Enemy(1);
        Fire(ai, "RandomSmile", ";RandomSmile.heal=10");
        // Exactly one enemy is picked to heal; if it is not the caster, the caster plays Heal.
        var healed = tb.aEnemyzSystem.AIz.Single(e => e.aToHealAction.v > 0);
        if (healed != ai) Assert.Equal("Heal", ai.aAnimator.state);
        Assert.Equal(10, healed.aToHealAction.v);
        Assert.Equal("BeHeal", healed.aAnimator.state);
        healed.aEnemyInfomation.HP.V = 50;
        // HealA adds the stored 10: 50 becomes 60.
        healed.aToHealAction.HealA();
        Assert.Equal(60, healed.aEnemyInfomation.HP.V);

        // Killing the second enemy shrinks AIz to 2 before Resurrection brings it back at HP 100,
        // making 3 again.
        other.HurtEnemy(1000);
        Assert.True(Host.StepUntil(() => tb.aEnemyzSystem.AIz.Count == 2, 3));
        Fire(ai, "Resurrection", ";Resurrection.heal=0.5");
        Assert.Equal(3, tb.aEnemyzSystem.AIz.Count);
        Assert.Equal(100, other.aEnemyInfomation.HP.V);
        // ChangeEnemy reloads the caster as e0, so its name and its HP max of 300 follow that
        // data.
        Fire(ai, "ChangeEnemy", ";ChangeEnemy.Name=e0");
        Assert.Equal("史萊姆", ai.EnemyNameText.text);
        Assert.Equal(300, ai.aEnemyInfomation.HP.max);

        // The second Arg value becomes NeedPower, and the skill stops play while it runs.
        Fire(ai, "LRCrazy", ";LRCrazy.Arg=10,200");
        Assert.Equal(200, Object.FindObjectOfType<Skill_LRCrazy>().NeedPower);
        Assert.False(tb.Playing);
        Fire(ai, "Jiugongge");
        Assert.Same(tb.CanvasGame.transform, Object.FindObjectOfType<Skill_Jiugongge>().transform.parent);
    }

    [Fact]
    public void ResurrectionBringsBackOnlyAnEnemyThatFellAndTheBattleCanStillBeWon()
    {
        Scenes.TopSystemPrefab();
        var tb = Start("e0", "X", "e1");
        EnemyAI fell = Enemy(0), living = Enemy(1);
        fell.HurtEnemy(1000);
        // Only one of the three remains in AIz once the first has died.
        Assert.True(Host.StepUntil(() => tb.aEnemyzSystem.AIz.Count == 1, 3));
        Host.StepUntil(() => false, 0.2f); // its bar is still fading out
        Fire(living, "Resurrection");
        // The revived enemy is appended after the living one and removed from the dead list, with
        // full HP and its UI faded back in.
        Assert.Equal(new[] { living, fell }, tb.aEnemyzSystem.AIz);
        Assert.Empty(tb.aEnemyzSystem.dead);
        Assert.Equal(fell.aEnemyInfomation.HP.max, fell.aEnemyInfomation.HP.V);
        Assert.True(Host.StepUntil(() => fell.UIGroupAlpha.alpha >= 1, 1));
        // With both remaining enemies dead the battle must still end as a win, so a revived enemy
        // counts like any other.
        fell.HurtEnemy(1000);
        living.HurtEnemy(1000);
        Assert.True(Host.StepUntil(() => !tb.Playing, 3));
        Assert.Equal(Game.WinOrLose.Win, tb.PlayingGame.finalWinOrLose);
    }

    static void Use(PlayerSkill bar, int slot, CardSkill card)
    {
        // Setting CD.V to 1 charges the card fully, as the tests use it, so UseSkill is not held
        // back by its cooldown.
        bar.KeyToSkill[slot] = card;
        card.CD.V = 1;
        bar.UseSkill(slot);
    }

    [Fact]
    public void ACardOnItsKeyFiresWhenChargedAndChangesTheStats()
    {
        var tb = Start("e0");
        var bar = Object.FindObjectOfType<PlayerSkill>();
        // With HP at 50 the card's +10 is visible. It also deals -30 to the enemy, has 2 uses, and
        // clears column x 3.
        tb.aPlayerInfomation.HP.V = 50;
        var card = Card("回復", CardSkill.type.ConsumableItem, "Delete", "lineX", "3");
        card.PlayerHpChangePoint = 10;
        card.EnemyHpChangePoint = -30;
        card.count = 2;
        card.CDUpValue = 1;
        // Slot 0 is bound to the "1" key.
        bar.KeyToSkill[0] = card;
        Host.Step();
        // A fresh card is not charged: the ready overlay is off and the counter shows the 2 uses.
        Assert.False(bar.SkillButtonImagez[0].SkillCDOver.activeSelf);
        Assert.Equal("2", bar.SkillButtonImagez[0].Counter.text);
        // Pressing before it is charged does nothing but play the wrong-try sound.
        Host.Key("1", true); Host.Step(); Host.Key("1", false);
        Assert.Equal(50, tb.aPlayerInfomation.HP.V);
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.clip == null || a.clip.name == "se_wrongtry");
        // CDUpValue 1 charges it within 2 seconds, after which the ready overlay and outline come
        // on.
        Assert.True(Host.StepUntil(() => bar.SkillButtonImagez[0].SkillCDOver.activeSelf, 2));
        Assert.True(bar.SkillButtonImagez[0].GetComponent<UnityEngine.UI.Extensions.dalletroOutline>().enabled);
        // A charged press heals 50 to 60 and hurts the enemy from 300 to 270. It marks 7 tiles in
        // column 3 for cleaning with 10 damage, spends one use and empties the charge.
        Host.Key("1", true); Host.Step(); Host.Key("1", false);
        Assert.Equal(60, tb.aPlayerInfomation.HP.V);
        Assert.Equal(270, Enemy(0).aEnemyInfomation.HP.V);
        Assert.Equal(7, Count(ti => ti.Point.x == 3 && ti.nowState == TouchIcon.State.cleaning && ti.Hurt == 10));
        Assert.Equal(1, card.count);
        Assert.Equal(0, card.CD.V);
        Assert.False(bar.SkillButtonImagez[0].SkillCDOver.activeSelf);

        // With no uses left, or with Playing off, UseSkill changes nothing.
        card.count = 0;
        card.CD.V = 1;
        bar.UseSkill(0);
        Assert.Equal(60, tb.aPlayerInfomation.HP.V);
        tb.Playing = false;
        card.count = 1;
        bar.UseSkill(0);
        Assert.Equal(60, tb.aPlayerInfomation.HP.V);
        // The cooldown fill is V / max: 1 / 2 = 0.5.
        card.CD.max = 2;
        card.CD.V = 1;
        Host.Step();
        Assert.Equal(0.5f, bar.SkillButtonImagez[0].CD.fillAmount, 1);
    }

    [Fact]
    public void APermanentWornItemAppliesOnceAtStart()
    {
        Scenes.TopSystemPrefab();
        var top = TopSystem.TheTopSystem;
        var slot = Scenes.Add<ItemContainer>(top.PanelItem, "Slot");
        var item = Scenes.Add<Image>(top.PanelItem, "Ring").gameObject.AddComponent<Item>();
        item.aItemContainer = slot;
        slot.innerItem = item;
        // A permanent item worn in the first of six slots raises max HP by 50%: 100 becomes 150.
        item.Card = Card("戒指", CardSkill.type.PermanentItem);
        item.Card.PlayerMaxHpChangePercent = 0.5f;
        // The other five slots are filled with empty containers so every wear slot exists.
        top.PlayerSixWear = new[] { slot, null, null, null, null, null }.Select(s => s ?? Scenes.Add<ItemContainer>(top.PanelItem, "Empty")).ToArray();
        Host.Step();
        SkillPrefabs();
        EnemyzSystem.EnemyTeam = new[] { "e0" };
        var tb = Build();
        // DEBUGTestItem is cleared before the first step, so only the worn item is loaded into the
        // skill bar.
        Object.FindObjectOfType<PlayerSkill>().DEBUGTestItem = false;
        Host.Step();
        Assert.Equal(150, tb.aPlayerInfomation.HP.max);
        var bar = Object.FindObjectOfType<PlayerSkill>();
        item.Card.CD.V = 1;
        // Using the permanent item again does not stack its bonus; max HP stays 150.
        bar.UseSkill(0);
        Assert.Equal(150, tb.aPlayerInfomation.HP.max);
    }

    [Fact]
    public void EachSpecialTokenDoesWhatItNames()
    {
        var tb = Start("e0");
        // The enemy gets 10000 HP so no card below can end the battle.
        Enemy(0).aEnemyInfomation.HP.V = Enemy(0).aEnemyInfomation.HP.max = 10000;
        var bar = Object.FindObjectOfType<PlayerSkill>();
        // pointz takes coordinate pairs: (3,3) and (4,4) empty 2 tiles.
        Use(bar, 0, Card("a", CardSkill.type.InitiativeSkill, "Delete", "pointz", "3", "3", "4", "4"));
        Assert.Equal(2, Count(ti => ti.nowState == TouchIcon.State.fullEmpty));
        // Each card waits for the board to settle so the next count starts from a still board.
        Host.StepUntil(() => Count(ti => ti.nowState != TouchIcon.State.stable && ti.nowState != TouchIcon.State.fullEmpty) == 0, 5);
        Use(bar, 0, Card("b", CardSkill.type.InitiativeSkill, "Delete", "lineY", "0"));
        Assert.Equal(4, Count(ti => ti.nowState == TouchIcon.State.cleaning));
        Host.StepUntil(() => Count(ti => ti.nowState != TouchIcon.State.stable && ti.nowState != TouchIcon.State.fullEmpty) == 0, 5);
        // dotFlat with radius 2 cleans 7 tiles, and with radius 3 cleans 19.
        Use(bar, 0, Card("c", CardSkill.type.InitiativeSkill, "Delete", "dotFlat", "3", "3", "2"));
        Assert.Equal(7, Count(ti => ti.nowState == TouchIcon.State.cleaning));
        Host.StepUntil(() => Count(ti => ti.nowState != TouchIcon.State.stable && ti.nowState != TouchIcon.State.fullEmpty) == 0, 5);
        Use(bar, 0, Card("c", CardSkill.type.InitiativeSkill, "Delete", "dotFlat", "3", "3", "3"));
        Assert.Equal(19, Count(ti => ti.nowState == TouchIcon.State.cleaning));
        Host.StepUntil(() => Count(ti => ti.nowState != TouchIcon.State.stable && ti.nowState != TouchIcon.State.fullEmpty) == 0, 5);
        Use(bar, 0, Card("d", CardSkill.type.InitiativeSkill, "Delete", "bomb"));
        Assert.Equal(1, Count(ti => ti.nowState == TouchIcon.State.cleaning));
        Host.StepUntil(() => Count(ti => ti.nowState != TouchIcon.State.stable && ti.nowState != TouchIcon.State.fullEmpty) == 0, 5);

        // defense halves incoming attack for 1 second and plays ItemUse on the woman.
        Use(bar, 0, Card("e", CardSkill.type.InitiativeSkill, "Delete", "defense", "1", "0.5", "DrinkVoice"));
        Assert.Equal(0.5f, tb.aPlayerInfomation.DefenseAttackPercent);
        Assert.Equal("ItemUse", tb.aWoman.character.state);
        Assert.True(Host.StepUntil(() => tb.aPlayerInfomation.DefenseAttackPercent == 0, 2));
        // wait stops falling and the combo clock for 1 second, then both resume.
        Use(bar, 0, Card("f", CardSkill.type.InitiativeSkill, "wait", "1"));
        Assert.True(tb.noFall);
        Assert.False(tb.aComboSystem.CycleClock.enabled);
        Assert.True(Host.StepUntil(() => !tb.noFall, 2));
        Assert.True(tb.aComboSystem.CycleClock.enabled);

        // A fresh pattern gives ChnageTo and thief_attack a full board.
        Pattern();
        Use(bar, 0, Card("g", CardSkill.type.InitiativeSkill, "ChnageTo", "0", "3", "4"));
        Assert.True(tb.WhenChange.isPlaying);
        Host.StepUntil(() => false, 0.6f);
        // After the change animation no usable saber tiles remain.
        Assert.Equal(0, Count(ti => tb.CheckCanEffect(ti) && ti.iconType == TouchIcon.IconType.saber));
        int thieves = tb.HowMany(TouchIcon.IconType.thief);
        Use(bar, 0, Card("h", CardSkill.type.InitiativeSkill, "thief_attack", "4"));
        // thief_attack clears thieves in groups of 4, rounding down: 10 thieves clear 8.
        Assert.Equal(thieves / 4 * 4, Count(ti => ti.nowState == TouchIcon.State.cleaning));
        Assert.True(bar.ThunderBlack.activeSelf);
        Assert.Equal("Thunder", Enemy(0).aAnimator.state);
        Host.StepUntil(() => Count(ti => ti.nowState != TouchIcon.State.stable && ti.nowState != TouchIcon.State.fullEmpty) == 0, 5);

        // A death tile is planted so Purify has something to remove.
        Tile(0, 0).SetIconTypeDeath(IconTouchPerformance.ToBlockType.Wrong);
        Use(bar, 0, Card("i", CardSkill.type.InitiativeSkill, "Purify"));
        Assert.Equal(0, tb.HowMany(TouchIcon.IconType.death));
        Use(bar, 0, Card("j", CardSkill.type.InitiativeSkill, "Change", "3"));
        Assert.Equal(3, tb.EffectTouchIcon.Count);

        float hp = Enemy(0).aEnemyInfomation.HP.V;
        Use(bar, 0, Card("k", CardSkill.type.InitiativeSkill, "Claw", "BlackView", "80,1,3"));
        // The claw's damage is random, so only its range of 152 to 239 is checked.
        Assert.InRange(hp - Enemy(0).aEnemyInfomation.HP.V, 152, 239);
        Assert.Equal("Hurt1", Enemy(0).aAnimator.state);
        Assert.NotNull(Object.FindObjectOfType<Skill_BlackView>());
        Assert.NotNull(GameObject.Find("Claw(Clone)"));
        hp = Enemy(0).aEnemyInfomation.HP.V;
        Use(bar, 0, Card("l", CardSkill.type.InitiativeSkill, "FireBall"));
        // FireBall's 100 damage lands only after it travels, within 5 seconds.
        Assert.True(Host.StepUntil(() => Enemy(0).aEnemyInfomation.HP.V == hp - 100, 5));
    }

    [Fact]
    public void TheComboRisesInItsWindowAndIsLostThreeWays()
    {
        var tb = Start("e0");
        var combo = tb.aComboSystem;
        // Each click inside an open window adds to the combo: two windows with one hit each give
        // 2. Energy becomes 2, the bar 0.02 and the max 2.
        combo.SetComboInTrue();
        combo.ClickIsIn(Tile(1, 1));
        combo.SetComboInFalse();
        combo.SetComboInTrue();
        combo.ClickIsIn(Tile(2, 2));
        Assert.Equal(2, combo.Combo);
        Assert.Equal("Combo 2", combo.ComboText.text);
        Assert.Equal(2, combo.Energe);
        Assert.Equal(0.02f, tb.ComboAddBar.Value);
        Assert.Equal(2, combo.MaxCombo);
        // A second click on the same tile in the same frame changes nothing.
        combo.ClickIsIn(Tile(2, 2));
        Assert.Equal(2, combo.Combo);
        Host.Step();
        // After a step the same tile resets the combo to 0 and drops energy to 1.
        combo.ClickIsIn(Tile(2, 2));
        Assert.Equal(0, combo.Combo);
        Assert.Equal(1, combo.Energe);

        // A window that closes with no click resets the combo, even after a window that had one.
        combo.SetComboInTrue(); combo.ClickIsIn(null); combo.SetComboInFalse();
        combo.SetComboInTrue();
        combo.SetComboInFalse();
        Assert.Equal(0, combo.Combo);
        combo.SetComboInTrue(); combo.ClickIsIn(null);
        // Touching a death tile also resets the combo, while MaxCombo keeps its best of 2.
        Tile(0, 0).SetIconTypeDeath(IconTouchPerformance.ToBlockType.Wrong);
        tb.TouchOne(Tile(0, 0));
        Assert.Equal(0, combo.Combo);
        Assert.Equal(2, combo.MaxCombo);
    }

    [Fact]
    public void HintsPopUpMoveThroughTheirSlotsAndFade()
    {
        var tb = Start("e0");
        var helpers = tb.aPlayerHelperAI.aGameHelperz;
        // Three large clears, then HP falling to 19 and 15, give three hints in order.
        tb.aPlayerHelperAI.Clean(TouchIcon.IconType.saber, 20);
        tb.aPlayerHelperAI.Clean(TouchIcon.IconType.archer, 30);
        tb.aPlayerHelperAI.Clean(TouchIcon.IconType.heart, 30);
        tb.aPlayerInfomation.HP.V = 19;
        Host.Step();
        tb.aPlayerInfomation.HP.V = 15;
        Host.Step();
        // HelperCreater is left out because it is not a hint.
        System.Func<string[]> texts = () => Object.FindObjectsOfType<GameHelper>().Where(g => g != helpers.HelperCreater).Select(g => g.TalkText.text).ToArray();
        Assert.Equal(new[] { "成功製造了巨量的傷害", "致命一擊!", "米芽芽生命生命低於20%" }, texts());
        tb.aPlayerInfomation.HP.V = 25;
        Host.Step();
        tb.aPlayerInfomation.HP.V = 10;
        Host.Step();
        // A boss at 10 HP adds the weak-enemy hint as the fifth text.
        Enemy(0).boss = true;
        Enemy(0).aEnemyInfomation.HP.V = 10;
        Host.Step();
        Assert.Equal(5, texts().Length);
        Assert.Equal("史萊姆呈現非常虛弱!", texts()[4]);
        var first = Object.FindObjectsOfType<GameHelper>().First(g => g.TalkText.text == "成功製造了巨量的傷害");
        Assert.True(Host.StepUntil(() => first.PositionIndex == 3, 10));
        // The first hint moves to slot 3 and is then destroyed; Unity's null check on destroyed
        // objects makes !first true.
        Assert.True(Host.StepUntil(() => !first, 10));
    }
}

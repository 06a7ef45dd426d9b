/*
 * Starts a battle with the BattleScene helpers, opens mini-game prefabs on top of it, and checks
 * how each one pauses the table, reads keys, hurts or spares the player, and removes itself. Start
 * builds the skill prefabs, sets a one-enemy team, sets that enemy's HP, and calls Pattern after a
 * step. Open adds a prefab under the game canvas and returns its component. Press taps a key over
 * two frames. Bot replaces any earlier VirtualPlayerAI, so that only one script runs in each
 * check.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static BattleScene;

public class MiniGameTests : EngineTest
{
    GameTable2 Start()
    {
        SkillPrefabs();
        EnemyzSystem.EnemyTeam = new[] { "e0" };
        var tb = Build();
        // V and max are both set, so the enemy starts full at 10000.
        tb.aEnemyzSystem.AIz[0].aEnemyInfomation.HP.V = tb.aEnemyzSystem.AIz[0].aEnemyInfomation.HP.max = 10000;
        Host.Step();
        Pattern();
        return tb;
    }
    /// <summary>
    /// SetParent with worldPositionStays false keeps the prefab's own local layout under the
    /// canvas.
    /// </summary>
    static T Open<T>(string prefab) where T : Component
    {
        var go = scene.Add(data.GetGameObject(prefab));
        go.transform.SetParent(table.CanvasGame.transform, false);
        return go.GetComponent<T>();
    }
    static void Press(KeyCode key)
    {
        Host.Key(key, true); Host.Step(); Host.Key(key, false); Host.Step();
    }

    [Fact]
    public void JiugonggeBombsItsSquaresAndAHitCostsEightyPercent()
    {
        var tb = Start();
        var game = Open<Skill_Jiugongge>("Skill/Jiugongge");
        Host.Step();
        // While the mini-game runs, the table stops playing; it plays again once the game object
        // is gone.
        Assert.False(tb.Playing);
        Assert.True(Host.StepUntil(() => game.DangerBoxz.Count(b => b.WaitToBombIs) > 0, 2));
        Assert.True(Host.StepUntil(() => !game, 6));
        // The player starts at 100 HP, as the dodge test shows, and the hit leaves 20: a loss of
        // eighty percent.
        Assert.Equal(20, tb.aPlayerInfomation.HP.V);
        Assert.True(tb.Playing);
    }

    [Fact]
    public void JiugonggeIsSurvivedByWalkingAwayWithTheArrows()
    {
        var tb = Start();
        var game = Open<Skill_Jiugongge>("Skill/Jiugongge");
        // Moving the boxes along z changes only their depth; the position check below compares x
        // and y only.
        foreach (var box in game.DangerBoxz) box.transform.position += Vector3.forward;
        Host.Step();
        Host.Key(KeyCode.DownArrow, true);
        Host.StepUntil(() => game.PlayerY == 2 && !game.Moving, 1);
        Host.Key(KeyCode.DownArrow, false);
        Host.Key(KeyCode.LeftArrow, true);
        // StepUntil with a condition that is never true simply steps for 0.3.
        Host.StepUntil(() => false, 0.3f);
        Host.Key(KeyCode.LeftArrow, false);
        Assert.Equal(0, game.PlayerX);
        Assert.Equal(2, game.PlayerY);
        // Row 2, column 0 matches box 6, as in a grid of three per row: 2 * 3 + 0.
        Assert.Equal((Vector2)game.DangerBoxz[6].transform.position, (Vector2)game.Player.transform.position);
        Assert.True(Host.StepUntil(() => !game, 6));
        Assert.Equal(100, tb.aPlayerInfomation.HP.V);
        Assert.True(tb.Playing);
    }

    [Fact]
    public void LRCrazyIsWonByAlternatingArrowsAndClearsTheBoard()
    {
        var tb = Start();
        var crazy = Open<Skill_LRCrazy>("Skill/LRCrazy");
        crazy.SetData("10,100");
        Host.Step();
        Assert.False(tb.Playing);
        Press(KeyCode.LeftArrow);
        Press(KeyCode.LeftArrow);
        // With data "10,100", two Left presses give a power of 20, ten each.
        Assert.Equal(20, crazy.NowPower);
        Assert.True(crazy.autoRotate.rotateDegreesPerSecond.value.z > 0);
        foreach (var k in new[] { KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.LeftArrow }) Press(k);
        Assert.True(crazy.Over);
        // Winning sets every non-heart icon to cleaning with a Hurt of 10, and the player's HP is
        // unchanged.
        Assert.True(tb.TouchIconz.Where(ti => ti.iconType != TouchIcon.IconType.heart).All(ti => ti.nowState == TouchIcon.State.cleaning && ti.Hurt == 10));
        Assert.Equal(100, tb.aPlayerInfomation.HP.V);
        Assert.True(Host.StepUntil(() => !crazy, 3));
        Assert.True(tb.Playing);
    }

    [Fact]
    public void LRCrazyLostOnTimeDarkensTheScreen()
    {
        var tb = Start();
        var crazy = Open<Skill_LRCrazy>("Skill/LRCrazy");
        crazy.SetData("1,100");
        Host.Step();
        Press(KeyCode.LeftArrow);
        // With data "1,100", a single press does not win, and the game ends by itself within 3. It
        // leaves a black view with ScaleSpeed 80 and puts aWoman's character in "beHurt3".
        Assert.True(Host.StepUntil(() => !crazy, 3));
        Assert.True(tb.Playing);
        var view = Object.FindObjectOfType<Skill_BlackView>();
        Assert.Equal(80, view.GetComponent<ScaleAnimation>().ScaleSpeed);
        Assert.Equal("beHurt3", tb.aWoman.character.state);
    }

    [Fact]
    public void TheBlackViewClosesThenOpensAfterItsTime()
    {
        Start();
        var view = Open<Skill_BlackView>("Skill/BlackView");
        view.SetData("40,1,1");
        Host.Step();
        Assert.True(Host.StepUntil(() => view.transform.localScale == new Vector3(1, 1, 1), 2));
        Assert.True(view.image.enabled);
        // With data "40,1,1", the view shrinks to scale 1 with its image on, then turns the image
        // off and ends at scale 20.
        Assert.True(Host.StepUntil(() => !view.image.enabled, 3));
        Assert.Equal(new Vector3(20, 20, 1), view.transform.localScale);
    }

    [Fact]
    public void ACryDropsAtRandomAndTheHeartCatchesShotsAimedAtThePlayer()
    {
        var tb = Start();
        var cry = Scenes.Add<RropCry>(null, "RropCry");
        cry.Cry = Host.Prefab("cry");
        cry.StochasticPerTick = 0.5f;
        cry.timer.Cycle = 0.1f;
        Host.StepUntil(() => false, 3);
        // A chance of 0.5 on each 0.1 cycle over 3 gives about 30 * 0.5 = 15 drops; with the seed
        // 7 set in EngineTest, the range 5 to 25 allows for chance.
        Assert.InRange(cry.transform.childCount, 5, 25);

        tb.aPlayerInfomation.HP.V = 50;
        Tap(Group(TouchIcon.IconType.heart, Tile(4, 2), Tile(4, 3), Tile(5, 3))[0]);
        float healed = tb.aPlayerInfomation.HP.V;
        ShotToTarget shot = null;
        Assert.True(Host.StepUntil(() => (shot = Object.FindObjectsOfType<ShotToTarget>().FirstOrDefault(s => s.Target == tb.HeartTarget)) != null, 3));
        Assert.True(Host.StepUntil(() => !shot.gameObject.activeSelf, 2));
        // Tapping the heart group raises HP at once from 50 to 53; the shot sent to HeartTarget
        // then vanishes without changing HP again.
        Assert.Equal(53, healed);
        Assert.Equal(healed, tb.aPlayerInfomation.HP.V);
    }

    [Fact]
    public void TheBotRunsItsScriptOnEachTick()
    {
        var tb = Start();
        var group = Group(TouchIcon.IconType.magic, Tile(2, 2), Tile(2, 3), Tile(3, 3), Tile(3, 4));
        var bar = Object.FindObjectOfType<PlayerSkill>();
        var card = Card("雷", CardSkill.type.ConsumableItem, "Delete", "lineY", "0");
        card.count = 3;
        card.CD.V = 1;
        bar.KeyToSkill[0] = card;
        var bot = new GameObject("Bot").AddComponent<VirtualPlayerAI>();
        bot.aPlayerSkill = bar;
        bot.updater.Cycle = 100;
        // Each script line is one action, run in order on a tick.
        bot.script = "click-avoid-choas-max\nuse skill\ndance";
        Host.Step();
        Host.Step();
        Assert.All(group, ti => Assert.Equal(TouchIcon.State.cleaning, ti.nowState));
        // Using the consumable card lowers its count from 3 to 2 and sets four icons on row y = 0
        // to cleaning.
        Assert.Equal(2, card.count);
        Assert.Equal(4, tb.TouchIconz.Count(ti => ti.Point.y == 0 && ti.nowState == TouchIcon.State.cleaning));
    }

    static VirtualPlayerAI Bot(string script)
    {
        var old = Object.FindObjectOfType<VirtualPlayerAI>();
        // DestroyImmediate removes the earlier bot before the new one's two steps, so the two
        // cannot both act.
        if (old) Object.DestroyImmediate(old.gameObject);
        var bot = new GameObject("Bot").AddComponent<VirtualPlayerAI>();
        bot.aPlayerSkill = Object.FindObjectOfType<PlayerSkill>();
        bot.updater.Cycle = 100;
        bot.script = script;
        Host.Step();
        Host.Step();
        return bot;
    }

    [Fact]
    public void TheBotsCarefulLinesSkipWhatTheyShould()
    {
        var tb = Start();
        var bar = Object.FindObjectOfType<PlayerSkill>();
        var heal = Card("藥", CardSkill.type.InitiativeSkill);
        heal.PlayerHpChangePercent = 0.5f;
        var wait = Card("停", CardSkill.type.InitiativeSkill, "wait", "1");
        bar.KeyToSkill[0] = heal;
        bar.KeyToSkill[1] = wait;
        heal.CD.V = wait.CD.V = 1;
        // With HP full, the heal card stays unused (its CD is still 1), and with "-no-wait" the
        // wait card is skipped, so noFall stays off.
        var bot = Bot("use skill-no-wait-no-waste");
        Assert.Equal(1, heal.CD.V, 1);
        Assert.False(tb.noFall);
        tb.aPlayerInfomation.HP.V = 40;
        bot.updater.ToTriggerTime = 0;
        Host.Step();
        // Forcing a tick at 40 HP uses the heal: 40 plus half of 100 gives 90.
        Assert.Equal(90, tb.aPlayerInfomation.HP.V);
        Assert.False(tb.noFall);
        Bot("use skill-no-waste");
        // Without "-no-wait", the wait card is used and noFall turns on.
        Assert.True(tb.noFall);

        Pattern();
        var small = Group(TouchIcon.IconType.archer, Tile(5, 5), Tile(5, 6));
        var big = Group(TouchIcon.IconType.magic, Tile(1, 1), Tile(1, 2), Tile(2, 2));
        Bot("click-avoid-choas-wait-big");
        // With "wait-big", the two-tile archer group turns into death icons, while the three-tile
        // magic group stays stable.
        Assert.All(small, ti => Assert.Equal(TouchIcon.IconType.death, ti.iconType));
        Assert.All(big, ti => Assert.Equal(TouchIcon.State.stable, ti.nowState));
    }
}

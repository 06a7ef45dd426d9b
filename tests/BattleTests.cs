/*
 * Drives the battle scene end to end through the simulated host. Each test calls Start, which
 * stores the enemy team before Build so the scene can read it during setup, runs one frame, then
 * calls Pattern. Input comes from Host.Key, Host.Mouse and Host.mousePosition. Time moves with
 * Host.Step, or with Host.StepUntil, which reports whether its predicate became true within the
 * given seconds. The tests cover setup from map choices, tile groups and their effects, type
 * multipliers, enemy locking, pausing, board refills, win and loss flow, and timed UI.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static BattleScene;

public class BattleTests : EngineTest
{
    /// <summary>
    /// With no names given, EnemyTeam is set to null rather than to an empty array. The single
    /// Host.Step lets the built scene run its first frame before Pattern is called.
    /// </summary>
    GameTable2 Start(params string[] team)
    {
        EnemyzSystem.EnemyTeam = team.Length > 0 ? team : null;
        var tb = Build();
        Host.Step();
        Pattern();
        return tb;
    }
    /// <summary>
    /// Indexes the live enemy list, so after a death the same index names a different enemy.
    /// </summary>
    static EnemyAI Enemy(int i) { return table.aEnemyzSystem.AIz[i]; }

    [Fact]
    public void TheBattleSetsUpFromTheMapsChoices()
    {
        BackgroundSwitch.aBackground = BackgroundSwitch.Background.forest;
        // Three names yield two enemies because the "X" slot creates no enemy, and that slot's
        // container stays hidden.
        var tb = Start("e0", "X", "e1");
        Assert.True(GameObject.Find("forest").activeSelf);
        Assert.Equal("bgm_normalFight", GameObject.Find("BGM").GetComponent<AudioSource>().clip.name);
        Assert.Equal(2, tb.aEnemyzSystem.AIz.Count);
        var slime = Enemy(0);
        Assert.Equal("史萊姆", slime.EnemyNameText.text);
        Assert.Equal(300, slime.aEnemyInfomation.HP.V);
        Assert.Equal(300, slime.aEnemyInfomation.HP.max);
        Assert.Equal(TouchIcon.IconType.saber, slime.aEnemyInfomation.Attributes);
        Assert.Equal("saber", slime.AttributesShower.sprite.name);
        Assert.Equal("monster1", slime.EnemyImage.sprite.name);
        Assert.Equal(10, slime.aEnemyInfomation.TimeCycle);
        Assert.Single(slime.EnemySkillz);
        Assert.Equal("撞擊", slime.EnemySkillz[0].name);
        Assert.Equal(12, Enemy(1).aEnemyInfomation.TimeCycle);
        Assert.Null(GameObject.Find("EnemyContainer1")); // the "X" slot's container is hidden
        Assert.Empty(tb.aEnemyzSystem.dead);
        // The tile list and the seat map are both expected to hold 37 entries.
        Assert.Equal(37, tb.TouchIconz.Count);
        Assert.Equal(37, tb.PointToSeat.Count);
    }

    [Fact]
    public void AnEnemyFilesBossHpAndMagnificationsAreRead()
    {
        var tb = Start("e0");
        var ai = Enemy(0);
        // Replacing EnemyData and calling Ini again parses the enemy anew from newline-separated
        // key:value text.
        ai.EnemyData = new TextAsset("name:王\nimage:monster2\nhp:900\nboss:yes\nmagnificationAT:2\nmagnificationHeal:3\nstay:2");
        ai.Ini();
        Assert.True(ai.boss);
        Assert.Same(tb.BossHPBar, ai.HPBar);
        Assert.True(tb.BossHPBar.gameObject.activeSelf);
        Assert.Equal(900, ai.aEnemyInfomation.HP.V);
        Assert.Equal(2, ai.aEnemyInfomation.magnificationAT);
        Assert.Equal(3, ai.aEnemyInfomation.magnificationHeal);
        Assert.Equal(2, ai.aAnimator.parameters["stay"]);
        // The text has no attribute key, so Attributes stays empty. TimeCycle comes out as 20
        // although the text gives no cycle.
        Assert.Equal(TouchIcon.IconType.empty, ai.aEnemyInfomation.Attributes);
        Assert.Equal(20, ai.aEnemyInfomation.TimeCycle);
    }

    [Fact]
    public void ATapClearsAGroupWhoseShotsHitTheLockedEnemyAndTheBoardRefills()
    {
        var tb = Start("e1");
        // Forcing TurnForward makes shots fly straight, which the distance check below relies on.
        tb.aShotToEnemy.GetComponent<ShotToTarget>().aMoveType = ShotToTarget.MoveType.TurnForward;
        var group = Group(TouchIcon.IconType.saber, Tile(3, 3), Tile(3, 4), Tile(4, 4));
        Tap(group[0]);
        Assert.All(group, ti => Assert.Equal(TouchIcon.State.cleaning, ti.nowState));
        Assert.All(group, ti => Assert.Equal(10, ti.Hurt));
        Assert.Equal(3, tb.PlayingGame.Counter[TouchIcon.IconType.saber]);
        ShotToTarget shot = null;
        // The predicate assigns shot as it searches, so the first spawned shot is captured within
        // two seconds.
        Assert.True(Host.StepUntil(() => (shot = Object.FindObjectOfType<ShotToTarget>()) != null, 2));
        Vector3 from = shot.transform.position, to = shot.Target.transform.position;
        Host.Step();
        // a TurnForward shot flies straight at its target
        Assert.Equal(Vector3.Distance(from, to), Vector3.Distance(from, shot.transform.position) + Vector3.Distance(shot.transform.position, to), 3);
        var e = Enemy(0);
        // saber against magic: the player's type and the shots' are both weak, 0.7 x 0.7
        Assert.True(Host.StepUntil(() => e.aEnemyInfomation.HP.V < 200 - 3 * 10 * 0.49f + 0.01f, 5));
        // One more frame passes before the exact value is checked, so any further damage would
        // show.
        Host.Step();
        Assert.Equal(200 - 3 * 10 * 0.49f, e.aEnemyInfomation.HP.V, 2);
        // The board counts as whole when every seat holds a stable tile. The tapped tiles end as
        // fullEmpty, so none of them sits in a seat.
        Assert.True(Host.StepUntil(() => tb.PointToSeat.Values.All(s => s.On && s.On.nowState == TouchIcon.State.stable), 5));
        Assert.All(group, ti => Assert.Equal(TouchIcon.State.fullEmpty, ti.nowState));
        // The HP bar fill and the floating HurtValue react afterwards, each within its own short
        // window.
        Assert.True(Host.StepUntil(() => e.HPBar.Bar.fillAmount < 1, 1));
        Assert.True(Host.StepUntil(() => Object.FindObjectOfType<HurtValue>() != null, 2));
    }

    [Fact]
    public void ASmallGroupTurnsToDeathTilesAndADeathTileBreaksTheCombo()
    {
        var tb = Start("e0");
        // Tapping a two-tile group turns both tiles into death tiles instead of clearing them, and
        // it resets the combo.
        var pair = Group(TouchIcon.IconType.archer, Tile(2, 2), Tile(2, 3));
        tb.aComboSystem.Combo = 2;
        Tap(pair[0]);
        Assert.All(pair, ti => Assert.Equal(TouchIcon.IconType.death, ti.iconType));
        Assert.Equal(0, tb.aComboSystem.Combo);
        Assert.Equal(2, tb.PlayingGame.Counter[TouchIcon.IconType.death]);
        // The predicate always returns false, so this simply waits 1.5 seconds. The death tiles
        // remain and show the death sprite.
        Host.StepUntil(() => false, 1.5f);
        Assert.Equal(TouchIcon.IconType.death, pair[0].iconType);
        Assert.Equal("death", pair[0].GetComponent<SpriteRenderer>().sprite.name);
        // Tapping a death tile also resets the combo and plays the deathwrong clip.
        tb.aComboSystem.Combo = 2;
        Tap(pair[1]);
        Assert.Equal(0, tb.aComboSystem.Combo);
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.clip && a.clip.name == "deathwrong");
    }

    [Fact]
    public void AHeartGroupHealsThePlayer()
    {
        var tb = Start("e0");
        // HP and OldHP are both set to 50 so the heal starts from a known value.
        tb.aPlayerInfomation.HP.V = 50;
        tb.OldHP = 50;
        var hearts = Group(TouchIcon.IconType.heart, Tile(4, 2), Tile(4, 3), Tile(5, 3));
        Tap(hearts[0]);
        // the group heals once, (3 + baseHeal) x magnificationHeal
        Assert.Equal(53, tb.aPlayerInfomation.HP.V);
        // Heart tiles carry zero Hurt, unlike the 10 of attack tiles, yet they still count toward
        // the heart tally.
        Assert.All(hearts, ti => Assert.Equal(0, ti.Hurt));
        Assert.Equal(3, tb.PlayingGame.Counter[TouchIcon.IconType.heart]);
    }

    [Fact]
    public void TypeAdvantageStrengthensAndWeakensShots()
    {
        // The attacker's type comes first. Saber against archer gives 1.5, the reverse gives 0.7,
        // archer against thief gives 1.5, and heart is neutral at 1.0.
        Assert.Equal(1.5f, Battle.MorePower(TouchIcon.IconType.saber, TouchIcon.IconType.archer));
        Assert.Equal(0.7f, Battle.MorePower(TouchIcon.IconType.archer, TouchIcon.IconType.saber));
        Assert.Equal(1.5f, Battle.MorePower(TouchIcon.IconType.archer, TouchIcon.IconType.thief));
        Assert.Equal(1.0f, Battle.MorePower(TouchIcon.IconType.heart, TouchIcon.IconType.saber));
    }

    [Fact]
    public void TileEffectsIceBurnPoisonDeathPurifyAndBomb()
    {
        var tb = Start("e0");
        var ice = Tile(3, 3);
        // An ice lock of 2 absorbs two taps, losing one per tap, and the tile stays stable rather
        // than clearing.
        ice.SetIceLock(2);
        Tap(ice);
        Assert.Equal(1, ice.IceLock);
        Tap(ice);
        Assert.Equal(0, ice.IceLock);
        Assert.Equal(TouchIcon.State.stable, ice.nowState);

        var burn = Group(TouchIcon.IconType.magic, Tile(1, 1), Tile(1, 2), Tile(2, 2));
        // A burn of 7 on one tile of the tapped group costs the player 7 HP, from 100 to 93.
        burn[1].SetIconBurn(7);
        Tap(burn[0]);
        Assert.Equal(93, tb.aPlayerInfomation.HP.V);

        var poison = Tile(5, 5);
        // Poison of 1 drains one HP per tick, and each tick arrives within 1.5 seconds: 93 to 92,
        // then 91.
        poison.SetIconPoison(1);
        Assert.True(Host.StepUntil(() => tb.aPlayerInfomation.HP.V == 92, 1.5f));
        Assert.True(Host.StepUntil(() => tb.aPlayerInfomation.HP.V == 91, 1.5f));

        var skill = Tile(6, 6);
        // A death tile made with ToBlockType.Skill reverts by itself within 1.5 seconds.
        skill.SetIconTypeDeath(IconTouchPerformance.ToBlockType.Skill);
        Assert.Equal(TouchIcon.IconType.death, skill.iconType);
        Assert.True(Host.StepUntil(() => skill.iconType != TouchIcon.IconType.death, 1.5f));

        var purify = Tile(0, 0);
        // A Wrong death tile stays until it is purified. DeathPurify with 37, the board's tile
        // count, reports one changed tile through n.
        purify.SetIconTypeDeath(IconTouchPerformance.ToBlockType.Wrong);
        int n;
        tb.DeathPurify(37, out n);
        Assert.Equal(1, n);
        Assert.NotEqual(TouchIcon.IconType.death, purify.iconType);

        var bomb = Tile(0, 1);
        bomb.SetIconTypeDeath(IconTouchPerformance.ToBlockType.Wrong);
        // DeathDestroy with 5 finds the one remaining death tile. That tile leaves the stable
        // state and comes back as a non-death tile.
        tb.DeathDestroy(5, out n);
        Assert.Equal(1, n);
        Assert.True(Host.StepUntil(() => bomb.nowState != TouchIcon.State.stable, 2));
        Assert.NotEqual(TouchIcon.IconType.death, bomb.iconType);
    }

    [Fact]
    public void TheLockFollowsTheFKeyAClickAndDeath()
    {
        var tb = Start("e0", "e1", "e0");
        var system = tb.aEnemyzSystem;
        // At start the first enemy is locked and the lock tip sits on it.
        Assert.Same(Enemy(0), system.LockingEnemy);
        Assert.Equal((Vector3)Enemy(0).transform.position, system.aEnemyLockTip.transform.position);
        // Each key press is a down frame followed by an up frame. F moves the lock to the next
        // enemy.
        Host.Key("f", true); Host.Step(); Host.Key("f", false); Host.Step();
        Assert.Same(Enemy(1), system.LockingEnemy);
        Assert.Equal((Vector3)Enemy(1).transform.position, system.aEnemyLockTip.transform.position);
        Host.mousePosition = Enemy(0).transform.position;
        // A left click at an enemy's position locks that enemy.
        Host.Mouse(0, true); Host.Step(); Host.Mouse(0, false); Host.Step();
        Assert.Same(Enemy(0), system.LockingEnemy);
        // This press moves the lock to the second enemy. Killing the first enemy then shrinks the
        // list but leaves the lock where it is.
        Host.Key("f", true); Host.Step(); Host.Key("f", false); Host.Step();
        EnemyAI first = Enemy(0), second = Enemy(1), third = Enemy(2);
        first.HurtEnemy(1000);
        Host.Step();
        Assert.Equal(new[] { second, third }, system.AIz);
        Assert.Same(second, system.LockingEnemy);
        // Killing the locked enemy moves the lock to the only enemy left.
        second.HurtEnemy(1000);
        Host.Step();
        Assert.Single(system.AIz);
        Assert.Same(third, system.LockingEnemy);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        var tb = Start("e0");
        // Escape pauses: Playing turns false, timeScale goes to 0 and the pause panel shows. A
        // second press restores all three.
        Host.Key("escape", true); Host.Step(); Host.Key("escape", false); Host.Step();
        Assert.False(tb.Playing);
        Assert.Equal(0, Time.timeScale);
        Assert.True(tb.GamePausing.activeSelf);
        Assert.Equal(global::t.MyTimeState.Stop, global::t.myTimeState);
        Host.Key("escape", true); Host.Step(); Host.Key("escape", false); Host.Step();
        Assert.True(tb.Playing);
        Assert.Equal(1, Time.timeScale);
        Assert.False(tb.GamePausing.activeSelf);
    }

    [Fact]
    public void AnEmptyTopSeatRefillsFromItsColumnsPoolOncePerBuffer()
    {
        var tb = Start("e0");
        // BufferTimeLength spaces out refills. With 5, the top seat waits before its second
        // refill.
        tb.BufferTimeLength = 5;
        var top = Tile(3, 6);
        var below = Tile(3, 5);
        // Both deleted tiles become refills. On the next frame the top seat already holds below,
        // in the showing state.
        top.DirectDelete();
        below.DirectDelete();
        Host.Step();
        var seatTop = tb.PointToSeat[new HexagonPoint(3, 6)];
        Assert.Same(below, seatTop.On);
        Assert.Equal(TouchIcon.State.showing, below.nowState);
        // The refill falls into the seat under it, which leaves the top seat empty.
        Assert.True(Host.StepUntil(() => tb.PointToSeat[new HexagonPoint(3, 5)].On == below && seatTop.On == null, 3));
        // For at least one more second no second refill arrives. Then the other deleted tile, top,
        // fills the seat within five seconds.
        Host.StepUntil(() => false, 1);
        Assert.Null(seatTop.On);
        Assert.True(Host.StepUntil(() => seatTop.On == top, 5));
    }

    [Fact]
    public void KillingEveryEnemyWinsAndTheResultsCountUpThenAKeyGoesToTheMap()
    {
        Scenes.TopSystemPrefab();
        var tb = Start("e0");
        tb.aComboSystem.MaxCombo = 4;
        // Twelve magic tiles are counted so the results screen has a score to count up.
        tb.PlayingGame.Count(TouchIcon.IconType.magic, 12);
        Enemy(0).HurtEnemy(1000);
        // Killing the only enemy ends play within two seconds with a Win.
        Assert.True(Host.StepUntil(() => !tb.Playing, 2));
        Assert.Equal(Game.WinOrLose.Win, tb.PlayingGame.finalWinOrLose);
        var end = tb.PlayingGame.aEndShow;
        Assert.True(end.gameObject.activeSelf);
        Assert.Equal("Victory", tb.aWoman.character.state);
        Host.Step();
        Assert.Equal("win", end.WinOrLoseFace.sprite.name);
        Assert.Equal("Win", end.WinOrLoseText.text);
        Assert.Equal("4", end.MaxComboText.text);
        Assert.Equal(tb.PlayingGame.TimeEnd.ToString("0"), end.TimeText.text);
        // One frame into the results, the magic score sits between 0 and 12, so it is counting up.
        // The text then reaches 12, padded to four digits.
        Assert.True(end.MagicScore > 0 && end.MagicScore < 12);
        Assert.True(Host.StepUntil(() => end.MagicText.text == "0012", 1));
        // Right after a press made before the tip shows, the target reads MainMenu. Once the tip
        // is active, a press sets the target to map.
        Host.Key("a", true); Host.Step(); Host.Key("a", false);
        Assert.Equal("MainMenu", LoadingPage.GoSceneTarget);
        Assert.True(Host.StepUntil(() => end.Tip.activeSelf, 4));
        Host.Key("a", true); Host.Step(); Host.Key("a", false);
        Assert.Equal("map", LoadingPage.GoSceneTarget);
    }

    [Fact]
    public void NoHpLosesAndTheEndingGoesToItsStory()
    {
        Scenes.TopSystemPrefab();
        // With the ending flag set, losing leads to the AVG001 scene, and the story data loaded
        // for it starts with the expected prefix.
        Game.aSpecial = Game.Special.ending;
        var tb = Start("e0");
        // Damage of 1000 is more than the 100 HP, yet the HP text reads 0 against a max of 100.
        tb.HurPlayer(1000);
        Host.Step();
        Assert.False(tb.Playing);
        Assert.Equal(Game.WinOrLose.Lose, tb.PlayingGame.finalWinOrLose);
        Assert.Equal("Loss", tb.aWoman.character.state);
        Host.Step();
        Assert.Equal("lose", tb.PlayingGame.aEndShow.WinOrLoseFace.sprite.name);
        Assert.Equal("0", GameObject.Find("HPText").GetComponent<Text>().text);
        Assert.Equal("/100", GameObject.Find("MaxHPText").GetComponent<Text>().text);
        Assert.True(Host.StepUntil(() => tb.PlayingGame.aEndShow.Tip.activeSelf, 4));
        Host.Key("a", true); Host.Step(); Host.Key("a", false);
        Assert.Equal("AVG001", LoadingPage.GoSceneTarget);
        Assert.StartsWith("背景圖片", StoryScriptImporter.data3);
    }

    [Fact]
    public void AHitSwaysThePlayerAndWomanReacts()
    {
        var tb = Start("e0");
        var at = tb.sway.transform.localPosition;
        // Two frames after PlayerBeHit, the sway is enabled with RangeX 3. It then moves the
        // transform and, within a second, stops and returns it exactly to its start.
        tb.PlayerBeHit(0, 0.5f, 10);
        Host.Step();
        Host.Step();
        Assert.True(tb.sway.enabled);
        Assert.Equal(3, tb.sway.RangeX);
        Host.Step();
        Assert.NotEqual(at, tb.sway.transform.localPosition);
        Assert.True(Host.StepUntil(() => !tb.sway.enabled, 1));
        Assert.Equal(at, tb.sway.transform.localPosition);
        // A second Hurt in a row shows beHurt2 instead of beHurt.
        tb.aWoman.Hurt();
        Assert.Equal("beHurt", tb.aWoman.character.state);
        tb.aWoman.Hurt();
        Assert.Equal("beHurt2", tb.aWoman.character.state);
        // Damage of 20 from 100 leaves 80, so after a frame the bar reads 80 / 100 = 0.8.
        tb.HurPlayer(20);
        Assert.Equal(80, tb.aPlayerInfomation.HP.V);
        Host.Step();
        Assert.Equal(0.8f, GameObject.Find("PlayerHP").GetComponent<ScaleTypeBar>().Value);
    }

    [Fact]
    public void TheTimeLabelCyclesFasterAsTheBattleRunsOut()
    {
        var tb = Start("e0");
        var label = Object.FindObjectOfType<ShowTimeLableEffect>();
        // changed counts text changes as a side effect and always returns false, so StepUntil runs
        // for its full time.
        int changes = 0;
        string last = label.GetComponent<Text>().text;
        System.Func<bool> changed = () => { var now = label.GetComponent<Text>().text; if (now != last) { changes++; last = now; } return false; };
        Host.StepUntil(changed, 2);
        // Early in the battle the label changes two or three times in two seconds.
        Assert.InRange(changes, 2, 3);
        Host.StepUntil(() => false, 18);
        // Moving the end to 1.5 seconds from now makes the label change more than five times in
        // 1.2 seconds, and LessTime then reaches 0.
        tb.AGameTotalTime = Time.timeSinceLevelLoad + 1.5f;
        changes = 0;
        Host.StepUntil(changed, 1.2f);
        Assert.True(changes > 5);
        Host.StepUntil(() => tb.LessTime == 0, 1);
        Assert.Equal(0, tb.LessTime);
    }

    [Fact]
    public void ABoardWithNoTileToPickFailsInsteadOfHanging()
    {
        var tb = Start("e0");
        // With every tile fullEmpty no tile can be picked, and GetRandomTouchIcon must throw
        // UnityException rather than loop forever.
        foreach (var ti in tb.TouchIconz) ti.nowState = TouchIcon.State.fullEmpty;
        Assert.Throws<UnityException>(() => tb.GetRandomTouchIcon());
    }
}

/*
 * Builds a small map of five spots and a MapPlayer marker, then uses simulated clicks to check
 * routing, spot info, entering battles or stores, locks, and closing the map. BuildMap links the
 * spots into a graph in which spot 0 reaches spot 2 in two ways: through spot 1, or through spots
 * 3 and 4, which is longer. It also sets the marker's TargetSpot to spot 0. The first click on a
 * spot routes to it and shows its info, and a click on the spot the marker stands on sets
 * LoadingPage.GoSceneTarget to enter that spot's scene. The chapter page test uses no map.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MapTests : EngineTest
{
    /// <summary>
    /// Set by each BuildMap call and read by the tests after it.
    /// </summary>
    MapPlayer player;

    /// <summary>The map: a MapPlayer with its marker, Arch, InfomationBox and MapInfomation, and spots with
    /// colliders and sprites; a route a-b-c and a longer one a-d-e-c.</summary>
    MapSpot[] BuildMap()
    {
        Scenes.TopSystemPrefab();
        Scenes.Camera();
        var map = new GameObject("MapAll");
        player = Scenes.Add<MapPlayer>(map, "Marker");
        player.Speed = 400;
        player.Arch = Scenes.Child(map, "Arch");
        player.InfomationBox = Scenes.Child(map, "InfomationBox");
        player.WrongTry = new AudioClip { name = "wrongtry" };
        player.walkClip = new AudioClip { name = "walk" };
        var info = player.aMapInfomation = Scenes.Add<MapInfomation>(player.InfomationBox, "Info");
        info.introduction = Scenes.Add<Text>(info.gameObject, "Intro");
        info.enemy = Scenes.Add<Text>(info.gameObject, "Enemy");
        info.smallEnemy = Enumerable.Range(0, 3).Select(i => Scenes.Add<Image>(info.gameObject, "Small" + i)).ToArray();
        info.ar = info.gameObject.AddComponent<Animator>();
        // The positions give the route lengths: 0-1-2 is 100 + 100 = 200, while 0-3-4-2 is 100 +
        // about 141 + about 224, roughly 465.
        var at = new[] { new Vector2(0, 0), new Vector2(100, 0), new Vector2(200, 0), new Vector2(0, 100), new Vector2(100, 200) };
        var spots = at.Select((p, i) =>
        {
            var spot = Scenes.Add<MapSpot>(map, "spot" + i);
            spot.transform.position = p;
            spot.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(20, 20);
            spot.aSpriteRenderer = spot.gameObject.AddComponent<SpriteRenderer>();
            spot.aMapPlayer = player;
            spot.Introduction = "第" + i + "關";
            return spot;
        }).ToArray();
        // Each link is listed from both ends, so a route can be walked back the way it came, as
        // the rerouting test does.
        spots[0].Neighbor = new[] { spots[1], spots[3] };
        spots[1].Neighbor = new[] { spots[0], spots[2] };
        spots[2].Neighbor = new[] { spots[1], spots[4] };
        spots[3].Neighbor = new[] { spots[0], spots[4] };
        spots[4].Neighbor = new[] { spots[3], spots[2] };
        // The marker starts on spot 0, so the first route is computed from there.
        player.TargetSpot = spots[0];
        Host.Step();
        return spots;
    }

    /// <summary>
    /// Presses on one frame and releases on the next, so each call is one full click.
    /// </summary>
    static void Click(Vector2 at)
    {
        Host.mousePosition = at;
        Host.Mouse(0, true);
        Host.Step();
        Host.Mouse(0, false);
        Host.Step();
    }

    [Fact]
    public void TheChapterPageTurnsItsItemsOneSlotAPressAndOpensTheMap()
    {
        var page = new GameObject("Page");
        // Five items at x = 0, 100, 200, 300 and 400: one slot of 100 each.
        var items = Enumerable.Range(0, 5).Select(i => { var g = Scenes.Child(page, "item" + i); g.transform.position = new Vector3(i * 100, 0, 0); return g; }).ToArray();
        var choose = page.AddComponent<ChooseSystem>();
        choose.mz = items.ToArray();
        var handle = page.AddComponent<ChoosePageSceneHandle>();
        Host.Step();
        // Two right presses before the move finishes shift every item by two slots: items[0] goes
        // from 0 to 200, items[4] wraps from 400 to 100, and mz is rotated so its first entry is
        // items[3], now at x = 0.
        choose.RightButton();
        choose.RightButton();
        Assert.True(Host.StepUntil(() => choose.Direction == 0, 3));
        Assert.Equal(200, items[0].transform.position.x, 1);
        Assert.Equal(100, items[4].transform.position.x, 1);
        Assert.Same(items[3], choose.mz[0]);
        // One left press moves everything back one slot: items[0] from 200 to 100 and items[4]
        // from 100 to 0.
        choose.LeftButton();
        Assert.True(Host.StepUntil(() => choose.Direction == 0, 3));
        Assert.Equal(100, items[0].transform.position.x, 1);
        Assert.Equal(0, items[4].transform.position.x, 1);

        Scenes.TopSystemPrefab();
        // OpenMap raises MapUpper and sets the next scene to "map".
        handle.OpenMap();
        Assert.True(ChoosePageSceneHandle.MapUpper);
        Assert.Equal("map", LoadingPage.GoSceneTarget);
    }

    [Fact]
    public void AClickWalksTheShortestRouteAndASecondClickEntersTheBattle()
    {
        var spots = BuildMap();
        spots[2].EnemyTeam = new[] { "e0", "e1" };
        spots[2].Talk = "stage101";
        spots[2].Background = BackgroundSwitch.Background.forest;
        spots[2].Stage = "1-1";
        spots[2].SetSpecail = Game.Special.ending;
        Click(spots[2].transform.position);
        // The shorter route through spot 1 (200) is chosen over the one through spots 3 and 4
        // (about 465), and the starting spot 0 is the first target.
        Assert.Equal(new[] { spots[0], spots[1], spots[2] }, player.Targetz);
        Assert.Equal("第2關", player.aMapInfomation.introduction.text);
        // The enemy text joins a name and a space for each entry of EnemyTeam; of the three small
        // images, only as many as the team has (here two) are enabled.
        Assert.Equal("史萊姆 毒蘑菇 ", player.aMapInfomation.enemy.text);
        Assert.Equal("monstersmall001", player.aMapInfomation.smallEnemy[0].sprite.name);
        Assert.Equal("monstersmall000", player.aMapInfomation.smallEnemy[1].sprite.name);
        Assert.True(player.aMapInfomation.smallEnemy[1].enabled && !player.aMapInfomation.smallEnemy[2].enabled);
        Assert.True(Host.StepUntil(() => player.Position2D == spots[2].Position2D, 3));
        // A second click on the spot the marker stands on copies the spot's team, stage,
        // background and special into statics, sets the music and story text, and sets the next
        // scene to "game".
        Click(spots[2].transform.position);
        Assert.Equal("game", LoadingPage.GoSceneTarget);
        Assert.Equal(new[] { "e0", "e1" }, EnemyzSystem.EnemyTeam);
        Assert.Equal("1-1", GameTable2.GameStage);
        Assert.Equal(BackgroundSwitch.Background.forest, BackgroundSwitch.aBackground);
        Assert.Equal(Game.Special.ending, Game.aSpecial);
        Assert.Equal("bgm_normalFight", BGMSetter.Music);
        // data3 is loaded with text that begins with "背景圖片".
        Assert.StartsWith("背景圖片", StoryScriptImporter.data3);
    }

    [Fact]
    public void ANewClickWhileWalkingReroutesFromTheNearerSpot()
    {
        var spots = BuildMap();
        Click(spots[2].transform.position);
        // The marker is just past x = 120, between spot 1 at 100 and spot 2 at 200.
        Assert.True(Host.StepUntil(() => player.transform.position.x > 120, 2));
        Click(spots[0].transform.position);
        // The new route starts from spot 1, the spot nearer the marker, instead of from spot 2
        // ahead of it.
        Assert.Equal(new[] { spots[1], spots[0] }, player.Targetz);
        Assert.True(Host.StepUntil(() => player.Position2D == spots[0].Position2D, 3));
    }

    [Fact]
    public void LockedSpotsTheEscapeMenuAndStoresChangeWhatAClickDoes()
    {
        var spots = BuildMap();
        spots[1].LockGoto = true;
        spots[0].LockInto = true;
        spots[3].aSceneType = MapSpot.SceneType.Store;
        spots[3].Talk = "shop";
        spots[3].EnemyTeam = new[] { "X", "e1" };
        Host.Step();
        // After a step, the LockInto spot is drawn with its red channel at 0.5.
        Assert.Equal(0.5f, spots[0].aSpriteRenderer.color.r);
        Click(spots[1].transform.position);
        // A LockGoto spot gives no route and plays the wrongtry clip.
        Assert.Empty(player.Targetz);
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.clip.name == "wrongtry");
        Click(spots[0].transform.position);
        // LockInto on the spot under the marker keeps the click from changing the scene, so
        // GoSceneTarget keeps the "MainMenu" set by EngineTest.
        Assert.Equal("MainMenu", LoadingPage.GoSceneTarget);

        TopSystem.TheTopSystem.ESCOpen = true;
        // While the escape menu is open, a click on a spot gives no route.
        Click(spots[3].transform.position);
        Assert.Empty(player.Targetz);
        TopSystem.TheTopSystem.ESCOpen = false;
        Click(spots[3].transform.position);
        // A store spot shows "商店:" followed by its Talk in place of the enemy names.
        Assert.Equal("商店:shop", player.aMapInfomation.enemy.text);
        Assert.True(Host.StepUntil(() => player.Position2D == spots[3].Position2D, 3));
        Click(spots[3].transform.position);
        // Entering a store sets the scene to "mainStore" and loads story text beginning with
        // "＝遊戲＝".
        Assert.Equal("mainStore", LoadingPage.GoSceneTarget);
        Assert.StartsWith("＝遊戲＝", StoryScriptImporter.data3);

        spots[2].EnemyTeam = new[] { "X", "e1" };
        player.Look(spots[2]);
        // The entry "X" adds no name and no image, so e1 alone gives one name and one enabled
        // image.
        Assert.Equal("毒蘑菇 ", player.aMapInfomation.enemy.text);
        Assert.True(player.aMapInfomation.smallEnemy[0].enabled && !player.aMapInfomation.smallEnemy[1].enabled);
    }

    [Fact]
    public void CloseAndBackClearMapUpperAndDestroyTheMap()
    {
        BuildMap();
        var map = GameObject.Find("MapAll");
        var back = Scenes.Add<BackButton>(map, "Back");
        back.sr = back.gameObject.AddComponent<SpriteRenderer>();
        back.transform.position = new Vector3(500, 500, 0);
        back.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(50, 50);
        back.MapAll = map;
        Host.Step();
        // Away from the mouse, the back button is drawn at alpha 0.5, and at alpha 1 while
        // hovered.
        Assert.Equal(0.5f, back.sr.color.a);
        Host.mousePosition = back.transform.position;
        Host.Step();
        Assert.Equal(1, back.sr.color.a);
        ChoosePageSceneHandle.MapUpper = true;
        Click(back.transform.position);
        Assert.False(ChoosePageSceneHandle.MapUpper);
        // Clicking the back button clears MapUpper and destroys MapAll; Assert.False works on it
        // because a destroyed Unity object compares false.
        Assert.False(map);

        BuildMap();
        var close = new GameObject("Close").AddComponent<CloseMap>();
        close.MapAll = GameObject.Find("MapAll");
        ChoosePageSceneHandle.MapUpper = true;
        // Close takes effect only after the next step.
        close.Close();
        Host.Step();
        Assert.False(ChoosePageSceneHandle.MapUpper);
        Assert.Null(GameObject.Find("MapAll"));
    }
}

/*
 * Builds a battle test scene in code by creating GameObjects, adding the game's components and
 * filling their fields by hand. It wires the hex board, the enemy slots with their UI, the player,
 * the HUD, the end panel and the skill bar. Build stores the GameTable2 in the static table, which
 * SetType, Pattern and Group read, so Build must run before them. Pattern and Group then shape the
 * tile types for a test, and Tap clicks a tile by driving the mouse through Host. SkillPrefabs
 * registers the skill prefabs separately, and Card makes CardSkill values for the bar.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityStandardAssets.Utility;

/// <summary>The host's part of the "game" scene and its prefabs, built once for every battle test.</summary>
public static partial class BattleScene
{
    /// <summary>
    /// Only Build sets this, so the helpers that read it throw NullReferenceException until Build
    /// has run.
    /// </summary>
    public static GameTable2 table;

    /// <summary>
    /// Each call makes a new AudioClip with only its name set.
    /// </summary>
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }
    /// <summary>
    /// The bar's fill is an Image named Fill, added under the bar's own GameObject and stored in
    /// its Bar field.
    /// </summary>
    static ScaleTypeBar Bar(GameObject parent, string name)
    {
        var bar = Scenes.Add<ScaleTypeBar>(parent, name);
        bar.Bar = Scenes.Add<Image>(bar.gameObject, "Fill");
        return bar;
    }
    /// <summary>
    /// T must be HurtValueCreater or HealValueCreater: any other component falls to the else
    /// branch, whose cast throws InvalidCastException. The casts go through object because C# will
    /// not convert a type parameter straight to a derived class. Both kinds get the same model
    /// GameObject.
    /// </summary>
    static T Numbers<T>(GameObject parent, string name, GameObject model) where T : Component
    {
        var c = Scenes.Add<T>(parent, name);
        if (c is HurtValueCreater) ((HurtValueCreater)(object)c).Model = model; else ((HealValueCreater)(object)c).Model = model;
        return c;
    }
    /// <summary>An effect prefab: an Animator and a SpriteRenderer.</summary>
    static GameObject Effect(string name)
    {
        var fx = Host.Prefab(name);
        fx.AddComponent<SpriteRenderer>();
        fx.AddComponent<Animator>();
        return fx;
    }
    /// <summary>
    /// Both shot prefabs get this same setup. The SpeedCurve has keys at times 0 and 1, both with
    /// value 1, so it evaluates to 1 everywhere between them.
    /// </summary>
    static GameObject Shot(string name)
    {
        var prefab = Host.Prefab(name);
        var shot = prefab.AddComponent<ShotToTarget>();
        prefab.AddComponent<TrailRenderer>();
        prefab.AddComponent<CircleCollider2D>().radius = 0.1f;
        prefab.AddComponent<Rigidbody2D>();
        shot.aMoveType = ShotToTarget.MoveType.PositionIn;
        shot.Speed = 30;
        shot.SpeedCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
        return prefab;
    }
    /// <summary>
    /// This is used for the touch prototype and for every board tile alike. All twelve effect slots
    /// of IconTouchPerformance point at the one fx prefab. The performance component is added
    /// before TouchIcon so that TouchIcon.Performance can be set to it.
    /// </summary>
    static void SetUpTile(GameObject go, GameObject fx)
    {
        var sr = go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(1.6f, 1.6f);
        var perf = go.AddComponent<IconTouchPerformance>();
        perf.image = sr;
        perf.ToBlock = perf.ToClean = perf.ToPurify = perf.ToReverClean = perf.ToExplosion = perf.ToPoison = perf.toChange = perf.ToIce = perf.ToBurn = perf.deBlock = perf.deBurn = perf.Cure = fx;
        perf.iceState = new[] { new Sprite { name = "ice0" }, new Sprite { name = "ice1" }, new Sprite { name = "ice2" } };
        go.AddComponent<TouchIcon>().Performance = perf;
    }
    /// <summary>Tile (x, y) sits at (x, y - x/2) on the board, a unit apart.</summary>
    public static Vector3 Cell(int x, int y) { return new Vector3(x, y - x * 0.5f, 0); }

    /// <summary>The "game" scene: the board of 37 hex cells, three enemy slots, the player, combo, hints, the
    /// HUD, the end panel and the skill bar. The team is EnemyzSystem.EnemyTeam, as the map sets it.</summary>
    public static GameTable2 Build()
    {
        Scenes.Camera();
        var fx = Effect("fx");
        var canvas = new GameObject("CanvasGame");
        var tableGo = new GameObject("GameTable");
        table = tableGo.AddComponent<GameTable2>();
        tableGo.AddComponent<MyInput>();
        table.CanvasGame = canvas;
        table.Playing = true;
        // Seven matches the board loop below, where x and y both run from 0 to 6.
        table.RowCount = 7;
        table.InadequateToDeath = 2;
        table.AGameTotalTime = 100;
        // SetType picks a face with Imagez[(int)type], so positions 0 to 6 here must line up with
        // the IconType values. Pattern only uses types 0 to 4.
        table.Imagez = new[] { "archer", "heart", "magic", "saber", "thief", "death", "empty" }.Select(n => new Sprite { name = n }).ToArray();
        table.MakeBlock = Clip("block"); table.Clean = Clip("clean"); table.AutoClean = Clip("autoclean");
        table.DeathWrongTry = Clip("deathwrong"); table.EnemyBeAttackSound = Clip("hit");
        table.Poisoning = new Color(0, 1, 0, 1); table.Ice = new Color(0, 1, 1, 1);
        table.GamePausing = Scenes.Child(canvas, "Pausing");
        table.GamePausing.SetActive(false);
        table.WhenChange = Scenes.Add<ParticleSystem>(tableGo, "WhenChange");
        table.aShotToEnemy = Shot("shotToEnemy");
        table.aShotToPlayer = Shot("shotToPlayer");

        table.SeatzParent = Scenes.Child(tableGo, "Seatz");
        table.TouchzParent = Scenes.Child(tableGo, "Touchz");
        table.SeatPrototype = Host.Prefab("seat");
        table.SeatPrototype.AddComponent<Seat>();
        table.TouchPrototype = Host.Prefab("touch");
        SetUpTile(table.TouchPrototype, fx);
        // A cell is kept when |x - y| <= 3, which cuts two corners off the 7x7 square. Six cells
        // differ by 4, four by 5 and two by 6, so 49 - 12 = 37 remain. For example, (0, 3) is kept
        // and (0, 4) is dropped. Each tile's object is named "x,y", such as "2,5".
        for (int x = 0; x <= 6; x++)
            for (int y = 0; y <= 6; y++)
                if (System.Math.Abs(x - y) <= 3)
                {
                    var go = Scenes.Child(table.TouchzParent, x + "," + y);
                    go.transform.localPosition = Cell(x, y);
                    go.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                    SetUpTile(go, fx);
                    // Only board tiles get pointImport; the prototype's value stays at its
                    // default.
                    var ti = go.GetComponent<TouchIcon>();
                    ti.pointImport.x = x;
                    ti.pointImport.y = y;
                }

        // This one model serves every HurtValueCreater and HealValueCreater built below, for the
        // player and for each enemy.
        var hurtModel = Host.Prefab("hurtValue");
        var hv = hurtModel.AddComponent<HurtValue>();
        hv.textShower = Scenes.Add<Text>(hurtModel, "Text");
        hv.aRigidbody2D = hurtModel.AddComponent<Rigidbody2D>();
        hv.cg = hurtModel.AddComponent<CanvasGroup>();
        // Input 0 gives 20 and input 1000 gives 60. The keys have flat tangents, so Unity's curve
        // gives 40 at 500.
        hv.HurtToSize = new AnimationCurve(new Keyframe(0, 20), new Keyframe(1000, 60));

        // the player
        var player = new GameObject("Player");
        // The player stands at x = -5; the enemy containers below sit at x = 9, 12 and 15, with y
        // = 5.
        player.transform.position = new Vector3(-5, 0, 0);
        table.sway = player.AddComponent<Sway>();
        table.sway.enabled = false;
        // In this chained assignment, HP.max gets 100 and the same value is then stored in HP.V.
        table.aPlayerInfomation.HP.V = table.aPlayerInfomation.HP.max = 100;
        table.aPlayerInfomation.Attributes = TouchIcon.IconType.saber;
        table.HeartTarget = Scenes.Child(player, "Heart");
        table.HeartTarget.AddComponent<PlayerHeart>();
        table.HeartTarget.AddComponent<BoxCollider2D>();
        var woman = table.aWoman = Scenes.Add<Woman>(player, "Woman");
        woman.Source = woman.gameObject.AddComponent<AudioSource>();
        woman.character = woman.gameObject.AddComponent<Animator>();
        woman.beHurtz = new[] { Clip("hurt0"), Clip("hurt1") };
        woman.DrinkObject = woman.gameObject.AddComponent<SpriteRenderer>();
        table.HurtValueCreaterPlayer = Numbers<HurtValueCreater>(canvas, "PlayerHurt", hurtModel);
        table.HealCreaterPlayer = Numbers<HealValueCreater>(canvas, "PlayerHeal", hurtModel);

        var combo = table.aComboSystem = Scenes.Add<ComboSystem>(canvas, "Combo");
        combo.ComboText = Scenes.Add<Text>(combo.gameObject, "ComboText");
        combo.ComboAnimator = combo.gameObject.AddComponent<Animator>();
        combo.CycleClock = Scenes.Add<Animator>(combo.gameObject, "CycleClock");
        table.ComboAddBar = Bar(canvas, "ComboAddBar");
        table.BossHPBar = Bar(canvas, "BossHP");
        table.BossHPBar.gameObject.SetActive(false);

        var helper = table.aPlayerHelperAI = Scenes.Add<PlayerHelperAI>(canvas, "Helper");
        var helpers = helper.aGameHelperz = Scenes.Add<GameHelperz>(canvas, "Helperz");
        // Four spots are placed at world x = 1000, with y = 0, 50, 100 and 150 for i = 0 to 3.
        helpers.Spot = Enumerable.Range(0, 4).Select(i => { var s = Scenes.Child(helpers.gameObject, "Spot" + i).transform; s.position = new Vector3(1000, i * 50, 0); return s; }).ToArray();
        var pop = helpers.HelperCreater = Scenes.Add<GameHelper>(helpers.gameObject, "Template");
        pop.TalkText = Scenes.Add<Text>(pop.gameObject, "Talk");
        pop.aCanvasGroup = pop.gameObject.AddComponent<CanvasGroup>();
        pop.aGameHelperz = helpers;

        // the enemies
        var system = table.aEnemyzSystem = Scenes.Add<EnemyzSystem>(canvas, "Enemyz");
        system.aEnemyLockTip = Scenes.Child(canvas, "LockTip");
        system.TestData = new System.Collections.Generic.List<string> { "e0,e1" };
        // Slot i gets a container at (9 + 3i, 5, 0), an enemy at the container's origin with scale
        // 2, and its own EnemyUI under the canvas. AIz and EnemyContainer receive the slot at the
        // same index, so AIz[i] sits inside EnemyContainer[i].
        for (int i = 0; i < 3; i++)
        {
            var container = Scenes.Child(null, "EnemyContainer" + i);
            container.transform.position = new Vector3(9 + i * 3, 5, 0);
            var go = Scenes.Child(container, "Enemy" + i);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(2, 2, 1);
            var ai = go.AddComponent<EnemyAI>();
            ai.aAnimator = go.AddComponent<Animator>();
            ai.aEnemyAction = go.AddComponent<EnemyAction>();
            // EnemyAction gets the same Animator as the EnemyAI it sits beside.
            ai.aEnemyAction.aAnimator = ai.aAnimator;
            ai.EnemyImage = go.AddComponent<SpriteRenderer>();
            var ui = Scenes.Child(canvas, "EnemyUI" + i);
            ai.UIGroup = ui;
            ai.UIGroupAlpha = ui.AddComponent<CanvasGroup>();
            ai.EnemyNameText = Scenes.Add<Text>(ui, "Name");
            ai.AttributesShower = Scenes.Add<Image>(ui, "Attributes");
            ai.HPBar = Bar(ui, "HP");
            ai.aStateTextShower = Scenes.Add<StateTextShower>(ui, "State");
            ai.aStateTextShower.group = ai.aStateTextShower.gameObject.AddComponent<CanvasGroup>();
            ai.aStateTextShower.Text = Scenes.Add<Text>(ai.aStateTextShower.gameObject, "Text");
            ai.aHurtValueCreater = Numbers<HurtValueCreater>(ui, "Hurt", hurtModel);
            ai.aHealValueCreater = Numbers<HealValueCreater>(ui, "Heal", hurtModel);
            ai.aToHealAction = Scenes.Add<ToHealAction>(ui, "ToHeal");
            ai.aToHealAction.enemy = ai;
            system.AIz.Add(ai);
            system.EnemyContainer.Add(container);
        }

        // the end and the HUD
        var game = new GameObject("Game").AddComponent<Game>();
        var end = game.aEndShow = Scenes.Add<EndShow>(canvas, "EndShow");
        end.mainGame = game;
        // Each name must be a public instance field of EndShow. Type.GetField finds only public
        // members and returns null for an unknown name, so SetValue would then throw
        // NullReferenceException.
        foreach (var f in new[] { "TimeText", "ArcherText", "HeartText", "MagicText", "SaberText", "ThiefText", "MaxComboText", "WinOrLoseText" })
            typeof(EndShow).GetField(f).SetValue(end, Scenes.Add<Text>(end.gameObject, f));
        end.WinOrLoseFace = Scenes.Add<Image>(end.gameObject, "Face");
        end.WinFace = new Sprite { name = "win" };
        end.LoseFace = new Sprite { name = "lose" };
        end.Tip = Scenes.Child(end.gameObject, "Tip");
        end.Tip.SetActive(false);
        // The panel and everything built under it start hidden.
        end.gameObject.SetActive(false);
        var hud = Scenes.Add<UIControl>(canvas, "UIControl");
        hud.Table = table;
        hud.PlayerHPBar = Bar(canvas, "PlayerHP");
        hud.PlayerHPText = Scenes.Add<Text>(canvas, "HPText");
        hud.PlayerMaxHPText = Scenes.Add<Text>(canvas, "MaxHPText");
        var label = Scenes.Add<Text>(canvas, "TimeLabel").gameObject.AddComponent<ShowTimeLableEffect>();
        label.gameTable = table;
        label.lableCollection = new[] { "A", "B", "C" };

        var background = canvas.AddComponent<BackgroundSwitch>();
        // The same reflection rule as for EndShow applies: each name must be a public field of
        // BackgroundSwitch. Each background object is made inactive before it is stored.
        foreach (var b in new[] { "desert", "forest", "sky", "sky2", "hole", "yard" })
        {
            var g = Scenes.Child(canvas, b);
            g.SetActive(false);
            typeof(BackgroundSwitch).GetField(b).SetValue(background, g);
        }
        Scenes.Add<BGMSetter>(canvas, "BGM setter").useMyMusic = true;
        // The returned PlayerSkill is not kept here; the bar holds the same table built above.
        SkillBar(canvas, table);
        return table;
    }

    /// <summary>The skill prefabs, as they hold their parts: BlackView, Claw, RedClaw, FireBall, Jiugongge (nine
    /// DangerBoxes in a 3x3 grid, one quiz of two steps) and LRCrazy.</summary>
    public static void SkillPrefabs()
    {
        var bv = Host.Prefab("Skill/BlackView");
        var view = bv.AddComponent<Skill_BlackView>();
        view.image = bv.AddComponent<Image>();
        bv.AddComponent<ScaleAnimation>();
        // Claw and RedClaw are registered with no components.
        Host.Prefab("Skill/Claw");
        Host.Prefab("Skill/RedClaw");
        var fb = Host.Prefab("Skill/FireBall");
        var ball = fb.AddComponent<Skill_FireBall>();
        ball.ar = fb.AddComponent<Animator>();
        ball.soundFire = Clip("fire");
        ball.Speed = 20;

        var jg = Host.Prefab("Skill/Jiugongge");
        var game = jg.AddComponent<Skill_Jiugongge>();
        game.DangerBoxz = Enumerable.Range(0, 9).Select(i =>
        {
            var box = Scenes.Add<Image>(jg, "Box" + i).gameObject.AddComponent<DangerBox>();
            // Box i goes to column i % 3 and row i / 3, with rows running downward. For example,
            // box 5 has X = 2 and Y = 1 and sits at local (2, -1, 0).
            box.transform.localPosition = new Vector3(i % 3, -(i / 3), 0);
            box.X = i % 3;
            box.Y = i / 3;
            box.Jiugongge = game;
            box.Shadow = Scenes.Add<Animator>(box.gameObject, "Shadow").gameObject;
            return box;
        }).ToArray();
        game.Player = Scenes.Child(jg, "Player");
        game.PlayerImage = Scenes.Add<Image>(game.Player, "Image");
        game.PlayerAnimator = game.Player.AddComponent<Animator>();
        game.DeadSprite = new Sprite { name = "dead" };
        game.aBombMode = Skill_Jiugongge.BombMode.QuizPutter;
        game.PutDanger.Cycle = 0.5f;
        game.NeedQuiz = 1;
        // Writing PoZ = { ... } without new calls Add on the Quiz's existing PoZ collection, so
        // Quiz must create that collection itself or this throws. The two steps carry SetBomb {0,
        // 1} and then {4}, and NeedQuiz = 1 matches the single quiz added.
        game.Quizz.Add(new Quiz { Interval = 0.5f, PoZ = { new Quiz.Po { SetBomb = new[] { 0, 1 } }, new Quiz.Po { SetBomb = new[] { 4 } } } });

        var lr = Host.Prefab("Skill/LRCrazy");
        var crazy = lr.AddComponent<Skill_LRCrazy>();
        crazy.autoRotate = Scenes.Add<AutoMoveAndRotate>(lr, "Swirl");
        crazy.Left = Scenes.Add<Image>(lr, "Left");
        crazy.Right = Scenes.Add<Image>(lr, "Right");
        crazy.Ring = Scenes.Add<Image>(lr, "Ring");
        crazy.aImageSwitch = Scenes.Add<ImageSwitch>(lr, "Sand");
        crazy.aImageSwitch.image = crazy.aImageSwitch.gameObject.AddComponent<Image>();
        crazy.aImageSwitch.spritez = new[] { new Sprite { name = "sand0" }, new Sprite { name = "sand1" } };
        crazy.aImageSwitch.still = new Sprite { name = "still" };
        crazy.NeedKey = -1;
        crazy.AddRotateSpeed = 30;
        crazy.MinRotateZ = -720;
        crazy.MaxRotateZ = 720;
        crazy.LessTimer.Cycle = 0.5f;
    }

    /// <summary>The tile at (x, y) now.</summary>
    public static TouchIcon Tile(int x, int y) { return table.PointToSeat[new HexagonPoint(x, y)].On; }
    /// <summary>Gives the tile a type, as its face would show it.</summary>
    public static void SetType(TouchIcon ti, TouchIcon.IconType type)
    {
        ti.iconType = type;
        // The tile needs a SpriteRenderer, which SetUpTile adds; its sprite becomes the Imagez
        // entry at the type's numeric value.
        ti.GetComponent<SpriteRenderer>().sprite = table.Imagez[(int)type];
    }
    /// <summary>Fills the board with a pattern of types where no two neighbours match, except where given.</summary>
    public static void Pattern()
    {
        // Type = (x + 2y) mod 5. The neighbour offsets in Six change x + 2y by 2, 3, 1, -1, -2 and
        // -3, and none of these is a multiple of 5, so neighbours always differ. For example, (2,
        // 3) gives 8 mod 5 = 3, and its neighbour (3, 3) gives 4. The + 5 and the second % 5 keep
        // the result in 0..4 when x + 2y is negative, since C#'s % keeps the sign.
        foreach (var ti in table.TouchIconz)
            SetType(ti, (TouchIcon.IconType)(((ti.Point.x + 2 * ti.Point.y) % 5 + 5) % 5));
    }
    /// <summary>
    /// These are the six neighbour offsets (dx, dy). They match Cell's layout, where (1, 1) and
    /// (-1, -1) are neighbours but (1, -1) and (-1, 1) are not.
    /// </summary>
    static readonly int[,] Six = { { 0, 1 }, { 1, 1 }, { 1, 0 }, { -1, 0 }, { 0, -1 }, { -1, -1 } };
    /// <summary>Makes the tiles one group of the type: neighbours of that type outside it become empty tiles.</summary>
    public static TouchIcon[] Group(TouchIcon.IconType type, params TouchIcon[] tiles)
    {
        foreach (var ti in tiles) SetType(ti, type);
        // Only same-type tiles that touch a group tile are cleared, so the group cannot join a
        // larger run of its type; same-type tiles further off stay as they are. For example,
        // Group(heart, Tile(3, 3), Tile(3, 4)) with (4, 4) already heart makes (4, 4) empty, since
        // (3, 3) + (1, 1) = (4, 4).
        foreach (var other in table.TouchIconz.Where(o => o.iconType == type && !tiles.Contains(o)))
            for (int i = 0; i < 6; i++)
                if (tiles.Any(ti => ti.Point.x + Six[i, 0] == other.Point.x && ti.Point.y + Six[i, 1] == other.Point.y))
                    SetType(other, TouchIcon.IconType.empty);
        return tiles;
    }
    /// <summary>Clicks the board at the tile, through MyInput.</summary>
    public static void Tap(TouchIcon ti)
    {
        // The mouse goes to the tile's world position. The press and the release each get their
        // own Host.Step, so they fall in separate steps.
        Host.mousePosition = ti.transform.position;
        Host.Mouse(0, true);
        Host.Step();
        Host.Mouse(0, false);
        Host.Step();
    }

    /// <summary>The skill bar: a PlayerSkill with six SKillButtonImages bound to the keys 1 to 6.</summary>
    public static PlayerSkill SkillBar(GameObject parent, GameTable2 table)
    {
        var bar = Scenes.Add<PlayerSkill>(parent, "PlayerSkill");
        bar.table = table;
        bar.DEBUGTestItem = true;
        bar.ShortcutKey = new[] { "1", "2", "3", "4", "5", "6" };
        // These are six slots, one per shortcut key, and all are null until something fills them.
        bar.KeyToSkill = new CardSkill[6];
        bar.DarkCD = Color.black;
        bar.OKCD = Color.white;
        bar.ThunderBlack = Scenes.Child(parent, "ThunderBlack");
        bar.ThunderBlack.SetActive(false);
        // Each button i is an Image named "Skill" + i. Its SKillButtonImage gets the CD, Charge,
        // Counter and Over children built under that same Image.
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

    /// <summary>
    /// With no special names given, params makes special an empty array, not null. Each card gets a
    /// fresh LockFloat as its CD and a sprite named after the card.
    /// </summary>
    public static CardSkill Card(string name, CardSkill.type type = CardSkill.type.InitiativeSkill, params string[] special)
    {
        return new CardSkill { name = name, aType = type, special = special, CD = new LockFloat(), sprite = new Sprite { name = name } };
    }
}

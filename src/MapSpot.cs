/*
 * A clickable node of the world map. Clicking the spot the player is standing on loads its scene,
 * after writing its settings into static fields of other systems. Clicking any other spot asks
 * MapPlayer for a route, unless LockGoto blocks it. LockInto dims the sprite and stops the player
 * from entering.
 */
using UnityEngine;
using IO = System.IO;

public class MapSpot : DALLETROBase
{
    public MapPlayer aMapPlayer;
    public MapSpot[] Neighbor;
    public bool LockGoto, LockInto;

    public SpriteRenderer aSpriteRenderer;

    public enum SceneType
    {
        Game,
        Store
    }
    public SceneType aSceneType;
    public BackgroundSwitch.Background Background;
    public string[] EnemyTeam = new string[] { "e0" };
    public string Talk = "t0";
    public string Stage = string.Empty;
    public string BGM = "bgm_normalFight";
    [Multiline]
    public string Introduction;
    public Game.Special SetSpecail;
    Color OriginColor;
    // Use this for initialization
    void Start()
    {
        OriginColor = aSpriteRenderer.color;
    }

    // Update is called once per frame
    void Update () {
        if (LockInto)
        {
            // Color division halves all four channels, alpha included: (1, 1, 1, 1) becomes (0.5,
            // 0.5, 0.5, 0.5).
            aSpriteRenderer.color = OriginColor / 2f;

        }
        else
        {
            aSpriteRenderer.color = OriginColor;
        }

    }
    public void ShowSpotInfomation()
    {
        aMapPlayer.InfomationBox.SetActive(true);
        aMapPlayer.Look(this);
    }
    void OnMouseDown()
    {
        // Map clicks are ignored while the ESC menu is open.
        if (TopSystem.TheTopSystem.ESCOpen)
            return;

        ShowSpotInfomation();

        sound.Play(aMapPlayer.walkClip);

        aMapPlayer.Arch.transform.position = transform.position;

        // Entering needs both that this is the current target and that the player has arrived;
        // otherwise the click counts as a move request.
        if ((aMapPlayer.TargetSpot == this)  && (aMapPlayer.Position2D == aMapPlayer.TargetSpot.Position2D))
        {
            if (!LockInto)
            {
                ChoosePageSceneHandle.MapUpper = false;
                Game.aSpecial = SetSpecail;
                var lTalk = data.GetText("talkData/" + Talk);
                // A missing talk entry leaves the story text empty rather than keeping the
                // previous spot's text.
                if (lTalk)
                    StoryScriptImporter.data3 = lTalk.text;
                else
                    StoryScriptImporter.data3 = string.Empty;
                switch (aSceneType)
                {
                    case SceneType.Game:
                        {
                            // These static fields are written before scene.Go, so they already
                            // hold this spot's values when the game scene loads.
                            BackgroundSwitch.aBackground = Background;
                            EnemyzSystem.EnemyTeam = EnemyTeam;
                            GameTable2.GameStage = Stage;
                            BGMSetter.Music = BGM;
                            scene.Go("game");
                            break;
                        }
                    case SceneType.Store:
                        {
                            scene.Go("mainStore");
                            break;
                        }
                }
            }
        }
        else
        {
            if (!LockGoto)
            {
                aMapPlayer.Search(this);
            }
            else
            {
                sound.Play(aMapPlayer.WrongTry);
            }
        }
    }
}

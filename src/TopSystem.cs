/*
 * Runs a persistent top-level layer: the ESC menu on the map scene, its sub-panels, scene
 * transitions and background music calls. TheTopSystem creates the single instance on first use,
 * and Start keeps it alive across scene loads. Each frame, Update handles Escape, advances any
 * pending transition and hides the menu canvas once its closing animation ends.
 * TransitionsSceneOut and TransitionsSceneIn start a transition by clearing DontTurnScene;
 * TransitionsScene then runs every frame until it finishes and sets DontTurnScene again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TopSystem : DALLETROBase
{
    public enum TransitionsSceneState
    {
        Stable,
        TransitionsOut,
        TransitionsIn,
    }
    static TopSystem insideTheTopSystem;
    public GameObject Canvas;
    public GameObject MainPanel;
    public GameObject SaveLoadPanel;
    public GameObject ExitPanel;
    public GameObject PanelCharacter;
    public GameObject PanelItem;
    public GameObject PanelSkill;
    public GameObject PanelOption;
    public Animator AnimatorEscape;
    public Image Black;
    public float AlphaSpeed = 1;
    public bool UseDefaultAlphaTransitionsScene = true;
    public bool CanTransitionsSceneOut = false;
    public TransitionsSceneState aTransitionsSceneState;
    public bool UseAnimationTransitionsScene;
    public string AnimatorTransitionsSceneName = "clock";
    public string AnimatorTransitionsSceneNameInner = string.Empty;
    public Animator AnimatorTransitionsScene;
    public GameObject CanvasScene;
    public Image SceneImage;
    public ItemContainer[] PlayerSixWear = new ItemContainer[6];

    public bool ESCOpen;

    #region UI
    /// <summary>
    /// Lazily created from what data.GetGameObject returns for "TopSystem", added through
    /// scene.Add; later calls reuse the stored instance, and the check creates a new one once that
    /// instance is destroyed.
    /// </summary>
    public static TopSystem TheTopSystem
    {
        get
        {
            if (!insideTheTopSystem)
            {
                var aGameObj = scene.Add(data.GetGameObject("TopSystem"));
                insideTheTopSystem = aGameObj.GetComponent<TopSystem>();
                if (!insideTheTopSystem)
                {
                    print("Fatel. Errot No TopSystem In Resource.");
                }
            }
            return TopSystem.insideTheTopSystem;
        }
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnApplicationQuit()
    {
        UnityEngine.Object.DestroyImmediate(gameObject);
    }

    void Update()
    {
        if (keyboard.DownMoment["escape"])
        {
            this.Escape();
        }
        this.TransitionsScene();
        if (Canvas.activeSelf)
        {
            var aStateInfo = this.AnimatorEscape.GetCurrentAnimatorStateInfo(0);
            // The canvas goes inactive only after the closing state has played through once, so
            // the exit animation stays visible.
            if (aStateInfo.IsName("ReESCMenuShow") && aStateInfo.normalizedTime >= 1)
            {
                Canvas.SetActive(false);
            }
        }
    }

    void Escape()
    {
        // Escape toggles the menu only on the "map" scene; "game" and every other scene ignore it.
        switch (scene.Name)
        {
            case "game":
                {
                    break;
                }
            case "map":
                if (!Canvas.activeSelf)
                {
                    AnimatorEscape.CrossFade("escmovein",0);
                    Canvas.SetActive(true);
                    ESCOpen = true;
                }
                else
                {
                    CloseESCMenu();
                }
                break;
        }
    }


    void CloseESCMenu()
    {
        // The closing animation is skipped while the animator is in "ESCMenuShow", but ESCOpen is
        // cleared either way, so map clicks resume at once.
        if (!AnimatorEscape.GetCurrentAnimatorStateInfo(0).IsName("ESCMenuShow"))
        {
            AnimatorEscape.CrossFade("ReESCMenuShow", 0);
            CanvasScene.SetActive(false);
        }
        ESCOpen = false;
    }

    public void SwitchToSaveOrLoad()
    {
        SwitchToMain();
        SaveLoadPanel.SetActive(true);
    }

    public void SwitchExitTitlePage()
    {
        ExitPanel.SetActive(true);
    }
    /// <summary>
    /// Hides all six sub-panels; the Switch methods call this first so that only the panels they
    /// enable stay visible.
    /// </summary>
    public void SwitchToMain()
    {
        SaveLoadPanel.SetActive(false);
        ExitPanel.SetActive(false);
        PanelCharacter.SetActive(false);
        PanelItem.SetActive(false);
        PanelOption.SetActive(false);
        PanelSkill.SetActive(false);
    }

    public void SwitchCharacter()
    {
        SwitchToMain();
        PanelSkill.SetActive(true);
        PanelCharacter.SetActive(true);
        // Restarts the slide-in from its first frame each time the character view opens.
        AnimatorEscape.SetTime(0);
        AnimatorEscape.Play("escmovein");
    }
    public void SwitchItem()
    {
        SwitchToMain();
        PanelSkill.SetActive(true);
        PanelItem.SetActive(true);
    }
    public void SwitchOption()
    {
        SwitchToMain();
        PanelOption.SetActive(true);
    }
    public void GoPageChoose()
    {
        // Leaves the panels in the item view and closes the menu before loading, since this object
        // outlives the scene change.
        SwitchItem();
        CloseESCMenu();
        scene.Go("Page");
    }
    public void GoMainMenu()
    {
        SwitchItem();
        CloseESCMenu();
        scene.Go("MainMenu");
    }

    #endregion
    

    public void TransitionsSceneOut()
    {
        // A repeated call while already going out is ignored, so the animation is not restarted.
        if (aTransitionsSceneState == TransitionsSceneState.TransitionsOut)
        {
            return;
        }
        DontTurnScene = false;
        aTransitionsSceneState = TransitionsSceneState.TransitionsOut;
        if (UseAnimationTransitionsScene)
        {
            SceneImage.raycastTarget = true;
            CanvasScene.SetActive(true);
            AnimatorTransitionsScene.speed = 1;
            AnimatorTransitionsScene.enabled = true;
            AnimatorTransitionsScene.Play(AnimatorTransitionsSceneName);
        }
    }
    public void TransitionsSceneIn()
    {
        if (aTransitionsSceneState == TransitionsSceneState.TransitionsIn)
        {
            return;
        }
        DontTurnScene = false;
        aTransitionsSceneState = TransitionsSceneState.TransitionsIn;
        if (UseAnimationTransitionsScene)
        {
            SceneImage.raycastTarget = true;
            CanvasScene.SetActive(true);
            AnimatorTransitionsScene.enabled = true;
            AnimatorTransitionsScene.Play(AnimatorTransitionsSceneNameInner);
        }
    }

    /// <summary>
    /// True means no transition is running; it starts true, so nothing happens until one of the two
    /// transition methods is called.
    /// </summary>
    public bool DontTurnScene = true;

    void TransitionsScene()
    {
        if (DontTurnScene)
        {
            return;
        }
        // The default transition: going out, Black turns opaque at AlphaSpeed per second and then
        // the scene may load; coming in, it turns clear again and the transition ends.
        if (UseDefaultAlphaTransitionsScene && !UseAnimationTransitionsScene)
        {
            // With AlphaSpeed 1, fading from 0 to 1 takes about one second of unscaled time, so
            // setting Time.timeScale to zero does not stop it.
            float to = aTransitionsSceneState == TransitionsSceneState.TransitionsOut ? 1 : 0;
            CanvasScene.SetActive(true);
            Black.color = new Color(Black.color.r, Black.color.g, Black.color.b, Mathf.MoveTowards(Black.color.a, to, AlphaSpeed * Time.unscaledDeltaTime));
            CanTransitionsSceneOut = Black.color.a == to;
        }
        // In animation mode the block above does not run, so the transition ends only when
        // CanTransitionsSceneOut is set from outside.
        if (CanTransitionsSceneOut)
        {
            DontTurnScene = true;
            SceneImage.raycastTarget = false;
        }
        if (CanTransitionsSceneOut && aTransitionsSceneState == TransitionsSceneState.TransitionsOut)
        {
            // The flag is reset before loading, so the next transition starts from false.
            CanTransitionsSceneOut = false;
            UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingBarScene");
        }

        if (CanTransitionsSceneOut && aTransitionsSceneState == TransitionsSceneState.TransitionsIn)
        {
            CanTransitionsSceneOut = false;
        }
    }

    public void PlayBackgroundMusic(string Name)
    {
        BGM.Play(Name);
    }

    public void ClearBackgroundMusic()
    {
        BGM.StrongPlay(null);
    }
}

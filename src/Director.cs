/*
 * Drives a dialogue scene each frame from public flags. The left and right actors are sent to
 * their in or out anchors, and the three portrait images fade toward visible, half-visible or
 * hidden colors. Callers set those flags and use the public methods to change sprites, background,
 * scene and music. A background change after the first starts a scene-turn transition. When that
 * transition reports its Max state, Update either loads NewScene or swaps in the pending sprite,
 * then unlocks the talk box.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;


public class Director : DALLETROBase
{
    public Transform LeftOut,LeftIn;
    public Transform RightOut,RightIn;
    public Transform Middle,MiddleUp;
    public Actor LeftActor,RightActor,MiddleActor;
    public bool letLeftIn;
    public bool letRightIn;
    public bool letLeftTalk;
    public bool letRightTalk;
    public bool letMiddleShow;
    public bool letMiddleTalk;
    public Image MiddleImage;
    public Image LeftImage;
    public Image RightImage;
    public Color VisibleColor;
    public Color HideColor;
    public Color HalfVisibleColor;
    public SceneTurn aSceneTurn;
    public Image Background;
    public Sprite newBackground;
    public bool SceneTurning;
    public bool FirstBackground = true;
    public TalkBox aTalkbox;
    public bool JumpScene;
    public string NewScene;
    public float FadeSpeed = 1;
    void Start()
    {
    }
    void Update()
    {
        #region Actor
        // Targets are reassigned every frame, so toggling letLeftIn or letRightIn alone redirects
        // the actor to the in or out anchor.
        if (letLeftIn)
        {
            LeftActor.Target = LeftIn;
        }
        else
        {
            LeftActor.Target = LeftOut;
        }

        if (letRightIn)
        {
            RightActor.Target = RightIn;
        }
        else
        {
            RightActor.Target = RightOut;
        }
        #endregion

        // The middle portrait is hidden unless shown; when shown it is fully visible only while
        // talking, otherwise half-visible.
        if (letMiddleShow)
        {
            if (letMiddleTalk)
            {
                AlphaTo(MiddleImage, VisibleColor);
            }
            else
            {
                AlphaTo(MiddleImage, HalfVisibleColor);
            }
        }
        else
        {
            AlphaTo(MiddleImage, HideColor);
        }


        AlphaTo(LeftImage, letLeftTalk ? VisibleColor : HalfVisibleColor);
        AlphaTo(RightImage, letRightTalk ? VisibleColor : HalfVisibleColor);

        // This runs only while a turn started by ChangeBackground is active and the transition has
        // reached its Max state.
        if (SceneTurning && aSceneTurn.aState == SceneTurn.State.Max)
        {
            if (JumpScene)
            {
                SceneManager.LoadScene(NewScene);
                aTalkbox.LockNext = false;
            }
            else
            {
                Background.sprite = newBackground;
                // Sending the transition back from Max keeps this branch from running again next
                // frame, even though SceneTurning stays true.
                aSceneTurn.aState = SceneTurn.State.MaxToMin;
                aTalkbox.LockNext = false;
                aTalkbox.CheckNoLockAndGoToNextTalk();
            }
        }
    }

    void AlphaTo(Image theImage, Color toColor)
    {
        // The color moves at most FadeSpeed * t.delta per call, so a full change of alpha spreads
        // over several frames instead of jumping.
        theImage.color = EffectProccess.ColorControl
            .MoveTowards(theImage.color, toColor, FadeSpeed * t.delta);
    }

    #region SetSprite
    public void SetImage(Sprite setImage, bool isLeft, bool isRight)
    {
        if (setImage == null)
        {
            print("SetImage:無效圖片");
            return;
        }
        
        if (isLeft)
        {           
            LeftActor.SetImage(setImage);
        }

        if (isRight)
        {       
            RightActor.SetImage(setImage);
        }
    }
    public void SetMiddleImage(Sprite setImage)
    {
        if (setImage == null)
        {return;}       
        MiddleActor.SetImage(setImage);
        MiddleActor.Target = Middle;
    }
    public void SetMiddleImageUp(Sprite setImage)
    {
        if (setImage == null)
        { return; }
        MiddleActor.SetImage(setImage);
        MiddleActor.Target = MiddleUp;
    }
    #endregion

    public void ChangeBackground(Sprite newBackgroundIn)
    {       
        newBackground = newBackgroundIn;
        // The first background is shown at once and unlocks the talk box. Later ones wait in
        // newBackground until Update sees the transition peak.
        if (FirstBackground)
        {           
            Background.sprite = newBackground;
            FirstBackground = false;
            aTalkbox.LockNext = false;
        }
        else
        {            
            aSceneTurn.AlphaLerp.V = 0;
            aSceneTurn.aState = SceneTurn.State.MinToMax;
            SceneTurning = true;
        }
    }
    /// <summary>
    /// 轉場
    /// </summary>
    public void TurnScene(string NewSceneIn)
    {
        scene.Go(NewSceneIn);
    }
    public void SwitchBGM(string Name)
    {
        BGM.Play(Name);       
    }
}

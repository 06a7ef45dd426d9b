/*
 * Runs a visual-novel script one line at a time. ParseData splits StoryScript into lines, and
 * HandleLineScript splits the current line on '［' into parts. Each part is either a command
 * keyword (actors, speaker name, sprites, background, audio, scene, text alignment, waits) or text
 * for TextShower. Click, called by input or by the skip timer in Update, either finishes the
 * typing text or calls NextTalk, which bumps LinezIndex and re-enters HandleLineScript.
 * Command-only lines chain straight on; text lines stop for a click; waits set Wait until a
 * coroutine advances. Past the last line, scriptOver is invoked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AVG_v2 : MonoBehaviour
{
    /// <summary>
    /// Safe indexed read used by the "等待" command: an index outside the array gives an empty
    /// string, so a missing unit part falls through the unit switch instead of throwing.
    /// </summary>
    class MultiTextParser
    {
        public string Get(string[] source, int Index)
        {
            if (Index < 0 || Index >= source.Length)
                return string.Empty;
            return source[Index];
        }
    }
    public const bool DEBUG = false;
    public Sprite DefaltActorImage;
    public string StoryScript;
    public Text TalkerNameShower;
    public LimitText TextShower;
    /// <summary>
    /// Script lines built by ParseData; null until ParseData runs, so NextTalk and HandleLineScript
    /// need ParseData to have been called first.
    /// </summary>
    string[] linez;
    public int LinezIndex;
    /// <summary>
    /// Actor slots matched by their own name field; the entry and exit commands use slot 0 for "左"
    /// and slot 2 for "右".
    /// </summary>
    public Actor2[] Actorz;
    public Color Talking, noTalking, Hiding;
    public GameObject[] Positionz;
    public Image BackgroundImage;
    /// <summary>
    /// True while a wait command is pending; it blocks Click and keeps the end tip hidden, and
    /// WaitTime or WaitMoving clear it before advancing.
    /// </summary>
    public bool Wait;
    public GameObject EndTip;
    string[] par;

    /// <summary>
    /// Invoked when LinezIndex runs past the last line; it does nothing unless another handler is
    /// assigned.
    /// </summary>
    public System.Action scriptOver = () =>
    {

    };
    MultiTextParser aMultiTextParser = new MultiTextParser();

    

    public Trigger.Time SkipTimer;
    public bool Skiping;
    public void ParseData()
    {
        LinezIndex = 0;
        TalkerNameShower.text = string.Empty;

        // Strips "\r" so CRLF and LF scripts split alike. A line ending in "［［" is joined to the
        // next line, e.g. "A［［\nB" becomes one line "A［［B", which HandleLineScript then shows as
        // "A", a line break, "B".
        linez = StoryScript.Replace("\r", string.Empty).Replace("［［\n", "［［").Split('\n');

        HandleLineScript();
    }
    void Start()
    {
        // Base typing speed from Setting; the speed-multiplier command later scales this same
        // base, not the current value.
        TextShower.ShowOneTextPerSecond = Setting.GetSpeakSpeed();

        SkipTimer.SwitchTimeType(Trigger.Time.TimeType.AVG);
    }
    void Update()
    {
        if (!Wait)
        {
            if (TextShower.Over && !EndTip.activeSelf)
                EndTip.SetActive(true);
        }

        // Skip mode clicks on each timer trigger, so it still finishes typing first and still
        // stops while Wait is set.
        if (Skiping)
            if (SkipTimer.Trigger())
                Click();
    }

    public void ToggleSkip()
    {
        Skiping = !Skiping;
    }
    public void Click()
    {
        if (!Wait)
        {
            if (TextShower.Over)
            {
                NextTalk();
            }
            else
            {
                TextShower.ShowFullText();
            }
        }
    }
    public void NextTalk()
    {
        LinezIndex++;
        HandleLineScript();
    }
    /// <summary>
    /// Handles the line at LinezIndex. Every part goes through the switch in order: unknown parts
    /// become the shown text, and keywords act on parts around them. Example "Alice［說話": "Alice" is
    /// set as text, then "說話" marks the Alice actor as talking and names her. That clears
    /// nextLineSet, so the text is blanked and the next line is handled at once. Consecutive
    /// command lines therefore recurse through NextTalk.
    /// </summary>
    void HandleLineScript()
    {
        // Hidden at the start of every line; Update shows it again once the new text has finished
        // typing.
        EndTip.SetActive(false);
        if (LinezIndex < linez.Length)
        {
            string nextLine = linez[LinezIndex].Replace("［［","\n");
            par = nextLine.Split('［');
            string otherTarget;

            // A blank line splits into one empty part and is skipped by advancing at once.
            if (par.Length == 0 || (par.Length == 1 && nextLine.Length == 0))
            {
                NextTalk();
            }
            else
            {
                print(nextLine);
                // Stays true only if every part is plain text, or for "等待移動", which does not clear
                // it; only then does the line stop and wait for a click.
                bool nextLineSet = true;

                for (int i = 0; i < par.Length; i++)
                {
                    string command = par[i];
                    switch (command)
                    {
                        // Later text parts replace earlier ones. Names and arguments that sit next
                        // to keywords also pass through here before the blanking after the loop.
                        default:
                            TextShower.SetNewText(command);
                            break;
                        case "設定文字出現速度倍率":
                            // The part after the keyword is the multiplier, parsed with the
                            // invariant culture so "1.5" reads the same in every locale. For
                            // example, "設定文字出現速度倍率［2" doubles the base speed.
                            float v = float.Parse(par[i + 1], System.Globalization.CultureInfo.InvariantCulture);
                            TextShower.ShowOneTextPerSecond = Setting.GetSpeakSpeed() * v;
                            nextLineSet = false;
                            break;

                        // Jumps the loop to its end, so parts after "#" are ignored and the line
                        // counts as a command line, which is skipped.
                        case "#":
                            i = par.Length;
                            nextLineSet = false;
                            break;
                        case "左進場":
                            // With a name part, the left slot is renamed to par[0] before
                            // entering. "Alice［左進場" lets later lines find that actor as "Alice".
                            // The name is always taken from the first part, wherever the keyword
                            // sits.
                            if (par.Length >= 2)
                            {
                                otherTarget = par[0];
                                Actorz[0].name = otherTarget;
                            }
                            Actorz[0].Admission();
                            nextLineSet = false;
                            break;
                        case "左退場":
                            if (par.Length >= 2)
                            {
                                otherTarget = par[0];
                                Actorz[0].name = otherTarget;
                            }
                            Actorz[0].Withdrew();
                            nextLineSet = false;
                            break;
                        case "右進場":
                            // Same as the left-side commands, but for slot 2.
                            if (par.Length >= 2)
                            {
                                otherTarget = par[0];
                                Actorz[2].name = otherTarget;
                            }
                            Actorz[2].Admission();
                            nextLineSet = false;
                            break;
                        case "右退場":
                            if (par.Length >= 2)
                            {
                                otherTarget = par[0];
                                Actorz[2].name = otherTarget;
                            }
                            Actorz[2].Withdrew();
                            nextLineSet = false;
                            break;

                        case "說話":
                            // Every actor stops talking, then the one named by the first part
                            // talks. The name box shows that name even when no actor matches.
                            otherTarget = par[0];
                            for (int a = 0; a < Actorz.Length; a++)
                            {
                                Actorz[a].Talking = false;
                            }
                            Actor2 TargetActor = GetActorByName(otherTarget);
                            if (TargetActor)
                            {
                                TargetActor.Talking = true;
                            }
                            TalkerNameShower.text = otherTarget;
                            nextLineSet = false;
                            break;
                        case "文字置左":
                            TextShower.Shower.alignment = TextAnchor.UpperLeft;
                            nextLineSet = false;
                            break;
                        case "文字置中":
                            TextShower.Shower.alignment = TextAnchor.UpperCenter;
                            nextLineSet = false;
                            break;
                        case "文字置右":
                            TextShower.Shower.alignment = TextAnchor.UpperRight;
                            nextLineSet = false;
                            break;
                        case "無人說話":
                            TalkerNameShower.text = string.Empty;
                            for (int a = 0; a < Actorz.Length; a++)
                            {
                                Actorz[a].Talking = false;
                            }
                            nextLineSet = false;
                            break;
                        case "一起說話":
                            TalkerNameShower.text = string.Empty;
                            // When the keyword comes first, every slot talks and the names are the
                            // slots' actors' names.
                            if (i == 0)//全員參予
                            {
                                for (int iA = 0; iA < Actorz.Length; iA++)
                                {
                                    otherTarget = Actorz[iA].name;
                                    Actorz[iA].Talking = true;
                                    TalkerNameShower.text += otherTarget+"、";
                                }
                            }
                            else
                            {
                                // Here the parts before the keyword are names. Each matching actor
                                // talks and each name is appended with "、", e.g. "A［B［一起說話" builds
                                // "A、B、".
                                for (int iA = 0; iA < Actorz.Length; iA++)
                                {
                                    Actorz[iA].Talking = false;
                                }
                                for (int iA = 0; iA < i; iA++)
                                {
                                    otherTarget = par[iA];
                                    Actor2 TA = GetActorByName(otherTarget);
                                    if (TA)
                                    {
                                        TA.Talking = true;
                                    }
                                    TalkerNameShower.text += otherTarget + "、";
                                }
                            }
                            // Drops the trailing "、", so "A、B、" becomes "A、B".
                            TalkerNameShower.text = TalkerNameShower.text.Remove(TalkerNameShower.text.Length-1);
                            nextLineSet = false;
                            break;
                        case "音效":
                            sound.Play(par[i + 1]);
                            nextLineSet = false;
                            break;


                        case "變化立繪":

                            // Takes the next two parts as actor name and sprite path, e.g.
                            // "變化立繪［Alice［path". An unknown name changes nothing.
                            otherTarget = par[i + 1];
                            Actor2 TargetActor2 = GetActorByName(otherTarget);
                            string data_path = par[i + 2];

                            if (TargetActor2)
                                TargetActor2.SetSprite(data_path);
                            nextLineSet = false;
                            break;

                        case "正方向":
                            otherTarget = par[0];
                            Actor2 TargetActor3 = GetActorByName(otherTarget);
                            if (TargetActor3)
                            {
                                // The flip commands act on the actor named by the first part;
                                // SetAllDirty makes the image redraw with the new flip state.
                                TargetActor3.Flippable.horizontal = false;
                                TargetActor3.img.SetAllDirty();
                            }
                            nextLineSet = false;
                            break;
                        case "反方向":
                            otherTarget = par[0];
                            Actor2 TargetActor4 = GetActorByName(otherTarget);
                            if (TargetActor4)
                            {
                                TargetActor4.Flippable.horizontal = true;
                                TargetActor4.img.SetAllDirty();
                            }
                            nextLineSet = false;
                            break;
                        case "背景圖片":
                            BackgroundImage.sprite = data.GetData<Sprite>(par[i + 1]);
                            nextLineSet = false;
                            break;
                        case "背景音樂":
                            BGM.Play(par[i + 1]);
                            nextLineSet = false;
                            break;
                        case "切換場景":
                            scene.Go(par[i + 1]);
                            nextLineSet = false;
                            break;
                        case "等待":
                            // The second part after the keyword is the unit: "等待［3［秒" waits 3 s,
                            // and "等待［2［分" waits 2 × 60 = 120 s. Only these two units start a
                            // timer.
                            string Use = aMultiTextParser.Get(par, i + 2);
                            switch (Use)
                            {
                                case "秒":
                                    StartCoroutine(WaitTime(float.Parse(par[i + 1], System.Globalization.CultureInfo.InvariantCulture)));
                                    break;
                                case "分":
                                    StartCoroutine(WaitTime(float.Parse(par[i + 1], System.Globalization.CultureInfo.InvariantCulture) * 60));
                                    break;
                            }
                            nextLineSet = false;
                            Wait = true;
                            break;
                        case "等待移動":
                            // WaitMoving sets Wait before its first yield, which runs inside
                            // StartCoroutine, so the checks after the loop already see Wait set.
                            StartCoroutine(WaitMoving());
                            break;
                    }
                }

                // Command lines and waiting lines show no text.
                if (!nextLineSet || Wait)
                {
                    TextShower.SetNewText(string.Empty);
                }

                // A command-only line that is not waiting moves straight on. A waiting line is
                // advanced later by its coroutine.
                if (!nextLineSet && !Wait)
                {
                    NextTalk();
                }
            }
        }
        else
        {
            print("腳本終焉");
            scriptOver();
        }
    }

    /// <summary>
    /// Advances once after the delay. Clicks are ignored meanwhile because Wait is set.
    /// </summary>
    IEnumerator WaitTime(float time)
    {
        Wait = true;
        yield return new WaitForSeconds(time);
        Wait = false;
        NextTalk();
    }

    /// <summary>
    /// Waits a frame, so the line that started it finishes first, then delays 0.5 s for each
    /// actor found in the "Stay" state, checked once per actor, then advances.
    /// </summary>
    IEnumerator WaitMoving()
    {
        Wait = true;
        yield return null;
        for (int i = 0; i < Actorz.Length; i++)
        {
            if (Actorz[i].isStaying())
            {
                yield return new WaitForSeconds(0.5f);
            }
        }
        Wait = false;
        NextTalk();
    }

    /// <summary>
    /// Returns the first actor whose name field equals the text. If none matches, it logs the name
    /// with its length and returns null, which callers check before use.
    /// </summary>
    Actor2 GetActorByName(string name)
    {
        for (int i = 0; i < Actorz.Length; i++)
        {
            if (Actorz[i].name == name)
            {
                return Actorz[i];
            }
        }
        print("找不到 " + name + "..." + name.Length);
        return null;
    }

    /// <summary>
    /// Hides MonoBehaviour.print. It logs to the console and sends "log" to the components on this
    /// GameObject, such as AVG_v2Debug; DontRequireReceiver avoids an error when none has it.
    /// </summary>
    public void print(object obj)
    {
        Debug.Log(obj);
        SendMessage("log", obj, SendMessageOptions.DontRequireReceiver);
    }
}

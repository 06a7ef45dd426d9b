/*
 * Parses a story script into a list of Talk entries and plays them one at a time in a dialogue
 * box. Lines starting with the full-width sign either set the speaker or become hidden command
 * entries; other lines are gathered into the current speech. StartNewTalk shows an entry, logs the
 * previous one, and runs any command against the Director and the ChooseMenu. Hidden entries
 * advance at once through CheckNoLockAndGoToNextTalk, while LockNext holds the story until
 * PlayerChoose clears it. Update shows the continue arrow once the text has finished, and Space
 * advances.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using System.Text;
using System.Collections.Generic;
public class TalkBox : DALLETROBase
{
    /// <summary>
    /// Full-width sign that marks a control line and also separates its fields.
    /// </summary>
    const char sign = '＝';
    /// <summary>
    /// 向Folder抓檔案
    /// </summary>
    public TextAsset StoryScript;
    public LimitText aLimitText;
    /// <summary>
    /// 對話框箭頭
    /// </summary>
    public GameObject TalkOverTip;

    public bool WaitToNextTalk;
    public bool EndOff;
    public List<Talk> Talkz = new List<Talk>();
    public int TalkIndex;
    public Text TalkerName;
    public Director aDirector;
    public GameObject TalkText;
    public bool LockNext;
    public bool UseKeyboardToNextTalk = true;
    public static bool UseJump = false;
    public static int JumpIndex = 0;
    public OldLogManger aOldLogManger;
    public ChooseMenu aChooseMenu;
    // Use this for initialization
    IEnumerator Start()
    {
        TalkerName.text = string.Empty;
        aLimitText.Shower.text = string.Empty;
        // Splits on \n only; any \r is dealt with per line below.
        string[] linez = StoryScript.text.Split('\n');//將原本的逐字稿分段分行
        StringBuilder TalkBuffer = new StringBuilder();
        string Talker = string.Empty;
        for (int i = 0; i < linez.Length; i++)
        {
            string line = linez[i].Kill("\r");
            if (line.Length > 0)
            {
                if (line[0] == sign)//控制秀說話
                {
                    // A control line closes the speech gathered so far, so text after a speaker
                    // line belongs to that speaker. The i != 0 check only skips the first line,
                    // where the buffer is empty anyway.
                    if (i != 0)
                    {
                        if (TalkBuffer.Length != 0)
                        {
                            AddNewTalk(TalkBuffer, Talker);
                            TalkBuffer = new StringBuilder();
                        }
                    }
                    // Each pattern is anchored at the start of the line, so a marker such as ＝名＝
                    // counts only as a prefix.
                    Match m = Regex.Match(line, "^" + sign + "名" + sign);
                    Match m2 = Regex.Match(line, "^" + sign + "角色" + sign);
                    Match m3 = Regex.Match(line, "^" + sign + "遊戲" + sign);


                    // A control line that matches none of the three markers is dropped, although
                    // it has already closed the current speech.
                    if (m.Success)//控制秀誰的話
                    {

                        // The rest of the line becomes the speaker, who stays in place for every
                        // later speech until the next speaker line.
                        Talker = line.SubStringBetween(m.Index + m.Length, line.Length);
                    }
                    else if (m2.Success)
                    {
                        string Data = line.SubStringBetween(m2.Index + m2.Length, line.Length);
                        // The rest is split on the same sign; with fewer than two fields the line
                        // is dropped with a message.
                        string[] SubData = Data.Split(sign);
                        if (SubData.Length >= 2)
                        {
                            AddEvent("角色", SubData);
                        }
                        else
                        {
                            print("Wrong Data");
                        }
                    }
                    else if (m3.Success)
                    {
                        string Data = line.SubStringBetween(m3.Index + m3.Length, line.Length);
                        // For example, ＝遊戲＝背景音樂切換＝town gives SubData {背景音樂切換, town}, where the
                        // first field picks the action in StartNewTalk.
                        string[] SubData = Data.Split(sign);
                        if (SubData.Length >= 2)
                        {


                            AddEvent("遊戲", SubData);
                        }
                        else
                        {
                            print("Wrong Data");
                        }

                    }
                }
                else//沒有控制，就直接加入
                {
                    // AppendLine keeps each script line on its own line within Content, including
                    // a trailing newline.
                    TalkBuffer.AppendLine(line);
                }

            }
        }
        // Without this, text after the last control line would never become an entry.
        if (TalkBuffer.Length > 0)//加入最後一個
        {
            AddNewTalk(TalkBuffer, Talker);
            TalkBuffer = new StringBuilder();
        }
        TalkOverTip.SetActive(false);
        // Static jump fields let other code start the story at a given entry index; StartNewTalk
        // ignores an index past the end.
        if (UseJump)
        {
            TalkIndex = JumpIndex;
        }
        StartNewTalk();
        yield return new WaitForSeconds(1);
        TalkText.SetActive(true);
    }

    private void AddNewTalk(StringBuilder TalkBuffer, string Talker)
    {

        Talk aTalk = new Talk();
        aTalk.name = Talker;
        aTalk.Content = TalkBuffer.ToString();
        Talkz.Add(aTalk);
        // The logged number is the entry's index, the same value TalkIndex and JumpIndex use.
        print((Talkz.Count - 1) + ":" + aTalk.Content);
    }

    private void AddEvent(string Command, string[] SubData)
    {

        Talk aTalk = new Talk();
        // Hide marks a command entry: it shows no text, and StartNewTalk advances past it
        // immediately.
        aTalk.Hide = true;
        aTalk.Command = Command;
        aTalk.SubData = SubData;
        Talkz.Add(aTalk);
        print((Talkz.Count - 1) + ":" + aTalk.Command + string.Join(",", SubData));
    }

    // Update is called once per frame
    void Update()
    {
        // The arrow and the wait flag apply only while a later entry exists; on the last entry,
        // WaitToNextTalk is cleared every frame.
        if (aLimitText.Over && TalkIndex < Talkz.Count - 1)
        {
            TalkOverTip.SetActive(true);
            BufferWaitBlock();
        }
        else
        {
            WaitToNextTalk = false;
            TalkOverTip.SetActive(false);
        }
        if (UseKeyboardToNextTalk)
            if (keyboard.UpMoment.Space)
            {
                CheckNoLockAndGoToNextTalk();
            }
    }

    private void BufferWaitBlock()
    {
        WaitToNextTalk = true;
    }

    

    public void CheckNoLockAndGoToNextTalk()
    {
        // While locked, neither Space nor a hidden entry can move the story.
        if (LockNext == true) return;
        // On the last entry, with its text finished and EndOff set, the director and this box are
        // deactivated. The method does not return here, so the steps below still run.
        if (TalkIndex >= Talkz.Count - 1 && aLimitText.Over && EndOff)
        {
            aDirector.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }

        // A press on finished text moves on, while a press during reveal only completes the text.
        if (WaitToNextTalk)
        {


            // StartNewTalk can recurse through hidden entries, so TalkIndex may end several
            // entries further on.
            TalkIndex++;
            StartNewTalk();
            
            // Cleared after the recursion returns, overriding whatever the nested calls left in
            // the flag.
            WaitToNextTalk = false;
            TalkOverTip.SetActive(false);
        }
        else
        {
            aLimitText.ShowFullText();
        }
    }



    /// <summary>
    /// 開始新的對話，會直接顯示新的訊息，但根據該訊息的情況，將WaitToNextTalk設定true
    /// </summary>
    private void StartNewTalk()
    {
        if (TalkIndex < Talkz.Count)
        {
            Talk aTalk = Talkz[TalkIndex];
            // The outgoing speaker and text are logged before being overwritten; an all-blank
            // pair, as at the start or after a hidden entry, is skipped.
            if (TalkerName.text.Length != 0 || aLimitText.OriginText.Length != 0)
                aOldLogManger.Enqueue(TalkerName.text, aLimitText.OriginText);
            if (aTalk.Hide)
            {
                print("指令：" + aTalk.Command + " _ " + string.Join(",", aTalk.SubData));
                TalkerName.text = string.Empty;
                aLimitText.SetNewText(string.Empty);
            }
            else
            {
                TalkerName.text = aTalk.name;
                aLimitText.SetNewText(aTalk.Content);
            }
            // Ordinary speech has an empty Command and falls through to default.
            switch (aTalk.Command)
            {
                case "遊戲":
                    {
                        string W = aTalk.SubData[0];
                        print(W);
                        switch (W)
                        {
                            case "場景跳換":
                                aDirector.TurnScene(aTalk.SubData[1]);
                                break;
                            case "背景切換":
                                // Holds the story until LockNext is cleared, which within this
                                // class only PlayerChoose does.
                                LockNext = true;
                                aDirector.ChangeBackground(data.GetData<Sprite>("背景/" + aTalk.SubData[1]));
                                break;
                            case "背景音樂切換":
                                aDirector.SwitchBGM(aTalk.SubData[1]);
                                break;
                            case "選項":
                                // SubData[1] is the button count and the labels follow it, e.g. a
                                // count of 2 reads SubData[2] and SubData[3]. A script with fewer
                                // fields than the count throws here.
                                int Count = int.Parse(aTalk.SubData[1]);
                                string[] bArgz = new string[Count];
                                for (int i = 0; i < Count; i++)
                                {
                                    bArgz[i] = aTalk.SubData[2 + i];
                                }
                                aChooseMenu.SetButtonz(bArgz);
                                LockNext = true;
                                break;
                            case "選項起點":
                                {
                                    // Each branch sits between a start marker and an end marker
                                    // carrying an option number. A branch whose number differs
                                    // from PlayerChoosed is skipped.
                                    int InGood = int.Parse(aTalk.SubData[1]);

                                    if (InGood != aChooseMenu.PlayerChoosed)
                                    {
                                        print("Jump");
                                        int j = 1;//跳下一句時，因為Command是選項起點，還會Command一次"遊戲"，所以for迴圈的起始要1
                                        // The scan has no upper bound, so the script must contain
                                        // a later end marker.
                                        while (!(Talkz[TalkIndex + j].Command == "遊戲" && Talkz[TalkIndex + j].SubData[0] == "選項終點"))
                                        {
                                            j++;
                                        }
                                        //跳到選項終點
                                        TalkIndex += j;
                                        print("To " + TalkIndex);
                                    }
                                    break;
                                }

                            case "選項終點":
                                // Reached after the chosen branch has played, so the remaining
                                // branches up to the close marker are skipped the same way.
                                int InGood2 = int.Parse(aTalk.SubData[1]);
                                if (InGood2 == aChooseMenu.PlayerChoosed)
                                {
                                    print("Jump");
                                    int j = 1;
                                    while (!(Talkz[TalkIndex + j].Command == "遊戲" && Talkz[TalkIndex + j].SubData[0] == "選項關閉"))
                                    {
                                        j++;
                                    }
                                    //跳到選項關閉
                                    TalkIndex += j;
                                    print("To " + TalkIndex);
                                }
                                break;
                            // Falls through to default and does nothing; it serves only as a jump
                            // target.
                            case "選項關閉":


                            default:
                                break;

                        }
                        break;
                    }
                case "角色":
                    {
                        string V = aTalk.SubData[0];
                        // The first field names the sprite fetched through data; the second field
                        // names the action.
                        Sprite NowImage = data.GetData<Sprite>(V);
                        string Act = aTalk.SubData[1];
                        switch (Act)
                        {
                            case "左進場":
                                aDirector.letLeftIn= true;
                                // Entrance and exit differ only in the letLeftIn value; both pass
                                // the sprite with the same left-side arguments.
                                aDirector.SetImage(NowImage, true, false);
                                break;
                            case "左退場":
                                aDirector.letLeftIn = false;
                                aDirector.SetImage(NowImage, true, false);
                                break;
                            case "右退場":
                                aDirector.letRightIn = false;
                                aDirector.SetImage(NowImage, false, true);
                                break;
                            case "右進場":
                                aDirector.letRightIn = true;
                                aDirector.SetImage(NowImage, false, true);
                                break;
                            case "左":
                                aDirector.SetImage(NowImage, true, false);
                                break;
                            case "右":
                                aDirector.SetImage(NowImage, false, true);
                                break;
                            case "中上秀出":
                                aDirector.SetMiddleImageUp(NowImage);
                                aDirector.letMiddleShow = true;//是否秀出
                                aDirector.letMiddleTalk = true;
                                break;
                            case "中秀出":
                                aDirector.SetMiddleImage(NowImage);
                                aDirector.letMiddleShow = true;//是否秀出
                                aDirector.letMiddleTalk = true;
                                break;
                            case "中隱蔽":
                                aDirector.SetMiddleImage(NowImage);
                                aDirector.letMiddleShow = false;//是否秀出
                                break;
                            case "中間禁語":
                                aDirector.SetMiddleImage(NowImage);
                                aDirector.letMiddleShow = true;//是否秀出
                                aDirector.letMiddleTalk = false;
                                break;
                            case "全部退場":

                                aDirector.letLeftIn = false;
                                aDirector.letRightIn = false;
                                aDirector.letMiddleShow = false;
                                break;
                            case "雙方退場":
                                aDirector.letLeftIn = false;
                                aDirector.letRightIn = false;
                                break;
                            case "左邊說話":
                                // Clears all three talk flags first, so exactly one side is marked
                                // as talking.
                                aDirector.letLeftTalk = aDirector.letRightTalk = aDirector.letMiddleTalk = false;
                                aDirector.letLeftTalk = true;
                                break;
                            case "右邊說話":
                                aDirector.letLeftTalk = aDirector.letRightTalk = aDirector.letMiddleTalk = false;
                                aDirector.letRightTalk = true;

                                break;
                            case "全體說話":
                                aDirector.letLeftTalk = aDirector.letRightTalk = aDirector.letMiddleTalk = true;
                                break;
                            case "無人說話":
                                aDirector.letLeftTalk = aDirector.letRightTalk = aDirector.letMiddleTalk = false;
                                break;
                            case "中反轉":
                                tre.Set(aDirector.MiddleActor.transform);
                                // Negates the x scale, so applying the action twice restores the
                                // original facing.
                                tre.xLocalScale = -tre.xLocalScale;
                                break;
                            case "左反轉":
                                tre.Set(aDirector.LeftActor.transform);
                                tre.xLocalScale = -tre.xLocalScale;
                                break;
                            case "右反轉":
                                tre.Set(aDirector.RightActor.transform);
                                tre.xLocalScale = -tre.xLocalScale;
                                break;
                            default:
                                print("bug");
                                break;
                        }
                        break;
                    }
                default:
                    break;
            }
            // Commands run without waiting for input. The flag is forced so the call below
            // advances, recursing into StartNewTalk until a visible entry or a lock stops it.
            if (aTalk.Hide)
            {
                WaitToNextTalk = true;
                CheckNoLockAndGoToNextTalk();
            }
        }
    }
    /// <summary>
    /// Clears the lock and runs the same advance step as a Space press.
    /// </summary>
    public void PlayerChoose()
    {
        LockNext = false;
        CheckNoLockAndGoToNextTalk();
    }
}
/// <summary>
/// One script entry: either speech with a speaker name and Content, or, with Hide set, a command
/// whose SubData holds the fields after the command word.
/// </summary>
[System.Serializable]
public class Talk
{
    public string name = string.Empty;
    public string Content = string.Empty;
    public string Command = string.Empty;
    public bool Hide;
    public string[] SubData;
    public bool OverIs;
}

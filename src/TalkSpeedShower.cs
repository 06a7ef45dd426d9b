/*
 * Types out one randomly picked line at the rate from Setting.GetSpeakSpeedSecondType. When the
 * line is complete it holds for two seconds, then restarts from empty.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TalkSpeedShower : DALLETROBase
{
    public Text Shower;
    public string NowTalk = "今天";
    public float TalkProgress;
    public string[] Talkz = new string[] { "最喜歡色氣小妹妹", "今天天氣真好", "我想吃魚", "阿囉哈，您好嗎?" };
    // Use this for initialization
    void Start()
    {
        NowTalk = stochastic.Child<string>(Talkz);
    }

    // Update is called once per frame
    bool WaitingToClear;
    void Update()
    {
        TalkProgress += t.delta * Setting.GetSpeakSpeedSecondType();
        // Clamped to the line length so Substring below never reads past the end; e.g. a rate of 6
        // reaches 6 characters after one second.
        TalkProgress = vc.Lock(TalkProgress, 0, NowTalk.Length);
        // The flag keeps only one WaitToClear running while the full line stays shown.
        if (!WaitingToClear)
        {
            if (TalkProgress == NowTalk.Length)
            {
                StartCoroutine(WaitToClear());
            }
        }
        // The cast truncates, so each character appears only once progress passes its whole index.
        Shower.text = NowTalk.Substring(0, (int)TalkProgress);
    }
    /// <summary>
    /// 過幾秒重製文字
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitToClear()
    {
        WaitingToClear = true;
        yield return new WaitForSeconds(2);
        // Only progress resets; the same line is typed again, since NowTalk is picked once in
        // Start.
        TalkProgress = 0;
        WaitingToClear = false;
    }
}

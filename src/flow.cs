using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 流程管理(編成劇本使用)
/// </summary>
public class flow : MonoBehaviour
{
    /// <summary>
    /// 待做的工作
    /// </summary>
    public int DoingIndex = 0;
    /// <summary>
    /// 耗時
    /// </summary>
    public float WorkedTime = 0;
    /// <summary>
    /// 下個工作是否該開始
    /// </summary>
    private bool ToNextWork = false;
    /// <summary>
    /// 初次事件執行中...
    /// </summary>
    public bool InitialEvent = true;
    /// <summary>
    /// 等待做的事情
    /// </summary>
    public List<string> WaitToDo = new List<string>();
    /// <summary>
    ///   種類型
    /// 1.   |idle,無特殊要求
    /// 2.   |wait,[ template: biu1 ][ nameOrtime: 1 ]
    /// 3.1  |play_sound,[ name: biu2 ]
    /// 3.2  |play_BGM,[ name: boom ]
    /// 4.   |go,[ target: stage1 ]
    /// </summary>
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //工作沒有做完
        if (!IsAllWorkDone)
        {
            // DoWork runs at most one step per frame, so even an idle step takes one frame.
            DoWork();
        }

    }

    /// <summary>
    /// 事件做到哪了?,全部做完為真
    /// </summary>
    public bool IsAllWorkDone
    {
        get
        {
            // An index at or past the end of the list means the script is finished, and an empty
            // list is finished from the start.
            return DoingIndex >= WaitToDo.Count;
        }
    }
    /// <summary>
    /// 目前的事件字串
    /// </summary>
    public string NowWorkEvent
    {
        get
        {
            // This throws if it is read after all work is done.
            return WaitToDo[DoingIndex];
        }
    }
    /// <summary>
    /// 去做當次的事件
    /// </summary>
    public void DoWork()
    {
        //目前的事情
        string First = NowWorkEvent;
        //以半形逗號分開
        string[] SplitSymbolIndex = First.Split(',');
        //記錄下當次的整體事件字串
        string eventString = SplitSymbolIndex[0];
        // The start message is printed only on the first frame of each step.
        if (InitialEvent)
        {
            print("事件:[" + First + "] 開始執行,遊戲時間[" + t.total.ToString("0.00") + "]");
        }
        switch (eventString)
        {
            //無特殊要求
            case "idle":
                NextWork();
                break;
            //等待
            case "wait":
                //讀取出時間
                float time = float.Parse(SplitSymbolIndex[1]);
                // The step waits until WorkedTime, which is summed from t.delta, reaches the time
                // argument. The argument is read from the part after the first comma, not from a
                // named field.
                if (WorkedTime >= time)
                {
                    NextWork();
                }
                break;
            //播放聲音
            case "play_sound":
                //讀取出名稱
                string soundName = SplitSymbolIndex[1];
                sound.Play(soundName);
                NextWork();
                break;
            //播放背景音樂
            case "play_BGM":
                //讀取出名稱
                string BGMName = SplitSymbolIndex[1];
                BGM.Play(BGMName);
                NextWork();
                break;
            //移動場景，只允許最後一項事件
            case "go":
                //讀取出目標
                string target = SplitSymbolIndex[1];
                // go never calls NextWork, so the flow stays on this step and calls scene.Go again
                // every frame until the scene changes.
                scene.Go(target);
                break;
            default:
                // An unknown command word throws, which stops the script at that step.
                throw new ExceptionDALLETRO(ExceptionDALLETRO.ErrorType.Exceed);
        }
        //需要檢查下一個事件
        if (ToNextWork)
        {
            // The step advances only after the switch has finished, so NextWork and the advance
            // happen in the same frame. WorkedTime is cleared for the next step.
            print("事件:[" + NowWorkEvent + "] 已經結束,遊戲時間[" + t.total.ToString("0.0") + "]"+",事件耗時["+WorkedTime.ToString("0.00")+"]");
            DoingIndex += 1;
            WorkedTime = 0;
            InitialEvent = true;
            ToNextWork = false;
        }
        else
        {
            // Time is added only while the step is still running, so wait counts frames after the
            // first one.
            WorkedTime += t.delta;
            InitialEvent = false;
        }
    }
    /// <summary>
    /// 準備換下個工作
    /// </summary>
    public void NextWork()
    {
        ToNextWork = true;
    }

}

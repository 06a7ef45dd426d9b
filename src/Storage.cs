/*
 * Mirrors f's save settings and counters in inspector fields.
 */
using UnityEngine;

/// <summary>
/// 顯示並設定存檔控制的狀態
/// </summary>
public class Storage : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

        writeInTimeSave = InTimeSave = f.InTimeSave;
        writeDebugMode = DebugMode = f.DebugMode;
        SaveCount = f.SaveCount;
        LoadCount = f.LoadCount;
    }

    // Update is called once per frame
    void Update()
    {
        // The write fields are the inputs: each frame they are pushed into f and copied back, so
        // direct edits to InTimeSave or DebugMode are overwritten.
        InTimeSave = f.InTimeSave = writeInTimeSave;
        DebugMode = f.DebugMode = writeDebugMode;
        SaveCount = f.SaveCount;
        LoadCount = f.LoadCount;
    }
    public bool InTimeSave = true;
    public bool DebugMode;
    public int SaveCount;
    public int LoadCount;
    public bool writeInTimeSave = true;
    public bool writeDebugMode;
}

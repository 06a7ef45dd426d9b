/*
 * Keeps one SaveData instance under the key "main": on first use of the class it is loaded from f
 * if that key exists, otherwise created empty, and Save writes it back.
 */
using UnityEngine;

public static class MainSave
{
    /// <summary>
    /// 會寫入本地端儲存的數據
    /// </summary>
    public static SaveData mainSaveData;
    static MainSave()
    {
        if (f.isExit("main"))
        {
            mainSaveData = f.LoadData<SaveData>("main");
        }
        else
        {
            mainSaveData = new SaveData();
        }
    }

    public static void Save()
    {
        f.SaveData("main", mainSaveData);
    }
    /// <summary>
    /// 存取本次資訊
    /// </summary>
    public class SaveData
    {
        
    }
}

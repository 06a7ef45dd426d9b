/*
 * Wraps PlayerPrefs for typed saving and loading under string keys, with generic data turned into
 * strings by DataConvert. Each Save method sets the value, flushes only while InTimeSave is true,
 * and logs and counts when DebugMode is on; Load methods log and count the same way. The four book
 * classes give indexer access to the same store without logging or counting, through shared static
 * instances. StorageData subclasses copy a GameObject's transform into fields and back.
 */
using UnityEngine;
/// <summary>
/// PP儲存
/// </summary>
public static class f
{
    #region 儲存控制
    /// <summary>
    /// 儲存存檔時要不要真的儲存，關閉就不會儲存，會較省系統資源
    /// </summary>
    public static bool InTimeSave = true;
    /// <summary>
    /// 開除錯模式，會在最大程度上顯示對我們有用的數據
    /// </summary>
    public static bool DebugMode = false;
    /// <summary>
    /// Counts only while DebugMode is on, so SaveCount keeps its last value while debugging is off.
    /// </summary>
    private static void SavePlus()
    {
        if (DebugMode == true)
        {
            SaveCount++;
        }
    }
    private static void LoadPlus()
    {
        if (DebugMode == true)
        {
            LoadCount++;
        }
    }
    /// <summary>
    /// Only the Save and Load methods change these; books, deletes and isExit leave them unchanged.
    /// </summary>
    public static int SaveCount { get; private set; }
    public static int LoadCount { get; private set; }
    /// <summary>
    /// 顯示 除錯資訊
    /// </summary>
    /// <param name="Info"></param>
    private static void ShowDebugInfo(string Info)
    {
        if (DebugMode == true)
            UnityEngine.Debug.Log(Info);
    }
    /// <summary>
    /// Flushes regardless of InTimeSave, for use when automatic flushing is turned off.
    /// </summary>
    public static void HandSave()
    {
        PlayerPrefs.Save();
    }
    /// <summary>
    /// With InTimeSave off, values are still set in PlayerPrefs; only the explicit PlayerPrefs.Save
    /// call is skipped.
    /// </summary>
    private static void RealSave()
    {
        if (InTimeSave == true)
            PlayerPrefs.Save();
    }
    #endregion
    #region 儲存電腦值
    /// <summary>
    /// 我無論如何都要存
    /// </summary>
    /// <param name="Name"></param>
    /// <param name="Value"></param>
    public static void SaveBool(string Name, bool Value)
    {
        // Stored as an int, 1 for true and 0 for false, so it shares the int slot of the same key.
        PlayerPrefs.SetInt(Name, Value == true ? 1 : 0);
        //不可紅利存檔
        RealSave();
        ShowDebugInfo("Save>" + Name + ">" + Value);
        SavePlus();
    }
    /// <summary>
    /// 我無論如何都要存
    /// </summary>
    /// <param name="Name"></param>
    /// <param name="Value"></param>
    public static void SaveString(string Name, string Value)
    {
        PlayerPrefs.SetString(Name, Value);
        RealSave();
        ShowDebugInfo("Save>" + Name + ">" + Value);
        SavePlus();
    }
    /// <summary>
    /// 我無論如何都要存
    /// </summary>
    /// <param name="Name"></param>
    /// <param name="Value"></param>
    public static void SaveInt(string Name, int Value)
    {
        PlayerPrefs.SetInt(Name, Value);
        RealSave();
        ShowDebugInfo("Save>" + Name + ">" + Value);
        SavePlus();
    }
    /// <summary>
    /// 我無論如何都要存
    /// </summary>
    /// <param name="Name"></param>
    /// <param name="Value"></param>
    public static void SaveFloat(string Name, float Value)
    {
        PlayerPrefs.SetFloat(Name, Value);
        RealSave();
        ShowDebugInfo("Save>" + Name + ">" + Value);
        SavePlus();
    }
    /// <summary>
    /// 我可以讀出那些存檔
    /// </summary>
    public static bool LoadBool(string Name)
    {
        // Any nonzero int reads as true; a missing key yields 0 and so false.
        var Out = PlayerPrefs.GetInt(Name) == 0 ? false : true;
        ShowDebugInfo("Load>" + Name + ">" + Out);
        LoadPlus();
        return Out;
    }
    /// <summary>
    /// 我可以讀出那些存檔
    /// </summary>
    public static string LoadString(string Name)
    {
        var Out = PlayerPrefs.GetString(Name);
        ShowDebugInfo("Load>" + Name + ">" + Out);
        LoadPlus();
        return Out;
    }
    /// <summary>
    /// 我可以讀出那些存檔
    /// </summary>
    public static int LoadInt(string Name)
    {
        var Out = PlayerPrefs.GetInt(Name);
        ShowDebugInfo("Load>" + Name + ">" + Out);
        LoadPlus();
        return Out;
    }
    /// <summary>
    /// 我可以讀出那些存檔
    /// </summary>
    public static float LoadFloat(string Name)
    {
        var Out = PlayerPrefs.GetFloat(Name);
        ShowDebugInfo("Load>" + Name + ">" + Out);
        LoadPlus();
        return Out;
    }
    /// <summary>
    /// 我會刪除標籤為 Name 的存檔 
    /// </summary>
    public static void DeleteByName(string Name)
    {
        // Deletion neither flushes nor counts.
        ShowDebugInfo("Delete>" + Name);
        PlayerPrefs.DeleteKey(Name);
    }
    /// <summary>
    /// 我會刪除所有存檔
    /// </summary>
    public static void DeleteAll()
    {
        ShowDebugInfo("Delete All");
        PlayerPrefs.DeleteAll();
    }
    /// <summary>
    /// 我告訴你存檔是否存在的結果
    /// </summary>
    public static bool isExit(string Name)
    {
        // Only logs and reports presence; it does not count as a load.
        var Out = PlayerPrefs.HasKey(Name);
        ShowDebugInfo(Name + (Out == true ? ("存在") : ("不存在")));
        return Out;
    }
    /// <summary>
    /// 我會以XML格式存檔
    /// </summary>
    /// <typeparam name="T">指定你的資料類型，我會根據你資料類型進行XML轉換</typeparam>
    /// <param name="Name">你的標籤名稱</param>
    /// <param name="Data">要被XML的資料</param>
    public static void SaveData<T>(string Name, T Data)
    {
        // The converted string is saved through SaveString, so it flushes, logs and counts like
        // any string save.
        string XmlString = DataConvert.DataToString(Data);
        SaveString(Name, XmlString);
    }
    /// <summary>
    /// 我會以XML格式讀檔
    /// </summary>
    /// <typeparam name="T">指定你的資料類型，我會根據你資料類型進行讀檔，並進行XML轉換</typeparam>
    /// <param name="Name">你的標籤名稱</param>
    /// <returns></returns>
    public static T LoadData<T>(string Name)
    {
        // Read through LoadString, which logs and counts it; MainSave checks isExit before calling
        // this.
        string XmlString = LoadString(Name);
        // A stored string of a different type fails inside DataConvert.
        return DataConvert.StringToData<T>(XmlString);
    }
    #endregion
    /// <summary>
    /// 標記
    /// </summary>
    public class StorageData
    {
        /// <summary>
        /// 讀取資料
        /// </summary>
        /// <param name="obj"></param>
        public virtual void From(GameObject obj)
        { }
        /// <summary>
        /// 復原資料
        /// </summary>
        /// <param name="obj"></param>
        public virtual void To(GameObject obj)
        { }
    }
    /// <summary>
    /// 儲存／讀取位置、角度相關的資料
    /// </summary>
    public class TransformAndRotation:StorageData
    {
        /// <summary>
        /// x, y and z hold world position; rx to rw hold the rotation quaternion's four components,
        /// so no Euler conversion is involved. Scale is not stored.
        /// </summary>
        public float x;
        public float y;
        public float z;
        public float rx;
        public float ry;
        public float rz;
        public float rw;
        public string GameObjectName;
        /// <summary>
        /// 讀取物件的位置、角度與名稱
        /// </summary>
        /// <param name="obj"></param>
        public override void From(GameObject obj)
        {
            // Reads transform.position and rotation, the world-space values, not local ones.
            x = obj.transform.position.x;
            y = obj.transform.position.y;
            z = obj.transform.position.z;
            rx = obj.transform.rotation.x;
            ry = obj.transform.rotation.y;
            rz = obj.transform.rotation.z;
            rw = obj.transform.rotation.w;
            GameObjectName = obj.name;
        }
        /// <summary>
        /// 復原物件的位置、角度與名稱
        /// </summary>
        /// <param name="obj"></param>
        public override void To(GameObject obj)
        {
            // Writes world position and rotation back and renames obj to the stored name.
            obj.transform.position = new Vector3(x, y, z);
            obj.transform.rotation = new Quaternion(rx, ry, rz, rw);
            obj.name = GameObjectName;
        }
    }
    /// <summary>
    /// Indexer access to PlayerPrefs under the given key; reads neither log nor count, and writes
    /// set the value and flush through RealSave.
    /// </summary>
    public class ForeverBoolBook
    {
        public bool this[string name]
        {
            get
            {
                // Any nonzero int reads true, so boolBook and intBook on one key share a slot:
                // setting boolBook["k"] true makes intBook["k"] read 1.
                return PlayerPrefs.GetInt(name) == 0 ? false : true;
            }
            set
            {
                PlayerPrefs.SetInt(name, value == true ? 1 : 0);
                RealSave();
            }
        }
    }
    public class ForeverIntBook
    {
        public int this[string name]
        {
            get
            {
                // A missing key reads 0, so intBook["k"]++ on a fresh key reads 0 and stores 1.
                return PlayerPrefs.GetInt(name);
            }
            set
            {
                PlayerPrefs.SetInt(name, value);
                RealSave();
            }
        }
    }
    public class ForeverFloatBook
    {
        public float this[string name]
        {
            get
            {
                // A missing key reads 0, so += on a fresh key starts from zero.
                return PlayerPrefs.GetFloat(name);
            }
            set
            {
                PlayerPrefs.SetFloat(name, value);
                RealSave();
            }
        }
    }
    public class ForeverStringBook
    {
        public string this[string name]
        {
            get
            {
                return PlayerPrefs.GetString(name);
            }
            set
            {
                PlayerPrefs.SetString(name, value);
                RealSave();
            }
        }
    }
    /// <summary>
    /// The book classes hold no state, so these shared instances only route to PlayerPrefs; any
    /// other instance would read and write the same values.
    /// </summary>
    public static ForeverBoolBook boolBook = new ForeverBoolBook();
    public static ForeverFloatBook floatBook = new ForeverFloatBook();
    public static ForeverIntBook intBook = new ForeverIntBook();
    public static ForeverStringBook stringBook = new ForeverStringBook();
}

/*
 * On Awake, updates launch statistics kept in f's persistent books and copies them into public
 * fields; on quit, adds playing time and records the quit moment.
 */
using System;
using UnityEngine;

public class SaveBox1 : DALLETROBase
{
    public bool PlayedOne;
    public int OpenGameCount;
    public float PlayeingTime;
    public string MaxPlayDateDelta;
    public string NextPlayed;
    // Use this for initialization
    void Awake()
    {
        Load();
        Watch();
    }

    private static void Load()
    {
        // A missing key reads as false, so the first launch sets the counter to 0 and stores the
        // current time before the counter is incremented to 1.
        if (f.boolBook["PlayedOne"] == false)
            FirstPlay();

        f.boolBook["PlayedOne"] = true;
        f.intBook["OpenGameCount"]++;

        print(f.intBook["OpenGameCount"] + " playered.");
        // NextPlayedTime holds the last quit time or the first-launch time, so TsDelta is the gap
        // since then; Parse and ToString both use the current culture.
        TimeSpan TsDelta = DateTime.Now - DateTime.Parse(f.stringBook["NextPlayedTime"]);
        TimeSpan MaxDelta;
        if (string.IsNullOrEmpty(f.stringBook["MaxDeltaPlayTime"]))
        {
            MaxDelta = new TimeSpan(0);
        }
        else
        {
            MaxDelta = TimeSpan.Parse(f.stringBook["MaxDeltaPlayTime"]);
            // Example: a stored 01:00:00 and a two-hour gap store 02:00:00; with nothing stored
            // yet, 00:00:00 is stored and the gap is ignored.
            if (TsDelta > MaxDelta)
                MaxDelta = TsDelta;
        }
        f.stringBook["MaxDeltaPlayTime"] = MaxDelta.ToString();
    }
    private static void FirstPlay()
    {
        f.intBook["OpenGameCount"] = 0;
        f.stringBook["NextPlayedTime"]=DateTime.Now.ToString();
    }
    void Watch()
    {
        PlayedOne = f.boolBook["PlayedOne"];
        OpenGameCount = f.intBook["OpenGameCount"];
        PlayeingTime = f.floatBook["PlayingTime"];
        MaxPlayDateDelta = f.stringBook["MaxDeltaPlayTime"];
        NextPlayed = f.stringBook["NextPlayedTime"];
    }
    // Update is called once per frame
    void Update()
    {

    }
    void OnApplicationQuit()
    {
        f.floatBook["PlayingTime"] += t.total;
        f.stringBook["NextPlayedTime"] = DateTime.Now.ToString();
        MainSave.Save();
    }
}

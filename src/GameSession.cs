/*
 * Records one battle. Awake zeroes a counter for every icon type, Count adds eliminated blocks to
 * it, and GameEndToShow stamps the battle time and opens the result screen. aSpecial is static, so
 * it outlives the scene change.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 一場戰鬥：記下勝負、每種方塊消除的數量和戰鬥時間，結束時打開結算畫面。
/// </summary>
public class Game : DALLETROBase
{
    public enum WinOrLose
    {
        Win, Lose
    }
    public enum Special
    {
        none, ending
    }
    /// <summary>
    /// 地圖在換場景前設定，結算後決定去地圖還是尾聲。
    /// </summary>
    public static Special aSpecial;
    public WinOrLose finalWinOrLose;
    /// <summary>
    /// 帶有EndShow的結算畫面
    /// </summary>
    public EndShow aEndShow;
    public float TimeEnd;
    public Dictionary<TouchIcon.IconType, int> Counter = new Dictionary<TouchIcon.IconType, int>();

    void Awake()
    {
        foreach (TouchIcon.IconType type in System.Enum.GetValues(typeof(TouchIcon.IconType)))
        {
            // Every enum value gets a key here, so the += in Count never meets a missing key.
            // Count only works once Awake has run.
            Counter[type] = 0;
        }
    }

    public void Count(TouchIcon.IconType type, int count)
    {
        Counter[type] += count;
    }

    public void GameEndToShow()
    {
        // timeSinceLevelLoad is scaled time since this battle's scene loaded, so TimeEnd is the
        // length of the battle.
        TimeEnd = Time.timeSinceLevelLoad;
        aEndShow.gameObject.SetActive(true);
    }
}

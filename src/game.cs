/*
 * Holds game identity fields and a Quit method that logs, asks the application to quit, and logs a
 * note when running as a web player.
 */
using UnityEngine;

public class game
{
    public static string Name = "dalletro_test_game";
    public static string Gamer = "dalletro";
    public static int Version;
    public static void Quit()
    {
        Debug.Log("遊戲關閉");
        Application.Quit();

        if (Application.isWebPlayer)
        {
            Debug.Log("遊戲關閉對網頁型(WebPlayer)遊戲無效。");
        }
        if (Application.isEditor)
        {
        }
    }
}

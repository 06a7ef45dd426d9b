/*
 * Fills the stage information panel for a map spot with its introduction, an enemy or store line
 * chosen by scene type, and small enemy icons. It then plays the "stage_information" animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapInfomation : MonoBehaviour
{
    public Text introduction;
    public Text enemy;
    public Image[] smallEnemy;

    public Animator ar;
    public void Set(MapSpot spot)
    {
        introduction.text = spot.Introduction;

        // All icons are hidden first, so none are left over from a spot shown earlier.
        foreach (Image e in smallEnemy)
        {
            e.enabled = false;
        }
        switch (spot.aSceneType)
        {
            case MapSpot.SceneType.Game:
                enemy.text = SetEnemyShow(spot.EnemyTeam);
                
                break;
            case MapSpot.SceneType.Store:                
                    enemy.text = "商店:"+spot.Talk;
                break;
            // For other scene types, enemy.text keeps its previous text.
            default:
                break;
        }
        ar.Play("stage_information");
    }
    string SetEnemyShow(string[] team)
    {
        string s = string.Empty;
        int c = 0;
        foreach (string e in team)
        {
            // "X" slots are skipped without taking an icon slot.
            if (e == "X")
            {
                continue;
            }
            EnemyData enemyData = new EnemyData();
            TextAsset enemyText = EnemyzSystem.GetEnemtTextAsset(e);

            if (enemyText != null)
            {
                enemyData.AddDictionary(DataReader.GetKV(enemyText.text));
                s += enemyData["name"] + " ";
                string n = enemyData["image"];
                // An image value of "monster7" loses its prefix, parses to 7 and becomes
                // "monstersmall007". int.Parse throws if what remains is not an integer.
                n = n.Remove(0, "monster".Length);
                int intN = int.Parse(n);
                string dataName = "monstersmall" + intN.ToString("000");

                Sprite sp = data.GetData<Sprite>(dataName);
                if (!sp)
                {
                    // A missing small sprite falls back to monstersmall000.
                    sp = GetDefaultSprite();
                }
                smallEnemy[c].enabled = true;
                smallEnemy[c].sprite = sp;
            }
            else
            {
                // A missing text asset hides the icon, but c still advances, so that icon slot
                // stays empty.
                smallEnemy[c].enabled = false;
            }
            c++;
        }
        return s;
    }

    private Sprite GetDefaultSprite()
    {
        return data.GetData<Sprite>("monstersmall000");
    }
}

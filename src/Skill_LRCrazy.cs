/*
 * Runs an alternate-the-arrow-keys minigame against a spinning whirl while the table's Playing
 * flag is off. Each correct alternating press adds power and spin; power decays on LessTimer, and
 * the spin eases toward zero every frame. Reaching NeedPower within GameDuration starts win, which
 * clears and scores the table's icons. Running out of time starts lose, which shows the hurt
 * effect and a black view. Both endings restore the saved time and set Playing back on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using System.Collections.Generic;

public class Skill_LRCrazy : DALLETROBase
{
    float StartTime;
    GameTable2 table;
    public AutoMoveAndRotate autoRotate;
    public float GameDuration = 10;
    public int NeedKey;
    public float AddRotateSpeed;
    public float SubstractRotateSpeed;
    public float MinRotateZ;
    public float MaxRotateZ;
    float v;
    public Image Left, Right, Ring;
    public Color Normal, Need;
    public float NowPower;
    public float NeedPower;
    public bool Over;
    /// <summary>
    /// Expects "duration,power", e.g. "10,100"; extra fields are ignored.
    /// </summary>
    public void SetData(string argz)
    {
        string[] Data = argz.Split(',');
        GameDuration = float.Parse(Data[0]);
        NeedPower = float.Parse(Data[1]);
    }
    void OnEnable()
    {
        // Saved here; GameOver writes it back into t.myTotal.
        StartTime = t.myTotal;
        table = GameTable2.Table;
        table.aPlayerHelperAI.aGameHelperz.CreateInfomation("控制左右方向鍵來掙脫流沙!");
        table.Playing = false;
        table.aWoman.InSwirl();
        SetFillRing();
    }
    public Trigger.Time LessTimer;
    // Update is called once per frame
    void Update()
    {
        // The power check comes first, so reaching NeedPower in the same frame that time runs out
        // still counts as a win. Over makes each ending start only once.
        if (!Over && NowPower >= NeedPower)
        {
            Over = true;
            StartCoroutine(win());
        }
        else if (!Over && t.myTotal >= StartTime + GameDuration)
        {
            Over = true;
            StartCoroutine(lose());
        }
        if (Over)
        {
            return;
        }
        if (LessTimer.Trigger())
        {
            // Drops power by 1 on each LessTimer firing, never below 0.
            NowPower = vc.LockSmall(NowPower - 1, 0);
        }
        // NeedKey holds the next expected direction: -1 waits for Left and 1 waits for Right, so
        // pressing the same key twice gains nothing. Any other value accepts no key.
        switch (NeedKey)
        {
            case -1:
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    NeedKey = 1;
                    AddSpeed();
                    Left.color = Need;
                    Right.color = Normal;
                }
                break;
            case 1:
                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    NeedKey = -1;
                    AddSpeed();
                    Right.color = Need;
                    Left.color = Normal;
                }
                break;
            default:
                break;
        }
        SubstractSpeed();
        SetFillRing();
    }
    [Header("持有正確的流沙圖片")]
    public ImageSwitch aImageSwitch;
    float v2;
    IEnumerator win()
    {
        table.StartCountEffect();
        // The always-true condition passes every icon to SetIconCleaning.
        table.DoSomethingByCondition((TouchIcon ti) => { return true; }, (TouchIcon ti) =>
        {
            ti.SetIconCleaning();
        });
        // The value from EliminateEffect is split evenly over the icons. For example, 50 over 10
        // icons gives each non-heart icon Hurt 5 and Heal 0.
        float h = Formula.EliminateEffect(table.EffectTouchIcon.Count) / table.EffectTouchIcon.Count;
        int heartCount = 0;
        foreach (var item in table.EffectTouchIcon)
        {
            if (item.iconType == TouchIcon.IconType.heart)
            {


                heartCount++;
            }
            else
            {
                item.Hurt = h;
                item.Heal = 0;
            }
        }

        if (heartCount > 0)
        {
            // Hearts get no damage; instead, HP rises once by baseHeal plus the heart count, times
            // magnificationHeal.
            table.aPlayerInfomation.HP.V += ((table.aPlayerInfomation.baseHeal + heartCount) * table.aPlayerInfomation.magnificationHeal);
        }

        yield return new WaitForSeconds(1);
        while (Ring.fillAmount < 1)
        {
            yield return new WaitForSeconds(0.1f);
        }
        GameOver();
        Destroy(gameObject);
    }

    IEnumerator lose()
    {
        aImageSwitch.image.sprite = aImageSwitch.still;
        aImageSwitch.enabled = false;
        table.aWoman.PrettyHurt();
        Left.gameObject.SetActive(false);
        Right.gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        table.CreateBlackView("80,1,3");
        GameOver();
        Destroy(gameObject);
    }
    public void GameOver()
    {
        t.myTotal = StartTime;
        table.Playing = true;
    }

    public void SubstractSpeed()
    {
        // Eases the spin toward 0 with a 3 second smooth time; v carries SmoothDamp's velocity
        // between frames.
        autoRotate.rotateDegreesPerSecond.value.z = Mathf.SmoothDamp(autoRotate.rotateDegreesPerSecond.value.z, 0, ref v, 3);
    }
    public void AddSpeed()
    {
        // Spin is clamped to MinRotateZ..MaxRotateZ, and power rises by a fixed 20. With NeedPower
        // 100, that means five presses before any decay.
        autoRotate.rotateDegreesPerSecond.value.z = vc.Lock(autoRotate.rotateDegreesPerSecond.value.z + AddRotateSpeed, MinRotateZ, MaxRotateZ);
        NowPower += 20;
        aImageSwitch.AddImage();
    }

    void SetFillRing()
    {
        // Power as a fraction of NeedPower, e.g. 60/100 gives 0.6; the same value drives
        // aImageSwitch.nowY.
        Ring.fillAmount = NowPower / NeedPower;
        aImageSwitch.nowY = Ring.fillAmount;
    }
}

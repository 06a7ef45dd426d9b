/*
 * A grid cell at X, Y that bombs after a delay. SetBombAfter plays the shadow's "wait" animation
 * and arms WaitToBomb. When the timer triggers, Update plays "rock" and starts Bomb. Bomb waits
 * until the current shadow animation is 82% done, calls Jiugongge.Bomb with this cell, and disarms
 * the cell.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class DangerBox : DALLETROBase
{
    public int X,Y;
    private Image image;
    public Skill_Jiugongge Jiugongge;
    public Trigger.Time WaitToBomb;
    public bool WaitToBombIs;
    public GameObject Shadow;
    public float StartBomb;
    // Use this for initialization
    void Start ()
    {
        image = GetComponent<Image>();
        // Start sets the same disarmed timer settings that waitNoneBomb uses.
        WaitToBomb.Cycle = float.PositiveInfinity;
        WaitToBomb.NoFirst = true;
        WaitToBomb.AutoRefresh = false;
        WaitToBomb.RefreshTrigger();
        WaitToBombIs = false;
    }
    public IEnumerator Bomb()
    {
        // Polled once per frame. The 0.82 threshold is on the shadow Animator's normalized time.
        while (Shadow.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime < 0.82f)
        {
            yield return new WaitForEndOfFrame();
        }
        Jiugongge.Bomb(this);
        waitNoneBomb();
    }
    public void waitNoneBomb()
    {
        WaitToBomb.Cycle = float.PositiveInfinity;
        WaitToBomb.NoFirst = true;
        WaitToBomb.AutoRefresh = false;
        WaitToBomb.RefreshTrigger();
        WaitToBombIs = false;
    }

    // Update is called once per frame
    void Update ()
    {
        // The timer is checked only while the cell is armed.
        if (WaitToBombIs)
        {
            if (WaitToBomb.Trigger())
            {
                Shadow.GetComponent<Animator>().Play("rock");
                StartCoroutine(Bomb());
            }
        }
	}
    public void SetBombAfter(float afterSec)
    {
        Shadow.GetComponent<Animator>().Play("wait");
        StartBomb = t.total;
        WaitToBomb.Cycle = afterSec;
        WaitToBomb.RefreshTrigger();
        WaitToBombIs = true;
    }
}

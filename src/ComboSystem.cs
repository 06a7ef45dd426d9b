/*
 * Tracks combos. SetComboInTrue and SetComboInFalse open and close a hit window, and ClickIsIn
 * counts at most one hit per window, using triOver. From the second hit on, the combo count is
 * added to Energe, the bar is set to Energe / 100, and "Combo n" is shown at the touch icon or at
 * aWoman. Closing a window without a hit, or clicking outside one, loses the combo.
 */
using UnityEngine;
using UnityEngine.UI;
public class ComboSystem : DALLETROBase
{
    public float ComboBar;
    public int Combo;
    public GameObject ShowTextModel;
    public SpriteRenderer sysBase;
    public float alphaValue;
    public bool HuSi;
    public float ComboTarget = 1, ComboRange = 0.2f;
    public bool triOver;
    public Animator ComboAnimator;
    public Animator CycleClock;
    public Text ComboText;
    public float Energe;
    public bool ComboIn;
    public int MaxCombo;
    public float setComboTime;
    // Use this for initialization
    void Start ()
    {
        
    }
    /// <summary>
    /// Only with a live combo: halves Energe and refreshes the bar, e.g. Energe 80 gives 40 and a
    /// bar value of 0.4.
    /// </summary>
    public void ComboLoss()
    {
        if (Combo > 0)
        {
            Energe /= 2;
            GameTable2.Table.ComboAddBar.Value = Energe / 100;
            HuSi = false;
            Combo = 0;
            print("Loss Combo");
        }
    }
	// Update is called once per frame
	void Update ()
    {

	}
    public void ClickIsIn(TouchIcon ti=null)
    {
        if (isOK())
        {
            Combo++;
            MaxCombo = Mathf.Max(Combo, MaxCombo);
            if (Combo >= 2)
            {
                if(ti)

                    ComboText.transform.position = Camera.main.WorldToScreenPoint(ti.transform.position);
                else
                    ComboText.transform.position = Camera.main.WorldToScreenPoint(GameTable2.Table.aWoman.transform.position);
                ComboText.text="Combo " +Combo.ToString();

                ComboAnimator.Play("ComboTextShow");

                GameTable2.Table.ComboAddBar.Value += Combo;
                Energe += Combo;
                setComboTime = t.total;
                // For example, Energe 40 and a third hit make Energe 43, so the bar reads 0.43.
                GameTable2.Table.ComboAddBar.Value = Energe / 100;
            }
            triOver = true;
        }
        else
        {
            // A click with no open window loses the combo, unless t.myTotal equals setComboTime.
            if (t.myTotal != setComboTime)
            {
                ComboLoss();
                triOver = false;
            }
        }

    }
    public bool isOK()
    {
        return (ComboIn && !triOver);
    }
    public void SetComboInTrue()
    {
        ComboIn = true;
    }
    public void SetComboInFalse()
    {
        ComboIn = false;
        // A window closing with no hit ends the combo. Resetting triOver lets the next window
        // accept a hit.
        if(!triOver)
            ComboLoss();
        triOver = false;
    }
    public void Pause()
    {
        CycleClock.enabled = false;
    }
    public void Resume()
    {
        CycleClock.enabled = true;
    }
}

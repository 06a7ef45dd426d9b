/*
 * Choice menu. SetButtonz shows one button per given text. The first OnClick records the index and
 * fades out every other button. When a fade ends, the chosen button fades too, then
 * aTalkBox.PlayerChoose is called and the menu hides.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class ChooseMenu : DALLETROBase
{
    public Button[] Buttonz;
    public Text[] Textz;
    public int PlayerChoosed;
    public float FadeSpeed=3;
    public TalkBox aTalkBox;
    public bool NoChoose;
    public bool ToDownChoose;
	// Use this for initialization
	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
        
	}


    public void SetButtonz(params string[] setTextz)
    {
        gameObject.SetActive(true);
        NoChoose = true;
        // Every button is hidden first, so only as many buttons show as texts are given.
        for (int i = 0; i < Textz.Length; i++)
        {
            Buttonz[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < setTextz.Length; i++)
        {
            Buttonz[i].gameObject.SetActive(true);
            Textz[i].text = setTextz[i];
        }
    }
    public void OnClick(int Index)
    {
        // NoChoose allows only one choice per SetButtonz call.
        if (NoChoose)
        {
            print(Index + "Press");
            NoChoose = false;
            PlayerChoosed = Index;
            for (int i = 0; i < Textz.Length; i++)
            {
                if (i != PlayerChoosed)
                {
                    StartCoroutine(AlphaDown(i));
                }
            }
        }
    }
    /// <summary>
    /// Fades a button to zero alpha, deactivates it, then resets alpha to 1 so it shows normally
    /// next time.
    /// </summary>
    IEnumerator AlphaDown(int Index)
    {
        CanvasGroup cg = Buttonz[Index].GetComponent<CanvasGroup>();
        while (cg.alpha > 0f)
        {
            cg.alpha -= t.delta * FadeSpeed;
            yield return new WaitForEndOfFrame();
        }
        Buttonz[Index].gameObject.SetActive(false);
        cg.alpha = 1;
        yield return new WaitForSeconds(0.5f);
        if (!ToDownChoose)
        {
            ToDownChoose = true;
            yield return AlphaDown(PlayerChoosed);
            aTalkBox.PlayerChoose();
            gameObject.SetActive(false);
            ToDownChoose = false;
        }
    }
}

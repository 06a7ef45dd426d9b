/*
 * Cycles a Text component through a fixed set of labels, faster as the game table's remaining time
 * shrinks. Start keeps the inspector's cycle as a base value and parks the timer at infinity. Each
 * firing in Update picks a new cycle as a fraction of that base, chosen by the ratio of LessTime
 * to AGameTotalTime. It then writes the next label, wrapping back to the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowTimeLableEffect : DALLETROBase
{
    public GameTable2 gameTable;
    Text text;
    public Trigger.Time timer = new Trigger.Time();
    public string[] lableCollection = new string[3];
    public int lableCollectionIndex;
    float UserKeyCycle;
    void Start()
    {
        text = GetComponent<Text>();
        // Base cycle, saved before the timer is overwritten; every later cycle is a fraction of
        // it.
        UserKeyCycle = timer.Cycle;
        timer.Cycle = float.PositiveInfinity;
    }

    // Update is called once per frame
    void Update()
    {
        if (timer.Trigger())
        {
            // Bands are checked from the highest ratio down, so the first match wins. With a base
            // of 1 s and LessTime 40 of 100, the value falls past 0.75 and 0.5 into the 0.25 band,
            // giving 0.3 s.
            if (gameTable.LessTime > gameTable.AGameTotalTime * 0.75)
            {
                timer.Cycle = UserKeyCycle * 0.8f;
            }
            else if (gameTable.LessTime > gameTable.AGameTotalTime * 0.5)
            {
                timer.Cycle = UserKeyCycle * 0.6f;
            }
            else if (gameTable.LessTime > gameTable.AGameTotalTime * 0.25)
            {
                timer.Cycle = UserKeyCycle * 0.3f;
            }
            else if (gameTable.LessTime > gameTable.AGameTotalTime * 0.1)
            {
                timer.Cycle = UserKeyCycle * 0.1f;
            }
            else
            {
                timer.Cycle = UserKeyCycle * 0.03f;
            }
            // At zero remaining time cycling stops on the first label.
            if (gameTable.LessTime == 0)
            {
                timer.Cycle = float.PositiveInfinity;
                lableCollectionIndex = 0;
            }
            // Wraps the index so three labels show 0,1,2,0; the post-increment below leaves it one
            // past the label just shown.
            if (lableCollectionIndex >= lableCollection.Length)
            {
                lableCollectionIndex = 0;
            }
            text.text = lableCollection[lableCollectionIndex++];
            // The trigger refreshed with the old cycle; the new one takes effect from this firing.
            timer.RefreshTrigger();
        }
    }
}

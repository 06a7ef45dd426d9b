/*
 * Shows queued status strings one at a time, fading each one out over TimeShow seconds before the
 * next appears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class StateTextShower : DALLETROBase
{
    public CanvasGroup group;
    public Text Text;
    public Queue<string> StateQueue = new Queue<string>();
    public float TimeShow = 1;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // A new string appears only once alpha has fallen to 0. CanvasGroup keeps alpha within
        // 0..1, so it stays at 0 while the queue is empty.
        if (group.alpha <= 0 && StateQueue.Count > 0)
        {
            Text.text = StateQueue.Dequeue();
            group.alpha = 1;
        }
        else
        {
            group.alpha += -t.delta / TimeShow;
        }
    }
    public void Enqueue(string State)
    {
        // Empty strings are never queued, so they cannot take a display slot.
        if (State.Length > 0)
        {
            StateQueue.Enqueue(State);
        }
    }
}

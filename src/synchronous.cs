/*
 * Runs actions through coroutines started on a given MonoBehaviour: after a delay, once, every
 * frame, or every frame or interval until a condition holds. Each coroutine stops when its host
 * object is destroyed or deactivated. The behaviour property finds or makes "system/synchronouser"
 * and gets its MonoBehaviour through sub.Keep, for callers that have no host of their own.
 */
using System;
using System.Collections;

using UnityEngine;

public class synchronous
{
    public static GameObject synchronouser
    {
        get
        {
            return scene.CreateOrKeep("system/" + "synchronouser");
        }
    }
    public static MonoBehaviour behaviour
    {
        get
        {
            return sub.Keep<MonoBehaviour>(synchronouser);
        }
    }

    public static void CallAfterTime(MonoBehaviour here, Action SomethingToDo, float AfterSecondToDo)
    {
        here.StartCoroutine(GoAfter(SomethingToDo, AfterSecondToDo));
    }
    public static IEnumerator GoAfter(Action SomethingToDo, float AfterSecondToDo)
    {
        yield return new WaitForSeconds(AfterSecondToDo);
        // Runs once, after the wait. A zero delay still postpones the action to a later frame.
        SomethingToDo();
    }

    public static void Call(MonoBehaviour here, Action SomethingToDo)
    {
        here.StartCoroutine(Go(SomethingToDo));
    }
    public static IEnumerator Go(Action SomethingToDo)
    {
        // Runs before the first yield, so the action happens inside the Call call itself, and the
        // coroutine then ends after the frame.
        SomethingToDo();
        yield return new WaitForEndOfFrame();
    }

    public static void CallLoop(MonoBehaviour here, Action SomethingToDo)
    {
        here.StartCoroutine(Loop(SomethingToDo));
    }
    public static IEnumerator Loop(Action SomethingToDo)
    {
        // Never ends on its own. It runs once per frame until the host stops it.
        while (true)
        {
            SomethingToDo();
            yield return new WaitForEndOfFrame();
        }
    }

    public static void CallLoopWithOver(MonoBehaviour here, Action SomethingToDo, Func<bool> OverCondition)
    {
        here.StartCoroutine(Loop(SomethingToDo, OverCondition));
    }
    public static IEnumerator Loop(Action SomethingToDo, Func<bool> OverCondition)
    {
        // The condition is checked before each run, so an action whose condition is already true
        // never runs.
        while (!OverCondition())
        {
            SomethingToDo();
            yield return new WaitForEndOfFrame();
        }
    }

    public static void CallLoopTimeWithOver(MonoBehaviour here, Action SomethingToDo, Func<bool> OverCondition, float Sec)
    {
        here.StartCoroutine(LoopTime(SomethingToDo, OverCondition, Sec));
    }
    public static IEnumerator LoopTime(Action SomethingToDo, Func<bool> OverCondition, float Sec)
    {
        while (!OverCondition())
        {
            SomethingToDo();
            // Waits Sec seconds between runs instead of one frame. The condition is checked again
            // after each wait.
            yield return new WaitForSeconds(Sec);
        }
    }
}

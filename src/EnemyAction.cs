/*
 * Plays enemy actions on an Animator. Setting aActionType stores the value and plays the state
 * named by the enum's text, for example Heal plays "Heal". Each let method sets one value.
 */
using UnityEngine;

/// <summary>
/// 敵人的動作動畫，每個動作在Animator上播放同名的狀態。
/// </summary>
public class EnemyAction : DALLETROBase
{
    public enum ActionType
    {
        None, Chaos, Heal, ATUp, BeHeal, Thunder, Hurt1, Death1
    }
    public Animator aAnimator;
    ActionType insideActionType;
    public ActionType aActionType
    {
        get
        {
            return insideActionType;
        }
        set
        {
            insideActionType = value;
            // aAnimator must be assigned before any action is set. None and Death1 have no let
            // method, so they are set through aActionType directly.
            aAnimator.Play(value.ToString());
        }
    }
    public void letChaos() { aActionType = ActionType.Chaos; }
    public void letHeal() { aActionType = ActionType.Heal; }
    public void letATUp() { aActionType = ActionType.ATUp; }
    public void letBeHeal() { aActionType = ActionType.BeHeal; }
    public void letThunder() { aActionType = ActionType.Thunder; }
    public void letHurt1() { aActionType = ActionType.Hurt1; }
    public void Stop()
    {
        // Stopping the Animator leaves aActionType at the last action set.
        aAnimator.Stop();
    }
}

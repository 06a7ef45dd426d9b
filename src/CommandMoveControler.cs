/*
 * Reverses commandMove's x or y direction, per its toggle, whenever the Cycle timer triggers, so
 * the mover swings back and forth.
 */
using UnityEngine;

public class CommandMoveControler : MonoBehaviour
{
    public CommandMove commandMove;
    public Trigger.Time Cycle;
    public bool XToggle;
    public bool YToggle;
    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (XToggle && Cycle.Trigger())
        {
            commandMove.Move.x = -commandMove.Move.x;
        }
        if (YToggle &&Cycle.Trigger())
        {
            commandMove.Move.y = -commandMove.Move.y;
        }
    }
}

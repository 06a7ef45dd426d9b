/*
 * Moves the object by Move scaled by UserTimer.Delta every frame, in 2D world space when World is
 * set and in local space otherwise. It then copies the transform into tre and restores the z saved
 * before the move.
 */
using UnityEngine;

public class CommandMove : DALLETROBase
{
    public Vector2 Move;
    public bool World;
	void Start ()
    {
	
	}
	
	void Update ()
    {
        float z = transform.position.z;
        if (World)
            base.Position2D += Move * UserTimer.Delta;
        else
            transform.Translate(Move * UserTimer.Delta);
        tre.Set(transform);
        tre.zPos = z;
    }
}

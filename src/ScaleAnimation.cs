/*
 * Moves localScale toward TargetScale by ScaleSpeed units per second; ArrivedIs reports when the
 * two match.
 */
using UnityEngine;

public class ScaleAnimation : DALLETROBase
{                                    
	public bool ArrivedIs{ get{ return TargetScale == transform.localScale; } }

	public float ScaleSpeed;
	public Vector3 TargetScale;//只有請用最後目標值

	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		transform.localScale = Vector3.MoveTowards (transform.localScale, TargetScale, t.delta * ScaleSpeed);
	}
}

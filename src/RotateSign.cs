using UnityEngine;

public class RotateSign : DALLETROBase
{
	public float RotateSpeed = 60;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Spins around Z at RotateSpeed degrees per second.
		RotateZ (RotateSpeed * t.delta);
	}
}

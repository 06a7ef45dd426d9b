/*
 * Spins the object about Z by ZRotateSpeed times t.delta every frame.
 */
using UnityEngine;

public class CommandRotate : DALLETROBase
{
    public  float ZRotateSpeed=1;
	void Start ()
    {
	
	}
	void Update ()
    {
        RotateZ(ZRotateSpeed * t.delta);
    }
}

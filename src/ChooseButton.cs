/*
 * Component with empty Start and Update, so it adds no behaviour.
 */
using UnityEngine;

public class ChooseButton : DALLETROBase
{
	void Start ()
    {
	
	}

	void Update ()
    {
	
	}
}

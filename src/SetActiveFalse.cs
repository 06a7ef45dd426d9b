using UnityEngine;

public class SetActiveFalse : DALLETROBase
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	public void toSetActiveFalse(){
		// Public so it can be hooked to UI or animation events.
		gameObject.SetActive (false);
	}
}

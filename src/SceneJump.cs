/*
 * Loads GoNextScene after AfterTime seconds, or sooner when any key is held.
 */
using UnityEngine;
using System.Collections;

public class SceneJump : DALLETROBase
{
	public float AfterTime = 3;
	public string GoNextScene = string.Empty;

	IEnumerator Start()
	{

		yield return new WaitForSeconds(AfterTime);
		Application.LoadLevel(GoNextScene);
	}

	void Update ()
	{
		if (Input.anyKey){
			Application.LoadLevel(GoNextScene);
		}
	}
}

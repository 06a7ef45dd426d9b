/*
 * Shows a random entry of Tips, then deactivates SetToClose at the end of that frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class RandomTip : DALLETROBase
{
	public Text TextShower;
	public string[] Tips;

	public GameObject SetToClose;

	IEnumerator Start()
	{
		TextShower.text = stochastic.Child(Tips);
		yield return new WaitForEndOfFrame();
		SetToClose.SetActive(false);
	}
	void Update()
	{
	}
}

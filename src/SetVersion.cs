/*
 * Shows the version data as text in this object's Text component at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetVersion : DALLETROBase
{
	public AllStaticData aAllStaticData;
	void Start ()
	{
		GetComponent<Text> ().text = aAllStaticData.aVersionData.ToString ();
	}
	
	void Update ()
	{
	}
}

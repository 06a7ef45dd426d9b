using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the 0..1 progress onto the bar's image fill every frame.
/// </summary>
public class LoadingBar : DALLETROBase
{
	[Range(0,1)]
	public float ZeroToOnePercent;
	public Image Bar;
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		Bar.fillAmount = ZeroToOnePercent;
	}
}

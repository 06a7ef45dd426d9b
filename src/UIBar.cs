using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 通用 UI bar
/// </summary>
public class UIBar : DALLETROBase
{
	public Image Bar;
	public Scrollbar aScrollbar;
	public float Value;
	public float HandleHalfWidth;

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{

		// Keeps the fill off the handle edges. With 0.05, Value 0 gives 0.05 and Value 1 gives
		// 0.95.
		Bar.fillAmount = Mathf.Lerp(HandleHalfWidth, 1 - HandleHalfWidth, Value);
	}

	public void ChangeValue(float v)
	{
		Value = v;
	}
}

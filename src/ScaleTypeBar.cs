/*
 * Sets Bar's fill from Value either directly, by SmoothDamp with 0.3 second smoothing, or at a
 * fixed 10 units per second, so an empty bar fills in 0.1 seconds.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ScaleTypeBar : DALLETROBase
{
	[Range(0,1)]
	public float Value = 1;
	public enum Effect
	{
		none,Smooth,Forward
	}
	public Image Bar;
	public Effect effect;

	float realValue;
	float v;//SmoothDamp
	void Start()
	{
		
	}

	void Update()
	{
		switch (effect)
		{
			case Effect.none://No special Effect
				realValue = Value;
				break;
			case Effect.Smooth:
				realValue = Mathf.SmoothDamp(realValue, Value, ref v, 0.3f);
				break;
			case Effect.Forward://Like MoveTowerts
				realValue = Mathf.MoveTowards(realValue, Value,t.delta*10);
				break;
		}
		Bar.fillAmount = realValue;
	}
}

using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SceneTurn : DALLETROBase
{
	public enum State
	{
		Min, MinToMax, Max, MaxToMin
	}


	public Color min;
	public Color max;
	public float Speed = 1;
	public UnityEngine.UI.Image image;
	public Image Rect;
	public State aState;
	/// <summary>
	/// LockTween keeps the fade value clamped between 0 and 1.
	/// </summary>
	public LockFloat AlphaLerp = new LockFloat
	{
		min = 0,
		max = 1,
		mode = LockFloat.Mode.LockTween
	};


	IEnumerator Start()
	{
		image.color = min;
		aState = State.MinToMax;
		// Holds the start colour for 4 seconds before fading.
		yield return new WaitForSeconds(4);
		while (true)
		{
			AlphaLerp.V += t.delta * Speed;
			image.color = Color.Lerp(min, max, AlphaLerp.V);
			// Relies on the clamp to land exactly on 1, which ends the fade and loads the loading
			// scene.
			if (AlphaLerp.V == 1)
			{
				SceneManager.LoadScene("LoadingBarScene");
				enabled = false;
				break;
			}
			else
				yield return new WaitForEndOfFrame();
		}
	}
}

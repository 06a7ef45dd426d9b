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
	State insideState;
	/// <summary>
	/// Setting MinToMax fades to max and then becomes Max; MaxToMin fades back and becomes Min. The
	/// fade runs as a coroutine, so it goes on while this component is disabled.
	/// </summary>
	public State aState
	{
		get { return insideState; }
		set
		{
			insideState = value;
			if (value == State.MinToMax || value == State.MaxToMin)
				StartCoroutine(Fade(value));
		}
	}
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
		// Holds the start colour for 4 seconds before fading.
		yield return new WaitForSeconds(4);
		aState = State.MinToMax;
		while (aState != State.Max)
			yield return new WaitForEndOfFrame();
		SceneManager.LoadScene("LoadingBarScene");
		enabled = false;
	}

	IEnumerator Fade(State from)
	{
		float to = from == State.MinToMax ? 1 : 0;
		while (insideState == from)
		{
			AlphaLerp.V += (to == 1 ? 1 : -1) * t.delta * Speed;
			image.color = Color.Lerp(min, max, AlphaLerp.V);
			// Relies on the clamp to land exactly on the end, which ends the fade.
			if (AlphaLerp.V == to)
				insideState = to == 1 ? State.Max : State.Min;
			else
				yield return new WaitForEndOfFrame();
		}
	}
}

/*
 * On first game entry, waits for any key, then swaps N for T and plays clip; the static flag skips
 * the wait afterwards.
 */
using UnityEngine;

public class PressAnyKey : DALLETROBase
{
	public GameObject N, T;
	public AudioClip clip;
	public Animator BoxInAnimation;

	static public bool FirstEnterGame = true;

	void Start()
	{
		if (!FirstEnterGame)
		{
			OpenTextz();
		}
	}

	void Update()
	{
		if (!FirstEnterGame || Input.anyKey)
		{
			OpenTextz();
			enabled = false;
			FirstEnterGame = false;
			sound.PlayEasy(clip);
		}
	}

	void OpenTextz()
	{
		N.SetActive(false);
		T.SetActive(true);
	}
}

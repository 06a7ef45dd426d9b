/*
 * Holds game-wide time values on one scene object reached through the static Timer property. That
 * object is found on first use and looked up again after each level load. Update pushes timeScale
 * into Time.timeScale and derives animalDelta, which is delta with the scale divided back out.
 */
using UnityEngine;

/// <summary>
/// 用户时间控制
/// </summary>
public class UserTimer : DALLETROBase
{
	private static UserTimer mTimer;
	public float total;
	public float animalTotal;
	public float delta;
	public float animalDelta;
	public float Now;
	public float timeScale = 1f;
	public float TimeSlowScale = 0.5f;
	public float Max = 10f;
	public float RepowerSpeed = 1f;

	public static UserTimer Timer
	{
		get
		{
			if (mTimer == null)
			{
				mTimer = FindObjectOfType<UserTimer>();
			}
			return mTimer;
		}
	}

	public static float Total
	{
		get { return Timer.total; }
		set { Timer.total = value; }
	}

	public static float AnimalTotal
	{
		get { return Timer.animalTotal; }
		set { Timer.animalTotal = value; }
	}

	public static float Delta
	{
		get { return Timer.delta; }
		set { Timer.delta = value; }
	}

	public static float AnimalDelta
	{
		get { return Timer.animalDelta; }
		set { Timer.animalDelta = value; }
	}

	public static float TimeScale
	{
		get { return Timer.timeScale; }
		set { Timer.timeScale = value; }
	}

	public static float FixDeltaTime
	{
		// Uses the same division as animalDelta, but reads the static values.
		get { return TimeScale == 0 ? 0 : Delta / TimeScale; }
	}

	void OnLevelWasLoaded(int level)
	{
		mTimer = null;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		Now = vc.Lock(Now, 0f, Max);
		Time.timeScale = timeScale;
		delta = t.delta;
		total = t.total;
		// A timeScale of 0 adds nothing instead of dividing by zero.
		animalDelta = timeScale == 0 ? 0 : delta / timeScale;
		// animalTotal sums animalDelta: with timeScale 0.5 and delta 0.02, each frame adds 0.04.
		animalTotal += animalDelta;
	}
}

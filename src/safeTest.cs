using UnityEngine;
using System.Threading;

public class safeTest : DALLETROBase 
{
	Thread th;

	// Use this for initialization
	void Start ()
	{
		// Runs off the main thread. After 30 s it sets t.myTimeState to Stop and logs an
		// exception.
		ThreadStart ts = () =>
		{
			try { Thread.Sleep(30000); }
			catch (ThreadInterruptedException) { return; }
			t.myTimeState = t.MyTimeState.Stop;

			Debug.LogException(new System.Exception());
		};
		th = new Thread(ts);
		th.Start();
	}

	void OnApplicationQuit()
	{
		// Wakes the sleeping thread, which then ends, so it does not outlive play.
		th.Interrupt();
	}

	// Update is called once per frame
	void Update () 
	{
		// Any frame longer than 0.5 s of real time quits the game (deltaTime is capped below that).
		if(Time.unscaledDeltaTime > .5f)
		{
			game.Quit();
		}
	}
}

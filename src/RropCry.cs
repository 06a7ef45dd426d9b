using UnityEngine;

public class RropCry : DALLETROBase
{
	public GameObject Cry;
	public float StochasticPerTick = 0.3f;
	public Trigger.Time timer = new Trigger.Time ();
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Each timer tick has StochasticPerTick chance to spawn Cry at this object.
		if (timer.Trigger () && stochastic.Probability (StochasticPerTick)) {
			GameObject go = scene.Add (Cry);
			go.transform.SetParent (transform);
			go.transform.localPosition = Vector3.zero;
		}
	}
}

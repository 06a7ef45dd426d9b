using UnityEngine;

public class myTime : MonoBehaviour 
{


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

    // Adds t.delta into t.myTotal once per frame while this component is enabled.
    t.myTotal += t.delta;
	
	}

}

using UnityEngine;

public class Safebox : MonoBehaviour 
{


  public Transform reback;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


  void OnTriggerEnter(Collider c)
  {

    // Moves whatever enters to reback's pose; reback must be assigned and this collider set as a
    // trigger.
    c.transform.position = reback.position;
    c.transform.rotation = reback.rotation;

  }
}

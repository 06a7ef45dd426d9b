using UnityEngine;

/// <summary>
/// Holds an index, objects and a timer but performs no swapping in Update.
/// </summary>
public class SwapGameObject : DALLETROBase {

    public int Index;
    public GameObject[] GameObjectz;
    public Trigger.Time Timer;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class CloseMap : DALLETROBase
{
    public GameObject MapAll;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    /// <summary>
    /// Clears MapUpper before destroying the map so it can be opened again.
    /// </summary>
    public void Close()
    {
        ChoosePageSceneHandle.MapUpper = false;
        Destroy(MapAll);
    }
}

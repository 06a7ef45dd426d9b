using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// MapUpper records whether the map scene has been opened from here.
/// </summary>
public class ChoosePageSceneHandle : DALLETROBase
{
    public static bool MapUpper = false;
    public Button Left, Right;
    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {
	
	}
    public void OpenMap()
    {
        MapUpper = true;
        scene.Go("map");
    }
}

using UnityEngine;

public class BGMManager : DALLETROBase
{
    public bool useMyMusic;
    public static string Music = "bgm_normalFight";
    // Use this for initialization
    void Start ()
    {
        if(useMyMusic)
            BGM.Play(Music);
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}

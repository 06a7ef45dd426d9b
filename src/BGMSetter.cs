/*
 * On Start, plays background music named by the static Music field when useMyMusic is set, or by
 * this object's name otherwise, using StrongPlay or Play as strong picks. It then sets the BGM
 * source to loop unless dontLoop is set and gives its AudioControl a TargetMax of Volume.
 */
using UnityEngine;

public class BGMSetter : DALLETROBase
{
    public const float Volume = 0.5f;
    public bool useMyMusic;
    public bool strong;
    public bool dontLoop;

    public static string Music = "bgm_normalFight";
    // Use this for initialization
    void Start ()
    {
        if (useMyMusic)
            if (strong)
                BGM.StrongPlay(Music);
            else
                BGM.Play(Music);
        else
        {
            if (strong)
                BGM.StrongPlay(this.name);
            else
                BGM.Play(this.name);
        }
        AudioSource aSource = BGM.BGMObject.GetComponent<AudioSource>();
        aSource.loop = !dontLoop;

        AudioControl aAudioControl = global::sub.Keep<AudioControl>(BGM.BGMObject);
        aAudioControl.TargetMax = Volume;
    }
	
	// Update is called once per frame
	void Update ()
    {
	}
}

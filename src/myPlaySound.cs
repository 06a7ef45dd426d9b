using UnityEngine;

/// <summary>
/// 外部触发，播放trigger
/// </summary>
public class myPlaySound : DALLETROBase 
{
	public AudioClip soundToPlay;

	[Range(0, 1)]
	public float SoundVolume = 1;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Play()
	{
		// Volume and position are applied to the returned source after playback has begun.
		if (!soundToPlay)
			return;
		AudioSource aAudioSource = sound.Play(soundToPlay);
		aAudioSource.volume = SoundVolume;
		aAudioSource.transform.position = transform.position;
	}

}

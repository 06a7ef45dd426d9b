using UnityEngine;
using UnityEngine.UI;

public class delayPlaySound : DALLETROBase
{
	private AudioSource aSource;
	
	// Use this for initialization
	void Start ()
	{
		// Play relies on Start having run, since aSource is set here.
		aSource = GetComponent<AudioSource>();	
	}
	
	public void Play()
	{
		aSource.Play();
	}

	// Update is called once per frame
	void Update () 
	{

	}
}

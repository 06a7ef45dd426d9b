/*
 * Each frame, drives the attached AudioSource's volume with a four-state machine. Uping and
 * Downing step the volume by ChangeVolumePerSecond times t.delta, and the Stay states hold it at
 * TargetMax or TargetMin. A NewSound assigned during StayDown is swapped in, played and faded up.
 * With OverThanDestroy set, the object is destroyed once playback time reaches the clip length.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour {

  public bool OverThanDestroy;


	public State NowState;
	
	
	public float TargetMin;
	public float TargetMax = 1;
	public float ChangeVolumePerSecond = 0.5f;


	public AudioClip NewSound;
	/// <summary>
	/// Update moves Uping to StayUp, Downing to StayDown, and StayDown back to Uping when NewSound
	/// is set; it never enters Downing by itself.
	/// </summary>
	public enum State
	{
      Uping ,
      StayUp, 
      
      Downing ,
      StayDown,
	}
	

	
	void Start()
	{

	}
    

    void Update()
    {

      if (this.OverThanDestroy)
      {
        if (this.GetComponent<AudioSource>().time >= this.GetComponent<AudioSource>().clip.length)
        {
          Destroy(this.gameObject);
        }
      }

      float toGo = GetComponent<AudioSource>().volume;
            
      switch(NowState){
          
          case State.Uping:
              // With ChangeVolumePerSecond 0.5 and t.delta 0.02, the volume rises 0.01 per frame,
              // so going from 0 to 1 takes 100 such frames.
              toGo += t.delta * ChangeVolumePerSecond;             
              if (toGo >= TargetMax)
              {                  
                  NowState = State.StayUp;
              }
          break;
          
          case State.StayUp:
              toGo = TargetMax;
          break;
          
          case State.Downing:
              toGo -= t.delta * ChangeVolumePerSecond;
              if (toGo <= TargetMin)
              {
                  NowState = State.StayDown;
              }
          break;
          
          case State.StayDown:
              toGo = TargetMin;
              
              if (NewSound != null)
              {
                  NowState = State.Uping;
                  GetComponent<AudioSource>().clip = NewSound; 
                  GetComponent<AudioSource>().Play();
                  NewSound = null;                  
              }
          break;
      }
      
      
      
      toGo = vc.Lock(toGo,TargetMin,TargetMax);
      GetComponent<AudioSource>().volume = toGo;
   
       
  }
}

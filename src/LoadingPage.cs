/*
 * Loads the scene named in GoSceneTarget asynchronously with activation held back, easing the
 * loading bar toward the load progress each frame. With allowSceneActivation false, Unity stops
 * progress at 0.9, which is when the jump starts. The jump waits until WaitTime has passed since
 * this level loaded, sets LoadingOver on the animator, waits SpaceTime, begins the scene
 * transition and then lets the new scene activate.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.SceneManagement;

public class LoadingPage : DALLETROBase
{
	public LoadingBar aLoadingBar;
	public static string GoSceneTarget="MainMenu";
	public AsyncOperation  aAsyncOperation;
	public float SmoothTime=0.1f;
	public float v;
	public float TaAsyncOperation;
	public float WaitTime = 3;
	public float SpaceTime = 2;
	public Animator miyaya;
	bool OK;
	public ThreadPriority aThreadPriority;
	public int priority;
	// Use this for initialization
	void Start ()
	{
		miyaya.SetTimeUpdateMode (UnityEngine.Experimental.Director.DirectorUpdateMode.DSPClock);
		Application.backgroundLoadingPriority = aThreadPriority;
		TopSystem.TheTopSystem.aTransitionsSceneState = TopSystem.TransitionsSceneState.Stable;
		// An empty target falls back to the scene named game.
		if(GoSceneTarget==string.Empty){
			print("debug");
			GoSceneTarget="game";
		}
		aAsyncOperation = SceneManager.LoadSceneAsync (GoSceneTarget);
		aAsyncOperation.priority=priority;
		aAsyncOperation.allowSceneActivation = false;
		StartCoroutine (myUpdate ());
	}
	IEnumerator myUpdate(){
		// Without a loading bar, it only polls until progress reaches 0.9; either way, the loop
		// breaks once the jump coroutine has started.
		while(!aAsyncOperation.isDone){
			if (aLoadingBar) {
				if(aAsyncOperation.progress>=0.9f){
					if(!OK){
					OK=true;
					aLoadingBar.ZeroToOnePercent = Mathf.SmoothDamp(aLoadingBar.ZeroToOnePercent,2,ref v,SmoothTime);
					StartCoroutine(WaitOneSecondToJumpOrDirectJump());
					aLoadingBar.ZeroToOnePercent = vc.Lock01(aLoadingBar.ZeroToOnePercent);
						break;
						}
					}else{
				aLoadingBar.ZeroToOnePercent = Mathf.SmoothDamp (aLoadingBar.ZeroToOnePercent, aAsyncOperation.progress, ref v, SmoothTime);
					}

			}else if(aAsyncOperation.progress>=0.9f){
				StartCoroutine(WaitOneSecondToJumpOrDirectJump());
				break;
			}
			yield return new WaitForEndOfFrame ();
		}
		
	}
	IEnumerator WaitOneSecondToJumpOrDirectJump(){
		// In debug mode the minimum display time is skipped.
		if(Setting.Debug){
			
		}else if (Time.timeSinceLevelLoad <= WaitTime) {
			yield return new WaitForSeconds(WaitTime-Time.timeSinceLevelLoad);
		}
		miyaya.SetBool ("LoadingOver", true);
		yield return new WaitForSeconds(SpaceTime);
		sound.Volume_MultiplyType=1;
		TopSystem.TheTopSystem.TransitionsSceneIn();
		// Activation is released only after the transition has begun and SpaceTime has passed.
		aAsyncOperation.allowSceneActivation = true;
	}
}

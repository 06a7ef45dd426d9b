/*
 * Menu button whose sprite and text color are set each frame from its state, with Lock taking
 * precedence over hover; the optional Squ object is shown on hover and hidden otherwise. While
 * locked, PointDownMouse only plays the lock sound. Otherwise it plays the click sound and uses
 * the Call string to quit or change scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using enu = System.Linq.Enumerable;

public class MenuButton : DALLETROBase
{
	public bool On;
	public bool Lock;
	public Sprite MouseOnSpr;
	public Sprite MouseExitSpr;

	public Sprite MouseLockSpr;

	public GameObject Squ;


	Image r;
	public float RotateSpeed = 10f;
	public Text aText;

	public Color MouseOnColor;
	public Color MouseExitColor;
	public Color MouseLockColor;

	public AudioClip MouseOnClip;
	public AudioClip MouseClickClip;
	public AudioClip MouseLockClip;

	// Use this for initialization
	void Start ()
	{
		r = GetComponent<Image> ();
		r.sprite = MouseExitSpr;
	}

	// Update is called once per frame
	void Update ()
	{
		if(Lock)
		{
			aText.color=MouseLockColor;
			r.sprite = MouseLockSpr;
		}
		else if (On) {
			aText.color=MouseOnColor;
			r.sprite = MouseOnSpr;
			if(Squ){
				tre.Set(Squ.transform);
				Squ.SetActive(true);
			}

		} else if (!On) {
			aText.color=MouseExitColor;
			r.sprite = MouseExitSpr;
			if(Squ){
				tre.Set(Squ.transform);
				Squ.SetActive(false);
			}
		}

	}
	public void OnMouse(){
		On = true;
	}
	public void ExitMouse(){
		On = false;
	}
	public void PointDownMouse(string Call){
		if(Lock){
			sound.PlayEasy(MouseLockClip);
			return;
		}

		sound.PlayEasy(MouseClickClip);
		switch (Call) {
		case "Exit":
			game.Quit();
			break;
		case "Game_Start":
			// On the first start this sets the first-avg-ok flag and hands the stage101 talk data
			// to StoryScriptImporter before opening AVG001; later starts go straight to map.
			if(!f.boolBook["first-avg-ok"]){
				f.boolBook["first-avg-ok"] = true;
				StoryScriptImporter.data3 = data.GetText("talkData/stage101").text;
				scene.Go("AVG001");
			}else{
			scene.Go ("map");
			}
			break;
		// Both gallery calls open the game scene; any other Call string only plays the click
		// sound.
		case "GalleryAbout":
		case "Gallery":
		scene.Go("game");
			break;
		case "Page":
			scene.Go("map");
			break;
		}
	}
}

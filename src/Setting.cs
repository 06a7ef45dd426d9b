/*
 * Drives the options menu. On Start it counts openings in f's storage, writes default settings on
 * the first one and otherwise loads saved values into the sliders and toggles, then applies
 * anti-aliasing, vsync and frame rate from them. The Set properties apply a change at once, while
 * the matching Save methods persist it separately, so a change is stored only once its Save method
 * runs. The static volume and speech speed fields hold the current values for other code to read.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour
{

	public const string ESC = "escape";
	public const float NormaolTimeScale = 1;
    public Scrollbar TotalSoundBar, QuBar, TPFSBar, BGMBar, SEBar,SpeedSpeedBar;
    public Toggle FullScreenToggle, FPSSyncToggle, AAToggle;
	
	public int OpenSettingCount=0;

	public static bool Debug = true;

	public static class KeySetting
	{
		public static string ChangeLockEnemy = "f";
	}

	public static float

		TotalSound = 1,
		BGM_Volume = 0.5f,
		SE_Volume = 0.5f,

		SpeakSpeed = 0.5f;//0-1;
	

	/// <summary>
	/// Maps the 0 to 1 SpeakSpeed onto 0 to 20; 0.5 gives 10.
	/// </summary>
	public static float GetSpeakSpeed ()
	{
		return SpeakSpeed*20;//20 is fix value
	}


	public static class BackgroundName
	{
		public const string desert = "stage_desert";
		public const string forest = "stage_forest";
		public const string sky = "stage_sky";
	}

	public static class SceneName
	{
		public const string game = "game";
		public const string MainMenu = "MainMenu";


		public const string Gallery = "Gallery";
		public const string About = "GalleryAbout";
		public const string PageChoose = "Page";
	}

	void Start ()
	{

		// The counter is saved before the branch, so only the very first opening takes the
		// defaults path.
		OpenSettingCount = f.LoadInt ("OpenSettingCount")+1;
		f.SaveInt ("OpenSettingCount",OpenSettingCount);
		if (OpenSettingCount <= 1) {
			SpeedSpeedBar.value=SpeakSpeed =0.5f;

            TotalSoundBar.value = 1;
			BGMBar.value = BGM_Volume = 1;
			SEBar.value = SE_Volume = 1;

            QuBar.value=0.5f;

			TPFSBar.value = 0.5f;
			FPSSyncToggle.isOn = false;
			AAToggle.isOn = false;
			f.SaveFloat ("SpeakSpeed", SpeakSpeed);
			f.SaveBool ("Screen.fullScreen", Screen.fullScreen);
			f.SaveFloat ("TotalSound", TotalSound);
			f.SaveFloat ("BGM_Volume", BGM_Volume);
			f.SaveFloat ("SE_Volume", SE_Volume);
			f.SaveBool ("QualitySettings.vSyncCount",false);
			f.SaveBool ("QualitySettings.antiAliasing", true);
			f.SaveInt ("QualitySettings.SetQualityLevel", QualitySettings.GetQualityLevel ());
			Application.targetFrameRate=FPS_01_ConvertTo_Int(TPFSBar.value);
			f.SaveInt ("Application.targetFrameRate", Application.targetFrameRate);
		} else {
			//再用存檔設定
			SpeedSpeedBar.value=SpeakSpeed =f.LoadFloat ("SpeakSpeed");

            TotalSoundBar.value = TotalSound = f.LoadFloat("TotalSound");
			BGMBar.value = BGM_Volume = f.LoadFloat ("BGM_Volume");
			SEBar.value = SE_Volume = f.LoadFloat ("SE_Volume");
            // The saved level is divided by 5 to fit the 0 to 1 bar, and Qu maps it back: level 3
            // gives 0.6, and 1 + (int)(0.6 * 4) = 3.
            QuBar.value = f.LoadInt("QualitySettings.SetQualityLevel") / 5f;
			TPFSBar.value = FPS_Int_ConvertTo_01(f.LoadInt("Application.targetFrameRate"));
			FullScreenToggle.isOn = Screen.fullScreen;
			FPSSyncToggle.isOn = f.LoadBool ("QualitySettings.vSyncCount");
			AAToggle.isOn = f.LoadBool("QualitySettings.antiAliasing");
		}
		if(SpeedSpeedBar!=null)
		{
			SpeedSpeedBar.GetComponent<UIBar>().ChangeValue(SpeedSpeedBar.value);
            TotalSoundBar.GetComponent<UIBar>().ChangeValue(TotalSoundBar.value);
            QuBar.GetComponent<UIBar>().ChangeValue(QuBar.value);
            TPFSBar.GetComponent<UIBar>().ChangeValue(TPFSBar.value);
			AA (AAToggle.isOn);
			UseSyn (FPSSyncToggle.isOn);
			TFPS = TPFSBar.value;
		}



	}
	public float SetSpeakSpeed
	{
		set
		{
			SpeakSpeed = value;
		}
	}
	public void SaveSpeadSpeed(){
		f.SaveFloat ("SpeakSpeed", SpeakSpeed);
	}

	public void ToggleFullScreen(bool Full)
	{
		Screen.fullScreen = Full;
		if(Full){
			// Uses the last entry of Screen.resolutions as the full-screen size and records the
			// screen size for the return to windowed mode.
			Resolution max = Screen.resolutions [Screen.resolutions.Length - 1];
			Screen.SetResolution (max.width, max.height,Full,max.refreshRate);
			f.intBook ["oldScreen.width"] = Screen.width;//記營幕大小
			f.intBook ["oldScreen.height"] = Screen.height;//記營幕大小
		}else{
			// When no size was recorded (zero), the current size is recorded and reused.
			if (f.intBook ["oldScreen.width"] == 0 || f.intBook ["oldScreen.height"] == 0) {
				f.intBook ["oldScreen.width"] = Screen.width;//記營幕大小
				f.intBook ["oldScreen.height"] = Screen.height;//記營幕大小
			}
			Screen.SetResolution (f.intBook ["oldScreen.width"], f.intBook ["oldScreen.height"],Full);
		}
		f.SaveBool ("Screen.fullScreen", Screen.fullScreen);
	}


	public float SetTotalSound{
		set {
			AudioListener.volume = value;
			TotalSound = value;
		}
	}
	public void SaveTotalSound()
	{
		f.SaveFloat("TotalSound", TotalSound);
	}

	public float SetBGMVolume
	{
		set
		{
			BGM_Volume = value;
		}
	}
	public void SaveBGMVolume(){
		f.SaveFloat ("BGM_Volume", BGM_Volume);
	}

	public float SetSEVolume
	{
		set
		{
			SE_Volume = value;
		}
	}
	public void SaveSEVolume(){
		f.SaveFloat ("SE_Volume", SE_Volume);
	}

	public void UseSyn(bool use)
	{
		// With vsync on, the frame-rate slider is locked.
		TPFSBar.interactable = !use;
		if (use) {
			QualitySettings.vSyncCount = 1;
		} else {
			QualitySettings.vSyncCount = 0;
		}
		f.SaveBool ("QualitySettings.vSyncCount", use);
	}

	public void AA(bool use)
	{
		if (use) {
			// 2 selects 2x multisampling; 0 turns it off.
			QualitySettings.antiAliasing = 2;
		} else {
			QualitySettings.antiAliasing = 0;
		}
		f.SaveBool ("QualitySettings.antiAliasing", use);
	}

	public float Qu
	{
		set
		{
			// Maps 0 to 1 onto levels 1 to 5: 0 gives 1, 0.5 gives 3, 1 gives 5.
			QualitySettings.SetQualityLevel (1+(int)(value * 4));
		}
	}

	public void SaveQu()
	{
		f.SaveInt ("QualitySettings.SetQualityLevel", QualitySettings.GetQualityLevel ());
		print (QualitySettings.GetQualityLevel ());
	}

	public float TFPS
	{
		set
		{
			Application.targetFrameRate = FPS_01_ConvertTo_Int(value);
			

		}
	}

	public int FPS_01_ConvertTo_Int(float _01)
	{
		// Maps 0 to 1 onto 10 to 150 frames per second: 0.5 gives 80.
		return (10)+(int)(_01*140);//更人性的方式
	}

	public float FPS_Int_ConvertTo_01(int i)
	{
		// Inverse of FPS_01_ConvertTo_Int: 80 gives 0.5.
		return (i-10)/140f;//更人性的方式
	}
	public void SaveTPFS(){
		f.SaveInt ("Application.targetFrameRate", Application.targetFrameRate);
		
	}

	public static float GetSpeakSpeedSecondType()
	{
		// Maps SpeakSpeed onto 1 to 20: 0 gives 1, 0.5 gives 10.5.
		return 1.0f + SpeakSpeed * 19f;
	}
}

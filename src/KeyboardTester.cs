/*
 * Exercises the keyboard class. Start sets up key proxies, and Update polls TargetKey and the
 * modifier keys through the three sensors, printing on press and release.
 */
using UnityEngine;


public class KeyboardTester : MonoBehaviour
{
	
	
	public string From;
	public string To;
	public bool Down;
	public bool Ing;
	public bool Up;
	public string TargetKey = "a";

	
void Start ()
	{
		
		keyboard.Proxy.AddConvertKey("attack","a");
		// ResetAll drops the attack mapping that was just added, so only the From to To mapping
		// stays in effect.
		keyboard.Proxy.ResetAll();
		
		keyboard.Proxy.AddConvertKey(From,To);
	}
	

	
	void Update ()
	{
		
		
		Down = keyboard.DownMoment[TargetKey];
		if (Down)
		{
			print("keyboard.DownMoment[TargetKey];");
		}
		
		
		Ing = keyboard.pressing[TargetKey];
		
		
		Up = keyboard.UpMoment[TargetKey];
		if (Up)
		{
			print("keyboard.UpMoment[TargetKey];");
		}
		
		
		// Down is reused for each check, so at the end of Update it holds the Space result.
		Down = keyboard.DownMoment.Alt;
		if (Down)
		{
			print("keyboard.DownMoment.Alt;");
		}
		Down = keyboard.DownMoment.Ctrl;
		if (Down)
		{
			print("keyboard.DownMoment.Ctrl;");
		}
		Down = keyboard.DownMoment.Enter;
		if (Down)
		{
			print("keyboard.DownMoment.Enter;");
		}
		Down = keyboard.DownMoment.Esc;
		if (Down)
		{
			print("keyboard.DownMoment.Esc;");
		}
		Down = keyboard.DownMoment.Shift;
		if (Down)
		{
			print("keyboard.DownMoment.Shift;");
		}
		Down = keyboard.DownMoment.Space;
		if (Down)
		{
			print("keyboard.DownMoment.Space;");
		}
		
	}
}

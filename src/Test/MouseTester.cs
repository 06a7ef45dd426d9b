/*
 * Each frame, copies the mouse helper's position, button and wheel values into inspector fields.
 * It prints a line on each button press or release and on a wheel-rolling trigger.
 */
using UnityEngine;
namespace Test
{
[HideInInspector]
public class MouseTester : MonoBehaviour {
	
	
	public Vector2 Max;
	public Vector2 Mul;
	public Vector2 Pixel;
	public Vector2 World;
		
		
	public bool Left;
	public bool Right;
	public bool Middle;
	
	public bool WheelRolling;
	public float Wheel;
	bool OldWheelRolling;

	
	void Start () {
		
	}
	
	
	void Update () {
		
		Max = mouse.position.GUIMax;
		Mul = mouse.position.GUIMultiply;
		Pixel = mouse.position.GUIPixel;
		World = mouse.position.WorldPixel;
		
		
		Left = mouse.button.pressing.Left;		
		Right = mouse.button.pressing.Right;		
		Middle = mouse.button.pressing.Middle;
		
		// Wheel accumulates deltas across frames, so it shows the total scroll since start rather
		// than this frame's amount.
		Wheel += mouse.wheel.Delta;
		
		WheelRolling = mouse.wheel.Rolling;
		
		if(mouse.button.DownMoment.Left)
		{
			
			print("mouse.button.DownMoment.Left");
		}
		
		if(mouse.button.UpMoment.Left)
		{
			print("mouse.button.UpMoment.Left");
		}
		
		if(mouse.button.DownMoment.Middle)
		{
			print("mouse.button.DownMoment.Middle");
		}
		
		if(mouse.button.UpMoment.Middle)
		{
			print("mouse.button.UpMoment.Middle");
		}
		
		if(mouse.button.DownMoment.Right)
		{
			print("mouse.button.DownMoment.Right");
		}
		
		if(mouse.button.UpMoment.Right)
		{
			print("mouse.button.UpMoment.Right");
		}
		
		if(logic.MomentTrigger(OldWheelRolling,mouse.wheel.Rolling))
		{
			print("Logic.MomentTrigger(OldWheelRolling, mouse.wheel.Rolling)");
		}
		
		// This is stored after the check, so the next frame's MomentTrigger receives this frame's
		// value as the old one.
		OldWheelRolling = mouse.wheel.Rolling;
		
	}
}}

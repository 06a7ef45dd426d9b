/*
 * Exposes three KeySensor instances over Input.GetKeyDown, GetKey and GetKeyUp, each indexed by
 * key name. Every lookup first passes the name through Proxy, a static map shared by all three
 * sensors. As a result, a registered proxy name reads the real key it stands for.
 */
using UnityEngine;
using System.Collections.Generic;

public static class keyboard
{
	
	public static readonly KeySensor DownMoment;
	public static readonly KeySensor pressing;
	public static readonly KeySensor UpMoment;

	static keyboard()
	{
		
		DownMoment = new KeySensor(Input.GetKeyDown);
		pressing = new KeySensor(Input.GetKey);
		UpMoment = new KeySensor(Input.GetKeyUp);
		
	}

	public class Proxy
	{
		
		private static Dictionary<string,string> Converter = new Dictionary<string,string>();
		
		public static void ResetAll()
		{
			
			Converter.Clear();
			
			Debug.Log( "keyboard:清除所有代理按鍵");
		}
		
		/// <summary>
		/// A repeated proxy name replaces its old target and logs the change instead of throwing.
		/// </summary>
		public static void AddConvertKey(string proxy,string real)
		{
			if (Converter.ContainsKey(proxy))
			{
				
				Debug.Log("keyboard:[" + proxy + "]已經代理，將會去除舊的更換成新的[" + real + "]");
				
				Converter[proxy] = real;
			}else
			{
				
				Converter.Add(proxy,real);				
				
				Debug.Log("keyboard:[" + proxy + "]代理[" + real + "]");
			}
			
		}
		
		/// <summary>
		/// Names with no entry pass through unchanged. Lookup is one level only, so with A mapped
		/// to B and B mapped to C, asking for A reads key B.
		/// </summary>
		public static string GetRealKey(string name)
		{

			bool Convert = Converter.ContainsKey(name);
			if (Convert)
			{				
				return Converter[name];
			}else
			{				
				return name;
			}
		}
		
		
		
		
	}
	
	public class KeySensor
	{
		
		private System.Func<string,bool> baseSensor;
		
		public KeySensor(System.Func<string,bool> baseSensorIn)
		{
			baseSensor = baseSensorIn;
		}
		
		
		private bool Yes(string key)
		{
			
			return baseSensor(keyboard.Proxy.GetRealKey(key));
		}
		
		public bool this [string Key]
		{
			
			get{return Yes(Key);}
		}
		
		public bool Enter
		{
			
			get{return Yes("return");}
		}
		public bool Space
		{
			
			get{return Yes("space");}
		}
		public bool Shift
		{
			
			// Either the left or the right key counts, and holding both still gives true.
			get{return Yes("left shift") || Yes("right shift");}
		}
		
		public bool Ctrl
		{
			
			get{return Yes("left ctrl") || Yes("right ctrl");}
		}
		public bool Alt
		{
			
			get{return Yes("left alt") || Yes("right alt");}
		}
		public bool Esc
		{
			
			get{return Yes("escape");}
		}
	}
}

/*
 * Runs DataConvert round trips once at start and shows the results in the inspector fields Data
 * and OutData.
 */
using UnityEngine;
namespace Test
{
public class DataConvertTester : DALLETROBase {
	
	
	public byte[] Data;
	public string OutData;
	
	public string TestSource = "HAHAHA 大色狼";
	
	public int testa = 1;
	
	public class test{
		public float a = 1;
		public float b = 2;
		public float c = 3;
		public string d;
		public string e;
		public string f;
		public string[] aaa = new string[10];
		public override string ToString()
		{
			return (a + b + c).ToString() + d + e + f + string.Join(",",aaa);
		}
	}
	// Use this for initialization
	void Start () {
		
		// A testa of 2 runs the XML round trip and then the UTF-8 one, which overwrites both
		// fields. A testa of 1 runs only the UTF-8 round trip, and any other value does nothing.
		if ( testa == 2 || testa == 1)
		{
			if (testa == 2)
			{
				test b = new test();
				Data = DataConvert.DataToBytes(b);
				test ab = DataConvert.BytesToData<test>(Data);
				OutData = ab.ToString();
			}
			Data = DataConvert.StringToBytes(TestSource);
			OutData = DataConvert.BytesToString(Data);				
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}}

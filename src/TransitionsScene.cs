using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 沉浸式场景转换，带渐变特效
/// </summary>
public class TransitionsScene : DALLETROBase 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}

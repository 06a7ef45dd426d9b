using UnityEngine;

/// <summary>
/// 触发后旋转（Z轴）
/// </summary>
public class TriggerToRotate : DALLETROBase
{
	public bool toRotate;
	public float Speed = 120.0f;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (toRotate)
		{
			RotateZ(Speed * t.delta);
		}
	}

	public void StartRotate()
	{
		toRotate = true;
	}

	/// <summary>
	/// Resetting to 0 means the next spin starts upright.
	/// </summary>
	public void EndRotate()
	{
		toRotate = false;
		tre.Set(transform);
		tre.zAngle = 0f;
	}
}

using UnityEngine;

/// <summary>
/// 平移弹力球失坐标至屏幕一侧
/// </summary>
public class TranslateSpringToScreen : DALLETROBase
{
	public SpringJoint2D aSpringJoint2D;
	// Relative to the ratio of the screen.
	public Vector3 v;

	// Use this for initialization
	void Start()
	{
		// Stored in viewport units, so the anchor keeps the same screen spot when the camera
		// changes.
		v = Camera.main.WorldToViewportPoint(aSpringJoint2D.connectedAnchor);
	}

	// Update is called once per frame
	void Update()
	{
		aSpringJoint2D.connectedAnchor = Camera.main.ViewportToWorldPoint(v);
	}
}

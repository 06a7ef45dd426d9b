/*
 * Shows a message panel that, after Show, travels to the Transform in MoveTo and steps forward
 * through the spots of its GameHelperz. SpringStart makes the first approach and then sets
 * InttoOver. From then on, Update does the moving and counts NowTime while the panel rests on its
 * target. Each frame the panel records its arrival in aGameHelperz.Stable at PositionIndex; once
 * it has arrived, OccupancyHandle may reassign MoveTo and PositionIndex. When NowTime reaches
 * LiveTime, the CanvasGroup fades out, the slot is released and the object is destroyed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameHelper : DALLETROBase 
{
	public float LiveTime = 2;
	public float AlphaFadeSpeed = 1f;

	public Text TalkText;
	public float NowTime;
	public CanvasGroup aCanvasGroup;

	public bool ShowedTime;

	public Transform MoveTo;
	public float Speed = 10f;

	private Vector3 v;

	public float SmoothTime = 0.3f;
	public float SpringEndTime = 5f;
	public bool InttoScene = true;
	public bool InttoOver;

	public bool TargetIsArrived;

	public int PositionIndex;

	public GameHelperz aGameHelperz;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (ShowedTime)
		{
			TargetIsArrived = Equals(this.transform.position, MoveTo.position);
			aGameHelperz.Stable[PositionIndex] = TargetIsArrived;

			// Always check weather to change occupancy.
			if (TargetIsArrived)
			{
				aGameHelperz.OccupancyHandle(this);
			}

			if (InttoScene)
			{
				InttoScene = false;
				StartCoroutine(SpringStart());
			}

			if (InttoOver)
			{
				if (Equals(this.transform.position, MoveTo.position))
				{
					// NowTime is not reset when OccupancyHandle moves the panel on, so LiveTime
					// covers the summed resting time across spots.
					NowTime += t.delta;
				}
				else if (Vector3.Distance(this.transform.position, MoveTo.position) > 0.1f)
				{
					this.transform.position = Vector3.SmoothDamp(
						this.transform.position, MoveTo.position, ref v, SmoothTime);
				}
				else
				{
					this.transform.position = Vector3.MoveTowards(
						this.transform.position, MoveTo.position, t.delta * Speed);
				}
			}
			else
			{
				NowTime = 0;
			}
		}
		if (NowTime >= LiveTime)
		{
			aCanvasGroup.alpha -= t.delta * AlphaFadeSpeed;
			if (aCanvasGroup.alpha <= 0f)
			{
				// The last slot is not cleared here because GameHelperz rewrites it every frame.
				if (PositionIndex < aGameHelperz.Occupancy.Length - 1)
					aGameHelperz.Occupancy[PositionIndex] = false;
				Destroy(this.gameObject);
			}
		}
	}

	public IEnumerator SpringStart()
	{
		while (Vector3.Distance(this.transform.position, MoveTo.position) > 0.1f)
		{
			this.transform.position = Vector3.SmoothDamp(this.transform.position, MoveTo.position, ref v, SmoothTime);
			yield return new WaitForEndOfFrame();
		}

		while (Vector3.Distance(this.transform.position, MoveTo.position) != 0f)
		{
			this.transform.position = Vector3.MoveTowards(this.transform.position, MoveTo.position, t.delta * Speed);
			yield return new WaitForEndOfFrame();
		}
		InttoOver = true;
	}

	public void Show()
	{
		ShowedTime = true;
	}
}

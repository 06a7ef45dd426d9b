/*
 * Runs a queue of GameHelper panels over the Spot transforms. CreateInfomation spawns a panel at
 * index 0 and counts it in WaitCount. Update admits at most one waiting panel per frame into spot
 * 1 and calls Show. After that, each arrived panel calls OccupancyHandle to move up one free spot.
 * Occupancy and Stable are sized to Spot in Start, so CreateInfomation needs Start to have run.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameHelperz : DALLETROBase
{
	public GameHelper HelperCreater;
	public bool[] Occupancy;
	public bool[] Stable;
	public Transform[] Spot;
	public int SeeLength = 4;

	public bool TEST_CreateNewOne;
	public string TEST_Text;
	public int WaitCount;

	public bool NewOneInto;

	public bool Overflow
	{
		get
		{
			for (int i = 0; i < Occupancy.Length; i++)
			{
				if (Occupancy[i] == false)
				{
					return false;
				}
			}
			for (int i = 1; i < Stable.Length - 1; i++)
			{
				if (Stable[i] == false)
				{
					return false;
				}
			}
			if (WaitCount > 0) 
			{
				return true;
			}
			return false;
		}
	}

	private List<GameHelper> helperz = new List<GameHelper>();

	void Start()
	{
		Occupancy = new bool[Spot.Length];
		Stable = new bool[Spot.Length];
	}

	void Update()
	{
		if (TEST_CreateNewOne)
		{
			TEST_CreateNewOne = false;
			CreateInfomation(TEST_Text);
		}

		// The last Occupancy entry acts as a gate: it is held true so panels stop one spot short,
		// and it opens only on Overflow so the front panel can move into the last spot.
		if (Overflow)
		{
			Occupancy[Occupancy.Length - 1] = false;
		}
		else
		{
			Occupancy[Occupancy.Length - 1] = true;
		}

		// 生成提示体
		for (int i = 0; i < helperz.Count; i++)
		{
			GameHelper item = helperz[i];
			if (item == null)
			{
				// Destroyed panels compare equal to null. The i-- keeps the item that shifts into
				// index i from being skipped.
				helperz.RemoveAt(i--);
			}
			else if (item.PositionIndex == 0 && Occupancy[1] == false)
			{
				WaitCount--;
				item.MoveTo = Spot[1];
				Occupancy[1] = true;
				item.PositionIndex = 1;
				item.Show();
			}
		}
	}

	public void OccupancyHandle(GameHelper helper)
	{
		int li = helper.PositionIndex;
		int newli = vc.Lock(li + 1, 0, Spot.Length - 1);
		if (li != newli && Occupancy[newli] == false)
		{
			Occupancy[li] = false;
			if (newli != Occupancy.Length - 1)
			{
				Occupancy[newli] = true;
			}
			helper.PositionIndex = newli;
			helper.MoveTo = Spot[helper.PositionIndex];
		}
	}

	public void CreateInfomation(string infomation)
	{
		GameObject newhelper = scene.Add(HelperCreater.gameObject);
		GameHelper aGameHelper = newhelper.GetComponent<GameHelper>();
		aGameHelper.transform.SetParent(transform, false);
		aGameHelper.PositionIndex = 0;
		aGameHelper.TalkText.text = infomation;
		Occupancy[0] = true;

		WaitCount++;
		helperz.Add(aGameHelper);
	}
}

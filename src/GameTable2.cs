/*
 * Runs a hex-grid tile-matching battle board with its pause, win and lose flow. Start wraps every
 * tile placed in the scene in a Seat, maps points to seats and records each column's top seat.
 * Update then drops stable tiles into empty seats below, refills empty top seats from recycled or
 * new tiles, and ends the battle when aEnemyzSystem reports FullEnemyDieIs or HP reaches zero.
 * Touching a tile flood-fills its same-type group, which either turns into death tiles or is
 * cleared for damage or healing. Skill helpers apply actions to tiles chosen by condition, point,
 * range, line or at random, and record them in EffectTouchIcon and EffectCounter. The stat blocks
 * that the board reads and changes are defined here too.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameTable2:DALLETROBase
{
	static GameTable2 table;
	/// <summary>
	/// Found with FindObjectOfType on first access and cached; while none is in the scene it
	/// returns null and searches again on each access.
	/// </summary>
	public static GameTable2 Table
	{
		get
		{
			if(table==null)
			{   
				table = FindObjectOfType<GameTable2>();
			}

			return table;
		}
	}
	public Game PlayingGame;
	/// <summary>
	/// 地圖選的關卡
	/// </summary>
	public static string GameStage;
	/// <summary>
	/// 這場戰鬥的總時間
	/// </summary>
	public float AGameTotalTime;
	/// <summary>
	/// 這場戰鬥剩下的時間，不會小於0
	/// </summary>
	public float LessTime
	{
		get
		{
			// Counts from scene load, not from Start; with AGameTotalTime 90, at 100 seconds it
			// gives 0 rather than -10.
			return Mathf.Max(0, AGameTotalTime - Time.timeSinceLevelLoad);
		}
	}
	/// <summary>
	/// 看看目前場上有哪些方塊
	/// note:實際發生在ReBorn之後,所以不要誤會以為是已經滿的陣列
	/// </summary>
	[HideInInspector]
	public List<TouchIcon> TouchIconz;
	public Sprite[] Imagez = new Sprite[6];
	public bool Playing;	

	public PlayerInfomation aPlayerInfomation;
	public EnemyzSystem aEnemyzSystem;
	public GameObject HeartTarget;

	/// <summary>
	/// Neighbour offsets of the hex grid: besides the four axis steps, (1,1) and (-1,-1) are
	/// adjacent but (1,-1) and (-1,1) are not, so (2,2) touches (3,3) but not (3,1).
	/// </summary>
	static readonly HexagonPoint[] SixPosible = new HexagonPoint[]{
		new HexagonPoint(0,1),
		new HexagonPoint(1,1),
		new HexagonPoint(1,0),
		new HexagonPoint(-1,0),
		new HexagonPoint(0,-1),
		new HexagonPoint(-1,-1),
	};

	public EnemyAI Enemy
	{
		get
		{
			return aEnemyzSystem.LockingEnemy;
		}
	}

	/// <summary>
	/// Filled once in Start from the tiles placed in the scene; every board lookup treats a point
	/// missing from it as off the board.
	/// </summary>
	public Dictionary<HexagonPoint,Seat>PointToSeat = new Dictionary<HexagonPoint, Seat>();
	public GameObject SeatzParent;
	public GameObject SeatPrototype;
	public GameObject TouchzParent;
	public GameObject TouchPrototype;

	/// <summary>
	/// 低於彼,ParentCode,不算消除
	/// </summary>
	public int InadequateToDeath;

	/// <summary>
	/// 頂部一排排,等著落下去的候補廚子
	/// </summary>
	public Seat[] TopSeatz;

	/// <summary>
	/// 準備要復活的Icon
	/// </summary>
	public List<TouchIconRow> WaitToBorn = new List<TouchIconRow>();
	/// <summary>
	/// Number of columns; sizes TopSeatz, BufferTime and WaitToBorn, so every top tile's Point.x
	/// must be below it or Start indexes past TopSeatz.
	/// </summary>
	public int RowCount;
	public float BufferTimeLength = 0.15f;
	/// <summary>
	/// Per column, the earliest t.total at which ReBorn may drop the next tile into that column's
	/// top seat.
	/// </summary>
	float[] BufferTime;

	/// <summary>
	/// Must run before the first Update, because FallMoving and ReBorn rely on the seats,
	/// PointToSeat and the per-column arrays built here.
	/// </summary>
	void Start()
	{
		// Shots pooled in an earlier battle went with its scene.
		IconTouchPerformance.clear();
		BufferTime = new float[RowCount];
		PlayingGame = FindObjectOfType<Game>();

		TopSeatz = new Seat[RowCount];
		TouchIconz.Clear();
		TouchIconz.AddRange(FindObjectsOfType<TouchIcon>());
		for (int i = 0; i < TouchIconz.Count; i++) 
		{
			var TouchIcon = TouchIconz[i];
			var go = scene.AddUnder(SeatPrototype, SeatzParent);
			go.name = TouchIcon.Point.ToString()+" seat";
			Seat seat =go.GetComponent<Seat>();
			seat.transform.localPosition = TouchIcon.transform.localPosition;
			seat.Point = TouchIcon.Point;
			seat.On = TouchIcon;
			TouchIcon.seat = seat;
			// Add throws if two scene tiles share a Point.
			PointToSeat.Add(TouchIcon.Point, seat);
			// Top seats are where refills enter; CheckTop marks the highest seat of each column,
			// e.g. (1,4) since 4-1 is 3, and (5,6) by the y==6 rule.
			if (CheckTop(TouchIcon.Point)) 
			{
				TopSeatz[TouchIcon.Point.x] = seat;
			}
		}
		WaitToBorn.Clear();
		for (int i = 0; i < RowCount; i++) 
		{
			// One recycle list per column; ReBorn takes from the end of that column's list.
			WaitToBorn.Add(new TouchIconRow());
		}

		// Starting the heal baseline at current HP keeps the first frame from showing a heal
		// number.
		OldHP = aPlayerInfomation.HP.V;

		WhenChange.Stop();
	}

    public GameObject aShotToEnemy;
    public GameObject aShotToPlayer;


	public GameObject GamePausing;
	void Update()
	{
        t.myTotal += t.delta;
        // Escape flips between paused and running; the Playing check below then skips falling,
        // refilling and the end checks while paused.
        if (keyboard.DownMoment["escape"])
		{

			if (Playing)
			{
				StopTime();
				Time.timeScale = 0;
				GamePausing.SetActive(true);
			}
			else
			{
				ContinueTime();
				Time.timeScale = Setting.NormaolTimeScale;
				GamePausing.SetActive(false);
			}
			
			Playing = !Playing;
		}
		if (Playing==false) {
			return;
		}
		// Falling runs before refilling, so a top seat emptied by a fall this frame can be
		// refilled in the same frame if its column's buffer time has passed.
		if (noFall==false) 
		{
			FallMoving ();
			ReBorn ();
		}

		// Victory is checked first, so if the enemies die and HP reaches zero in the same frame
		// the battle counts as won. Setting Playing false makes later frames return before these
		// checks, so GameEndToShow runs once.
		if (aEnemyzSystem.FullEnemyDieIs) 
		{
			PlayingGame.finalWinOrLose = Game.WinOrLose.Win;
			Playing = false;
			aWoman.GetVitory();
			PlayingGame.GameEndToShow();

		}
		else if (aPlayerInfomation.HP.V==0) 
		{
			PlayingGame.finalWinOrLose = Game.WinOrLose.Lose;
			Playing = false;
			aWoman.Dead();

			PlayingGame.GameEndToShow();
			//死掉了
		}
		// Any HP rise appears as one heal number: OldHP 50 and HP 62 show 12. Drops are not shown
		// here; HurPlayer moves OldHP down itself.
		if (OldHP<aPlayerInfomation.HP.V)
		{
			HealCreaterPlayer.CreateAt(HeartTarget.transform.position, aPlayerInfomation.HP.V-OldHP);
            OldHP = aPlayerInfomation.HP.V;
		}
	}

	public void ContinueTime()
	{
        t.myTimeState = t.MyTimeState.Playing;
    }

	public void StopTime()
	{
        t.myTimeState = t.MyTimeState.Stop;
    }

    public AudioClip MakeBlock;
    public AudioClip Clean;
    public AudioClip AutoClean;
    public AudioClip DeathWrongTry;
    public PlayerHelperAI aPlayerHelperAI;
    public AudioClip EnemyBeAttackSound;
	public bool noFall = false;

    public Color Normal = Color.white;
    public Color Poisoning;
    public Color Burn;
    public Color Ice;

	/// <summary>
	/// A column's top seat is refilled only when it is unclaimed, empty and past its buffer time,
	/// so each column gains at most one tile per BufferTimeLength.
	/// </summary>
	void ReBorn()
	{
		for (int i = 0; i < TopSeatz.Length; i++) 
		{
			Seat seat = TopSeatz[i];
			if (seat.SomethingOne==false) 
			{
				if (seat.On == null) 
				{
					if (BufferTime [i] <= t.total) 
					{
						TouchIconRow row = WaitToBorn [i];

						TouchIcon touchIcon;

						// With no recycled tile waiting for this column, a new one is built at
						// zero scale in the fullEmpty state and added to TouchIconz.
						if (row.TouchIconz.Count == 0) 
						{
							var go = scene.Add (TouchPrototype);
							go.transform.SetParent (TouchzParent.transform);
							touchIcon = go.GetComponent<TouchIcon>();
							touchIcon.transform.localScale = Vector2.zero;
							touchIcon.nowState = TouchIcon.State.fullEmpty;
							TouchIconz.Add (touchIcon);

						} else 
						{

							touchIcon = row.TouchIconz [row.TouchIconz.Count - 1];
							row.TouchIconz.RemoveAt (row.TouchIconz.Count - 1);
						}
                        touchIcon.Ini();
                        touchIcon.seat = seat;
						touchIcon.transform.localPosition = seat.transform.localPosition;
						touchIcon.Point = seat.Point;
						seat.On = touchIcon;
						seat.SomethingOne = true;

						BufferTime [i] = t.total + BufferTimeLength;

						// The tile starts in showing with its collider on; FallMoving and
						// GetSameAround pass it over while it stays in that state.
						touchIcon.nowState = TouchIcon.State.showing;
						var col = touchIcon.GetComponent<Collider2D> ();
						col.enabled = true;
					}
				}

			}
		}
	}

	/// <summary>
	/// Each stable tile drops one step, to y-1 in the same column, when CanFall finds that seat
	/// empty. The lower seat is claimed before the old one is released, and the tile turns moving,
	/// so it is not moved again in this pass.
	/// </summary>
	void FallMoving()
	{
		for (int i = 0; i < TouchIconz.Count; i++)
		{
			var TouchIcon = TouchIconz[i];
			if (TouchIcon.nowState!=TouchIcon.State.stable) 
			{
				continue;
			}

			var p = new HexagonPoint (TouchIcon.Point.x, TouchIcon.Point.y - 1); 
			if(CanFall (p))
			{
				Seat seat = PointToSeat [p];
				seat.On = TouchIcon;
				TouchIcon.Target = seat.transform.localPosition;
				TouchIcon.seat.On = null;
				TouchIcon.seat.SomethingOne = false;
				TouchIcon.seat = seat;
				TouchIcon.Point = seat.Point;
				TouchIcon.nowState = TouchIcon.State.moving;
			}
		}
	}

	/// <summary>
	/// A non-death tile that is stable or moving starts a match; a death tile breaks the combo and
	/// plays the wrong-try sound; touches while paused and non-death tiles in other states do
	/// nothing.
	/// </summary>
	public void TouchOne(TouchIcon caller)
	{
		if (Playing == false) {
			return;
		}
		if (caller.iconType!=TouchIcon.IconType.death)
		{
			if (caller.nowState == TouchIcon.State.stable || caller.nowState == TouchIcon.State.moving)
			{
				CleanAroundAndCountAndHurt(caller);
				return;
			}
		}

		if (caller.iconType== TouchIcon.IconType.death)
		{
			aComboSystem.ComboLoss();
			sound.Volume_MultiplyType = 1;
			sound.Play(DeathWrongTry);
		}
	}

	public void CleanAroundAndCountAndHurt(TouchIcon caller)
	{
		var Around = new List<TouchIcon>();
		var seat = caller.seat;

        if (!seat)
        {
            print ("error");
            return;
        }

        // The touched tile joins its own group unless GetSameAround rejects it, for example for
        // IceLock; then the list stays empty, C is 0, and when InadequateToDeath is 0 or more only
        // the combo is lost.
        GetSameAround(caller.iconType, seat.Point, Around);

		var C = Around.Count; 

        
		// A group of InadequateToDeath tiles or fewer turns into death tiles; with
		// InadequateToDeath 2, a pair becomes two death tiles and three linked tiles clear.
		if (C <= InadequateToDeath) 
		{
			aComboSystem.ComboLoss();
			for (int i = 0; i < Around.Count; i++) {
				Around [i].SetIconTypeDeath(IconTouchPerformance.ToBlockType.Wrong);
			}
		} else 
		{
				aComboSystem.ClickIsIn(caller);
				for (int i = 0; i < Around.Count; i++) {
					var around = Around [i];
					around.SetIconCleaning ();
					if (caller.iconType == TouchIcon.IconType.heart) {

						// Around.Count equals C, so each tile's Heal is just magnificationHeal:
						// with C 4 and 1.5, 6/4 gives 1.5.
						around.Heal = (C* aPlayerInfomation.magnificationHeal) / Around.Count;
						around.Hurt = 0;
					} else {
						// Damage is split evenly, so the group's total Hurt is EliminateEffect(C)
						// times magnificationAT.
						var HurtValue = Formula.EliminateEffect(C) * aPlayerInfomation.magnificationAT / Around.Count;
                        around.Heal = 0;
                        around.Hurt = HurtValue;
					}
				}
				// The group heals once, by its size.
				if (caller.iconType == TouchIcon.IconType.heart) {
					// With C 4, baseHeal 2 and magnificationHeal 1.5 the player gains 9, which the
					// next Update shows as a heal number.
					aPlayerInfomation.HP.V += (C+aPlayerInfomation.baseHeal)
                        * aPlayerInfomation.magnificationHeal;
				}

				aPlayerHelperAI.Clean(caller.iconType,C);

		}
		// Counted for failed groups too, with the same C.
		PlayingGame.Count(caller.iconType,C);
	}


	/// <summary>
	/// Depth-first flood fill over SixPosible: it adds the tile at center when it matches iconType,
	/// is not death, is stable or moving and has no IceLock, then visits the six neighbours.
	/// Off-board points, empty seats and rejected tiles stop the spread. The Contains check keeps
	/// neighbours from calling each other forever, and recursion can go as deep as the group is
	/// large.
	/// </summary>
	public void GetSameAround(TouchIcon.IconType iconType,HexagonPoint center, List<TouchIcon> Around)
	{
		if (PointToSeat.ContainsKey(center)==false)
		{
            //不存在此處,不做任何動作
			return;
		}

		var seat = PointToSeat[center];
        if (!seat)
        {
            return;
        }

        var TouchIcon = seat.On;
        if (!TouchIcon)
        {
            return;
        }
        if (Around.Contains(TouchIcon))
		{
			return;
		}
		if (TouchIcon.iconType == TouchIcon.IconType.death || (TouchIcon.nowState!=TouchIcon.State.moving && TouchIcon.nowState!=TouchIcon.State.stable))
		{
			return;
		}
        if (TouchIcon.IceLock>0)
		{
			return;
 		}
		if (iconType != TouchIcon.iconType) 
		{
			return;
		}
		Around.Add(TouchIcon);
		for (int i = 0; i < SixPosible.Length; i++) {
			var newCenter = new HexagonPoint (seat.Point.x + SixPosible [i].x, seat.Point.y + SixPosible [i].y);
			GetSameAround(iconType, newCenter, Around);
		}
	}

    /// <summary>
    /// Range counts the centre, so Range 1 returns only the centre and Range 2 adds its neighbours.
    /// Type and death tiles are not checked here. A tile reached again by a shorter path is
    /// expanded again, so every tile within Range is found.
    /// </summary>
    public void GetAround(HexagonPoint center, List<TouchIcon> Around, int Range)
    {
        if (Range <= 0) {
            return;
        }
        if (PointToSeat.ContainsKey(center) == false)
        {
            //不存在此處,不做任何動作
            return;
        }

        var seat = PointToSeat[center];
        if (!seat)
        {
            return;
        }

        var TouchIcon = seat.On;
        if (!TouchIcon)
        {
            return;
        }
        // A tile that is not moving or stable blocks the walk like an empty seat, so tiles
        // reachable only through it are not found.
        if ( TouchIcon.nowState != TouchIcon.State.moving && TouchIcon.nowState != TouchIcon.State.stable)
        {
            return;
        }
        if (!Around.Contains(TouchIcon))
        {
            Around.Add(TouchIcon);
        }
        // Each call with Range above 0 makes six more, so Range 3 can make up to 1+6+36+216 calls
        // before off-board points cut them short.
        for (int i = 0; i < SixPosible.Length; i++)
        {
            var newCenter = new HexagonPoint(seat.Point.x + SixPosible[i].x, seat.Point.y + SixPosible[i].y);
            GetAround(newCenter, Around,Range-1);
        }
    }

    /// <summary>
    /// 英雄受傷!!
    /// </summary>
    /// <param name="h"></param>
	public void HurPlayer(float h)
	{
		// Only positive damage counts; DefenseAttackPercent 0.25 turns 20 into 15. OldHP follows
		// the drop so a later heal is measured from the lowered HP.
		if (h>0) 
		{
			var resHeart = h * (1 - aPlayerInfomation.DefenseAttackPercent);
			aPlayerInfomation.HP.V = aPlayerInfomation.HP.V - resHeart;
			HurtValueCreaterPlayer.CreateAt(HeartTarget.transform.position, resHeart);
            print("HurPlayer("+h+")");
			OldHP = aPlayerInfomation.HP.V;
		}
	}

    public ScaleTypeBar BossHPBar;
	public HurtValueCreater HurtValueCreaterPlayer;
    public HealValueCreater HealCreaterPlayer;
	public float OldHP;
    public Woman aWoman;
    public ComboSystem aComboSystem;
    public ScaleTypeBar ComboAddBar;
    public bool AvgPausing;

	/// <summary>
	/// 自訂義英雄晃動
	/// </summary>
	/// <param name="TimeLength">晃動時間</param>
	/// <param name="Power">晃動強度</param>
	public void PlayerBeHit(float delay,float TimeLength,float Power)
	{
        // A new shake is ignored while Sway is enabled, that is, during the shaking phase of one
        // already running.
        if (sway.enabled==false)
        {
            StartCoroutine(swaying(delay,TimeLength, Power));
        }
		
	}

    public Sway sway;
    /// <summary>
    /// WaitForSeconds uses scaled time, so the shake holds while the pause sets timeScale to 0.
    /// Power 10 gives a range of 3 on each axis; Reback runs before Sway is disabled.
    /// </summary>
    IEnumerator swaying(float delay,float TimeLength,float Power)
    {
        yield return new WaitForSeconds(delay);
        sway.enabled = true;
        sway.RangeX = sway.RangeY = Power * 0.3f;
        yield return new WaitForSeconds(TimeLength);

        //回復到平衡點
        sway.Reback();
        sway.enabled = false;
    }

	/// <summary>
	/// 隨機轉換成death
	/// </summary>
	/// <param name="count">數量,必須小於（全部減掉已經是的數量）</param>
    public void RandomSetDeath(int count, out int realCount)
	{
		// realCount is this adjusted count, not the number converted: a pick landing on a
		// non-stable or already-death tile is skipped without another try.
		count=vc.Lock(count,0,TouchIconz.Count - HowMany(TouchIcon.IconType.death));

        realCount = count;
		for (int i = 0; i < count; i++)
		{
			var ti = stochastic.Child (TouchIconz);
            if (ti.nowState!=TouchIcon.State.stable)
            {
                continue;
            }
			if (ti.iconType == TouchIcon.IconType.death)
			{
				continue;
			}
			ti.SetIconTypeDeath(IconTouchPerformance.ToBlockType.Skill);
		}
	}

	/// <summary>
	/// Goes through DoSomethingByCondition, so deleted tiles are also recorded in EffectTouchIcon
	/// and EffectCounter.
	/// </summary>
	public void DeleteByCondition(Func<TouchIcon,bool> Method)
	{
		DoSomethingByCondition(Method,(TouchIcon ti)=>
			{
				ti.Delete();
			});
	}

	public void DeleteByXLine(int X)
	{
		DeleteByCondition((TouchIcon ti)=>
			{
				return ti.Point.x == X;
			});
	}

	public void DeleteByYLine(int Y)
	{
		DeleteByCondition((TouchIcon ti)=>
			{
				return ti.Point.y == Y;
			});
	}

	/// <summary>
	/// 刪除在一點的的TouchIcon
	/// </summary>
	public void DeleteByHexagonPoint(HexagonPoint p)
	{
		// Uses DirectDelete, while the line deletes call Delete.
		DoSomthingByHexagonPoint(p,(TouchIcon ti)=>
			{
				
				ti.DirectDelete();
			});
	}

    /// <summary>
    /// Together with EffectTouchIcon, counts every tile touched by the DoSomething helpers and
    /// ChangeIcon since the last StartCountEffect.
    /// </summary>
    public Trigger.Count EffectCounter = new Trigger.Count();
    public List<TouchIcon> EffectTouchIcon = new List<TouchIcon>();

    /// <summary>
    /// Only DoSomtingByRandom calls this itself; the other helpers do not reset, so their tiles add
    /// to whatever batch is open.
    /// </summary>
    public void StartCountEffect()
    {
        EffectCounter.ResetCountFromZero();
        EffectCounter.AutoReset = false;
        EffectTouchIcon.Clear();
    }

    /// <summary>
    /// The same state test that touching and the flood fill use: only stable or moving tiles take
    /// effects.
    /// </summary>
    public bool CheckCanEffect(TouchIcon ti)
    {
        return ti.nowState == TouchIcon.State.moving || ti.nowState == TouchIcon.State.stable;
        
    }

    /// <summary>
    /// The condition is asked only of tiles passing CheckCanEffect, and matches run the action in
    /// TouchIconz order.
    /// </summary>
    public void DoSomethingByCondition(Func<TouchIcon, bool> Method, Action<TouchIcon> Somethimg)
    {
        for (int i = 0; i < TouchIconz.Count; i++)
        {
            var ti = TouchIconz[i];
            if (CheckCanEffect(ti))
            {
                if (Method.Invoke(ti))
                {
                    Somethimg.Invoke(ti);
                    EffectTouchIcon.Add(ti);
                    EffectCounter.AddOneAndCheckCompleted();
                }
            }
        }
    }

    public void DoSomthingByHexagonPoint(HexagonPoint p, Action<TouchIcon> Somethimg)
    {
        if (PointToSeat.ContainsKey(p) == false)
        {
            return;
        }
        if (PointToSeat[p].Empty == false)
        {
            var ti = PointToSeat[p].On;
            if (CheckCanEffect(ti))
            {
                Somethimg.Invoke(ti);
                EffectTouchIcon.Add(ti);
                EffectCounter.AddOneAndCheckCompleted();
            }
        }
    }

    public void DoSomthingByAround(HexagonPoint p, int Range, Action<TouchIcon> Somethimg)
    {
        var around = new List<TouchIcon>();
        GetAround(p, around, Range);
        for (int i = 0; i < around.Count; i++)
        {
            var ti = around[i];
            if (CheckCanEffect(ti))
            {
                Somethimg.Invoke(ti);
                EffectTouchIcon.Add(ti);
                EffectCounter.AddOneAndCheckCompleted();
            }
        }

    }

    /// <summary>
    /// Needs Count distinct eligible tiles; each repeat or ineligible pick retries the same slot.
    /// The 100-miss cap is shared by the whole call, so with 5 asked and 3 eligible it applies 3
    /// and stops after 101 misses.
    /// </summary>
    public void DoSomtingByRandom(int Count, Action<TouchIcon> Somethimg)
    {
        StartCountEffect();
        int dyingLoop = 0;
        for (int i = 0; i < Count; i++)
        {
            var ti = stochastic.Child(TouchIconz);
            if ((!EffectTouchIcon.Contains(ti))&&CheckCanEffect(ti))
            {
                Somethimg.Invoke(ti);
                EffectTouchIcon.Add(ti);
                EffectCounter.AddOneAndCheckCompleted();
            }
            else
            {
                dyingLoop++;
                i--;
                if (dyingLoop > 100)
                {
                    break;
                }
            }
            
        }
    }

    /// <summary>
    /// lamda picks the line: 1 is the diagonal where y-x+3 equals V, so V 3 takes y==x and V 6 the
    /// edge CheckTop marks by y-x==3; 2 is row y==V; 3 is column x==V; any other value does
    /// nothing.
    /// </summary>
    public void DoSomthingByLine(Action<TouchIcon> Somethimg,int V, int lamda)
    {
        switch (lamda)
        {
            case 1:
                DoSomethingByCondition((TouchIcon ti) =>
                {
                    return ti.Point.y - ti.Point.x + 3 == V;
                }
                , Somethimg);
                break;
            case 2:
                DoSomethingByCondition((TouchIcon ti) =>
                {
                    return ti.Point.y == V;
                }
                , Somethimg);
                break;
            case 3:
                DoSomethingByCondition((TouchIcon ti) =>
                {
                    return ti.Point.x == V;
                }
                , Somethimg);
                break;
        }
    }

    /// <summary>
    /// Draws until a moving or stable tile comes up. If the board has none, the loop guard throws.
    /// </summary>
    public TouchIcon GetRandomTouchIcon()
    {

        safe.SafeStart();
        TouchIcon ti;
        //用來如果只有消除中的方塊,就讓他GG
        do
        {
            safe.LoopNoToLarge();
            ti = stochastic.Child(TouchIconz);
        }
        while (!CheckCanEffect(ti));
       return ti;
    }

    public GameObject CanvasGame;

    public void CreateBlackView(string argz)
    {
        // An existing Skill_BlackView is reused instead of adding another; SetParent with false
        // keeps its local layout under the canvas.
        var ef =UnityEngine.Object.FindObjectOfType<Skill_BlackView>();
        GameObject go;
        if (ef)
        {
            go = ef.gameObject;
        }
        else
        {
            go = scene.Add(data.GetGameObject("Skill/BlackView"));
        }
        go.transform.SetParent(CanvasGame.transform,false);

        var cs = go.GetComponent<Skill_BlackView>();
        cs.SetData(argz);
    }

    public void DeathDestroy(int count, out int realCount)
    {
        realCount = 0;
        var ac = count;
        safe.SafeStart();
        // Takes the first count stable death tiles in TouchIconz order, not random ones; realCount
        // is how many were found, which can be fewer than count.
        for (int i = 0; i < TouchIconz.Count; i++)
        {
            if (ac <= 0)
            {
                break;
            }
            TouchIcon ti = TouchIconz[i];
            if (ti.nowState != TouchIcon.State.stable)
            {
                continue;
            }
            if (ti.iconType == TouchIcon.IconType.death)
            {
                realCount++;
                ac--;
                ti.IconBombDeath();
            }
            safe.LoopNoToLarge();
        }
    }

    public void DeathPurify(int count, out int realCount)
    {
        realCount = 0;
        var ac = count;
        safe.SafeStart();
        // Same selection as DeathDestroy, in TouchIconz order, but purifies instead of bombing.
        for (int i = 0; i < TouchIconz.Count; i++)
        {
            if (ac <= 0)
            {
                break;
            }
            TouchIcon ti = TouchIconz[i];
            if (ti.nowState != TouchIcon.State.stable)
            {
                continue;
            }

            if (ti.iconType == TouchIcon.IconType.death)
            {
                realCount++;
                ac--;
                ti.LetIconPurify();
            }
            safe.LoopNoToLarge();
        }
    }


    /// <summary>
    /// Counts tiles in every state, including ones being cleared or shown.
    /// </summary>
    public int HowMany(TouchIcon.IconType iconType)
    {
        int totalCount = 0;
        for (int i = 0; i < TouchIconz.Count; i++)
        {
            if (TouchIconz[i].iconType==iconType)
            {
                totalCount++;
            }
        }
        return totalCount;
    }


    /// <summary>
    /// Acts on the first count stable tiles of iconType in list order: Destroy true clears them,
    /// false rerolls their type, and each is recorded as an effect.
    /// </summary>
    public void ChangeIcon(bool Destroy, TouchIcon.IconType iconType, int count)
    {
        var ac = count;
        for (int i = 0; i < TouchIconz.Count; i++)
        {
            if (ac <= 0)
            {
                break;
            }
            TouchIcon ti = TouchIconz[i];
            if (ti.nowState != TouchIcon.State.stable)
            {
                continue;
            }
            if (ti.iconType == iconType)
            {
                EffectTouchIcon.Add(ti);
                EffectCounter.AddOneAndCheckCompleted();
                ac--;
                if (Destroy)
                {
                    ti.SetIconCleaning();
                }
                else
                {
                    ti.RandomAndIniSetIconType();
                }
            }
        }
    }

    public bool CheckTop(HexagonPoint p)
	{
		// y-x is 3 along one top edge and y is 6 along the other, so (0,3) and (4,6) are both top
		// seats.
		float flag = p.y - p.x;
		return (flag == 3 || p.y == 6);
	}
	public bool CheckBottom(HexagonPoint p)
	{
		// Mirrors CheckTop: x-y of 3 or y of 0, e.g. (5,2) and (1,0).
		float flag = p.x - p.y;
		return (flag == 3 || p.y == 0);
	}

	/// <summary>
	/// Returns true only when p is on the board and its seat is Empty; every other path, including
	/// the checks on a moving tile, returns false.
	/// </summary>
	public bool CanFall(HexagonPoint p)
	{
		if(PointToSeat.ContainsKey(p))
		{
            var seat = PointToSeat[p];
            var TouchIcon =seat.On;
            if(seat.Empty)
            {
                return true;

            }
            var toP = new HexagonPoint(p.x, p.y - 1);
            if (TouchIcon.nowState == TouchIcon.State.moving)
            {
                if (PointToSeat.ContainsKey(toP)) {
                    var Fseat = PointToSeat[toP];
                    if (Fseat.On && Fseat.On.nowState==TouchIcon.State.stable) 
                    {
                        return false;
                    }
                } else
                {
                    return false;
                }
            }

            return false;
		}

		return false;
	}

    public ParticleSystem WhenChange;
    /// <summary>
    /// Start stops WhenChange, so it stays still until this plays it.
    /// </summary>
    public void PlayChangeEffect()
    {
        WhenChange.Play();
    }
}
/// <summary>
/// Unity does not call Update on this plain class, so its owner must call it each frame to age
/// SpecailStateList.
/// </summary>
[Serializable]
public class CharacterInfomation
{
    public string name;
    public TouchIcon.IconType  Attributes;
    public LockFloat HP;
    public float baseAT;
    public float baseHeal;

    public float magnificationAT = 1;
    public float magnificationHeal = 1;

    public float DefenseAttackPercent;

    public TouchIconElementz touchIconElementz;
    public List<SpecailState> SpecailStateList = new List<SpecailState>();


    public void Update()
    {
        SpecailStateHandle();
    }

    void SpecailStateHandle()
    {
        for (int i = 0; i < SpecailStateList.Count; i++)
        {
            SpecailState s = SpecailStateList[i];


            s.Time += t.delta;
            if (s.Time >= s.ContinueTime)
            {
                // RemoveAt(i--) keeps the loop on the element that slides into slot i; a state
                // left at the default ContinueTime of infinity never expires.
                SpecailStateList.RemoveAt(i--);
            }
        }
    }
}

[Serializable]
public class PlayerInfomation : CharacterInfomation
{
}

[Serializable]
public class EnemyInfomation:CharacterInfomation
{
    public float TimeCycle;//敵人攻擊每回合 的時間
}

[Serializable]
public class TouchIconRow
{
    public List<TouchIcon> TouchIconz = new List<TouchIcon>();

}

[Serializable]
public class TouchIconElementz
{
    const int ElementTypeCount = 6;

    /// <summary>
    /// Indexed by the enum's numeric value, so only IconType values 0 to 5 fit.
    /// </summary>
    public float[] Valuez = new float[ElementTypeCount];
    public float Get(TouchIcon.IconType aIconType)
    {
        return Valuez[(int)aIconType];
    }

    public void Set(TouchIcon.IconType aIconType,float value)
    {
        Valuez[(int)aIconType ] = value;
    }
}

[Serializable]
public class SpecailState
{
    public string name;
    public float Time;
    public float ContinueTime = float.PositiveInfinity;
    public Trigger.Time ChangeCycle = new Trigger.Time();
    public float HpChangePerCount;

}

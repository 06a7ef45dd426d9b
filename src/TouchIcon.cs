/*
 * Drives one icon on a GameTable2 board: its type and sprite, its seat and point, its status
 * effects and its life cycle. Update runs a state machine. Showing grows the icon, and moving
 * slides it to its seat. Cleaning fades it, queues it in table.WaitToBorn, sends its heal or
 * attack through Performance, rerolls its type and leaves it in fullEmpty, so the icon is reused.
 * Taps arrive through OnMyMouseDown, where ice layers absorb them before table.TouchOne is
 * reached.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 触摸到一个图标后，与该图标同属的其他图标都会消除
/// </summary>
public class TouchIcon : DALLETROBase
{
	public enum IconType
	{
		archer, heart, magic,
		saber, thief, death,
		empty
	}

	public enum State
	{
		stable,
		cleaning,
		fullEmpty,
		showing,
		moving
	}

	#region ● 定数

	public const int IconCount = 5;
	/// <summary>
	/// DeathIndex equals IconCount, 5, which is also death's position in IconType, so table.Imagez
	/// is indexed by type with the death sprite at 5.
	/// </summary>
	public const int DeathIndex = TouchIcon.IconCount;
	public const float NormalScale = 0.5f;
	public const float ScalingSpeed = 2.2f;
	public const float MoveSpeed = 10f;
	/// <summary>图标二次掉落出现时间</summary>
	public const float ReShowTime = 0.1f;
	public const float SmallDistance = 0.1f;

	#endregion
	#region  ● 属性

	/// <summary>占据的座位</summary>
	public Seat seat;
	/// <summary>位置坐标</summary>
	public HexagonPoint Point;
	/// <summary>上一次标记位（一般是消除前的，可用于on）</summary>
	public HexagonPoint OldPoint;
	/// <summary>场景桌控制脚本</summary>
	public GameTable2 table;
	/// <summary>图标属性</summary>
	public TouchIcon.IconType iconType;
	/// <summary>状态量</summary>
	public TouchIcon.State nowState;
	/// <summary>自由的图形渲染器</summary>
	private SpriteRenderer sr;
	/// <summary>移动目标（之后）</summary>
	public Vector2 Target;
	/// <summary>魔术师表演的脚本</summary>
	public IconTouchPerformance Performance;
	/// <summary>消除这个图标可获得魔法量</summary>
	public float Heal;
	/// <summary>这个图标作为魔术师法球击出去的伤害</summary>
	public float Hurt;
	/// <summary>死亡状态触摸自己播放的动画（正在播放中）</summary>
	public bool SelfAnimation;
	/// <summary>点击可造成玩家伤害</summary>
	public float ClickExplosion;
	/// <summary>冰冻状态层数</summary>
	public int IceLock;
	/// <summary>冰冻过了并且血量减少到0的状态</summary>
	public int IceSet;
	public bool Buring;
	public bool Poisoning;

	#endregion

	/// <summary>物体自己对引入数据的解析赋值类</summary>
	public HexagonPointDataImporter pointImport = new HexagonPointDataImporter();
	/// <summary>死亡回退动画等待时间</summary>
	public float DeathRebackTime = 1f;
	/// <summary>持续伤害自带控制器，无需一直调用改变了</summary>
	public Trigger.Time PoisonCycle = new Trigger.Time();
	public bool ExceptionallyIs
	{
		get { return Buring || ClickExplosion > 0 || Poisoning || IceLock > 0; }
	}
	/// <summary>
	/// Clears every status effect and returns PoisonCycle to an infinite cycle. IceSet and
	/// SelfAnimation are left untouched.
	/// </summary>
	public void Ini()
	{
		Performance.SetNormal();
		PoisonCycle.Cycle = float.PositiveInfinity;
		PoisonCycle.NoFirst = true;
		Buring = false;
		ClickExplosion = 0f;
		IceLock = 0;
		Poisoning = false;
	}
	private void Awake()
	{
		table = FindObjectOfType<GameTable2>();

		// HexagonPoint has no Serializable attribute, so the point comes through the importer. The
		// table must be found first because RandomAndIniSetIconType reads table.Imagez.
		Point.x = pointImport.x;
		Point.y = pointImport.y;

		RandomAndIniSetIconType();

		sr = GetComponent<SpriteRenderer>();
	}
	private void Start()
	{
		//初始化
		Ini();
	}
	private void Update()
	{
		//如果 间隔伤害脚步
		if (PoisonCycle.Trigger())
		{
			table.HurPlayer(1);
		}

		tre.Set(transform);

		switch (this.nowState)
		{
			case State.stable:
				{
					tre.xLocalScale = NormalScale;
					tre.yLocalScale = NormalScale;
					sr.color = this.sr.color.AlphaSet(1f);
				}
				break;
			// Alpha falls by ScalingSpeed times t.delta each frame, so from 1 it empties once
			// t.delta has summed to about 0.45 (1 / 2.2).
			case State.cleaning:
				{
					// 图标渐次消除
					this.sr.color = this.sr.color.AlphaUp(-t.delta * ScalingSpeed);

					// 当透明度归零了，意味着消除也结束了
					if (sr.color.a <= 0f && this.Performance.isOver())
					{
						this.Performance.StopAll();

						// 行动后重置
						this.AddToTableReborn();

						// 图标大小归零
						tre.xLocalScale = 0f;
						tre.yLocalScale = 0f;
						sr.color = sr.color.AlphaSet(1f);// 恢复一下透明度
						this.nowState = TouchIcon.State.fullEmpty;

						// 如果是 心
						if (this.iconType == IconType.heart)
						{	// 治疗已在消除时加上，这一发只把它送到玩家
							this.Performance.HealPlayer(table.HeartTarget);
						}
						else if (this.table.Enemy)
						{	//非心
							// 对敌人造成伤害
							if (this.Hurt == 0f && this.Heal == 0f)
							{
							}
							else
							{
								// Non-heart icons fire only when an enemy exists and Hurt or Heal
								// is nonzero. The shot carries Hurt and the icon type.
								ShotToTarget stt = this.Performance.AttackEnemy(table.Enemy.gameObject);
								if (stt)
								{
									stt.Hurt = this.Hurt;
									stt.Heal = 0f;// 眼下血量来源单一
									stt.Attributes = this.iconType;
								}
							}
						}
						// 随机
						RandomAndIniSetIconType();
					}
				}
				break;
			case State.fullEmpty:
				break;
			// From scale 0 this needs t.delta summed to about 0.23 (0.5 / 2.2), and it advances
			// only at exactly NormalScale with full alpha.
			case State.showing:
				{// 场景初始化，图标开始生成的动画
					tre.xLocalScale += t.delta * ScalingSpeed;
					tre.xLocalScale = vc.LockBig(tre.xLocalScale, NormalScale);
					tre.yLocalScale = tre.xLocalScale;

					// 显示完成
					if (tre.xLocalScale == NormalScale)
					{
						if (this.sr.color.a >= 1f)
						{
							this.nowState = State.moving;
						}
					}
				}
				break;
			case State.moving:
				{
					// 贯彻消除位置 静止状态
					Target = table.PointToSeat[Point].Position2D;
					// Target is re-read every frame, so a Point changed mid-move redirects the
					// icon. MoveTowards lands exactly on Target, which the zero-distance test
					// needs.
					Position2D = Vector2.MoveTowards(Position2D, Target, MoveSpeed * t.delta);
					if (Vector2.Distance(Position2D, Target) == 0f)
					{
						nowState = State.stable;
					}
				}
				break;
			default:
				break;
		}
	}


	/// <summary>
	/// 行动后设置状态
	/// </summary>
	private void AddToTableReborn()
	{
		// The collider is disabled so a waiting icon cannot be tapped, and the icon joins the
		// table.WaitToBorn entry at Point.x.
		this.Ini();
		Collider2D col = GetComponent<Collider2D>();
		col.enabled = false;
		table.WaitToBorn[Point.x].TouchIconz.Add(this);
	}

	/// <summary>
	/// Each tap on an iced icon removes one layer, including the last. With IceSet 3, taps show
	/// 2/3, 1/3, then normal, and only the fourth reaches table.TouchOne.
	/// </summary>
	public void OnMyMouseDown()
	{
		// 看看冰冻没，一次去掉一层
		if (IceLock > 0)
		{
			IceLock--;

			if (IceLock == 0)
			{
				Performance.SetIceState((float)IceLock / IceSet);
				Performance.SetNormal();
			}
			else
			{
				Performance.SetIceState((float)IceLock / IceSet);
			}
		}
		else
		{
			// 否则 表现
			this.table.TouchOne(this);
		}
	}

	/// <summary>
	/// 退出舞台
	/// </summary>
	public void Delete()
	{
		// Expects a seat, which is cleared without a check here, unlike DirectDelete. The icon
		// then fades out through cleaning.
		Performance.StopAll();
		seat.On = null;
		seat.SomethingOne = false;
		seat = null;
		nowState = State.cleaning;
	}

	/// <summary>
	/// Skips the fade: the icon goes straight to fullEmpty at scale 0 and is queued for reuse,
	/// keeping its type.
	/// </summary>
	public void DirectDelete()
	{
		Performance.StopAll();
		if (seat)
		{
			seat.On = null;
			seat.SomethingOne = false;
			seat = null;
		} else
		{
			print("maybe bug");
		}

		nowState = State.fullEmpty;
		AddToTableReborn();

		tre.Set(this.transform);
		tre.yLocalScale = tre.xLocalScale = 0f;
	}

	/// <summary>
	/// IceSet keeps the starting layer count so OnMyMouseDown can show IceLock / IceSet.
	/// </summary>
	public void SetIceLock(int Layer)
	{
		if (iconType == IconType.death)
		{
			return;
		} else
		{
			IceLock = Layer;
			IceSet = Layer;
			Performance.SetIce();
		}
	}

	/// <summary>
	/// 普通状态下，得到点击发送的动作消除（普通状态消除指取消了其他状态）
	/// </summary>
	public void SetIconCleaning()
	{
		// 脱离 触摸 集合（其实只有初始化有触摸集合；实际是消除状态，这背后对触摸集合bool变了，确保了下次load物品图标信息出来）
		seat.On = null;
		seat.SomethingOne = false;
		seat = null;

		Performance.PlayToClean();

		nowState = State.cleaning;

		// A burn stored by SetIconBurn pays out here: the character reacts and the player takes
		// ClickExplosion damage once.
		if (ClickExplosion > 0)
		{
			table.aWoman.Burn();
			Performance.DeBurn();

			table.HurPlayer(ClickExplosion);
			ClickExplosion = 0f;
		}
	}
	public void IconBombDeath()
	{
		Performance.PlayDeBlock();
		float time = Performance.AnimatoinTimeLength;
		sr.sprite = null;

		StartCoroutine(WaitBomb(time));
	}

	IEnumerator WaitBomb(float w)
	{
		yield return new WaitForSeconds(w);
		DirectDelete();
		NewIconType();
	}

	public void RandomAndIniSetIconType()
	{
		Ini();
		Performance.StopAll();
		NewIconType();
	}
	/// <summary>
	/// 随机换脸
	/// </summary>
	private void NewIconType()
	{
		int arandomint = stochastic.InValue(IconCount);
		iconType = (IconType)arandomint;	// perfect!!!
		SpriteRenderer lsr = GetComponent<SpriteRenderer>();
		lsr.sprite = table.Imagez[arandomint];
	}

	// ● 异常状态设置**********************************------------
	public void SetIconBurn(float h)
	{
		if (iconType == IconType.death)
		{
			return;		//! 有点儿多余，消除会怎样真也在我手里				
		} else
		{
			this.Performance.SetBurn();
			Buring = true;
			ClickExplosion = h;
		}
	}

	/// <summary>
	/// The type changes 0.5 s after Performance.Change. A StopAllCoroutines from SetIconTypeDeath
	/// or LetIconPurify in between cancels the change.
	/// </summary>
	public void ChaneIconBySkillTo(IconType newIconType)
	{
		if (iconType == IconType.death)
		{
			return;		//! 有点儿多余，消除会怎样真也在我手里				
		} else
		{
			Performance.Change();
			StartCoroutine(WhenChanging2(newIconType));
		}
	}

	IEnumerator WhenChanging2(IconType newIconType)
	{
		yield return new WaitForSeconds(.5f);
		SpriteRenderer s = GetComponent<SpriteRenderer>();
		iconType = newIconType;
		s.sprite = table.Imagez[(int)newIconType];
	}

	public void ChangeIconBySkill()
	{
		if (iconType == IconType.death)
		{
			return;		//! 有点儿多余，消除会怎样真也在我手里				
		} else
		{
			Performance.Change();
			StartCoroutine(WhenChanging());
		}
	}

	IEnumerator WhenChanging()
	{
		yield return new WaitForSeconds(.5f);
		NewIconType();
	}
	public void SetIconPoison(float TimeCycle)
	{
		if (iconType == IconType.death)
		{
			return;		//! 有点儿多余，消除会怎样真也在我手里				
		} else
		{
			Poisoning = true;
			Performance.SetPoison();
			PoisonCycle.Cycle = TimeCycle;
			PoisonCycle.AutoRefresh = true;
			PoisonCycle.RefreshTrigger();
		}
	}

	/// <summary>
	/// Ini runs first, so turning to death clears all status effects. StopAllCoroutines cancels any
	/// pending change or earlier death timer.
	/// </summary>
	public void SetIconTypeDeath(IconTouchPerformance.ToBlockType toBlockType)
	{
		Ini();
		iconType = IconType.death;
		Performance.StopAll();
		Performance.PlayToBlock(toBlockType);

		switch (toBlockType)
		{
			// A wrong move keeps the current sprite for 0.9 s while SelfAnimation is set, then
			// shows the death sprite with no timed return.
			case IconTouchPerformance.ToBlockType.Wrong:
				SelfAnimation = true;
				StopAllCoroutines();
				StartCoroutine(ReSelf(.9f));
				break;
			// A skill shows the death sprite at once and returns to a random type after
			// DeathRebackTime.
			case IconTouchPerformance.ToBlockType.Skill:
				sr.sprite = table.Imagez[DeathIndex];
				StopAllCoroutines();
				StartCoroutine(Reback());
				break;
			default:
				break;
		}
	}

	IEnumerator ReSelf(float timeBack)
	{
		yield return new WaitForSeconds(timeBack);
		SelfAnimation = false;
		sr.sprite = table.Imagez[DeathIndex];
	}

	IEnumerator Reback()
	{
		yield return new WaitForSeconds(DeathRebackTime);
		RandomAndIniSetIconType();
		Performance.PlayReback();
	}

	public void LetIconPurify()
	{
		RandomAndIniSetIconType();
		StopAllCoroutines();
		Performance.PlayToPurify();
	}
}

[System.Serializable]
public class HexagonPointDataImporter
{
	public int x;
	public int y;
}

/// <summary>
/// 六边形的定位点
/// </summary>
public struct HexagonPoint
{
	public int x;
	public int y;

	public HexagonPoint(int xIn, int yIn)
	{
		x = xIn;
		y = yIn;
	}

	public override string ToString()
	{
		return x + "," + y;
	}
}

/*
 * Maps up to six equipped item cards to skill slots, recharges their cooldowns every frame, and
 * fires a card's effects when its shortcut key is pressed. Start fills KeyToSkill (from the worn
 * items unless DEBUGTestItem is set) and applies passive cards once. Update calls CardUpdate to
 * advance cooldowns and refresh each SKillButtonImage, then routes key presses to UseSkill.
 * UseSkill checks table state, slot range, charges and cooldown, then applies stat changes through
 * StateUp and interprets the card's special token array against the GameTable2 board. KeyToSkill,
 * SkillButtonImagez and ShortcutKey are parallel arrays indexed by slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerSkill : DALLETROBase
{
	public GameTable2 table;
	public string[] ShortcutKey;
	/// <summary>
	/// Slot i holds the card fired by ShortcutKey[i] and shown on SkillButtonImagez[i]; CardUpdate
	/// indexes it by the button count, so it must be at least that long.
	/// </summary>
	public CardSkill[] KeyToSkill;
	public SKillButtonImage[] SkillButtonImagez;
	/// <summary>
	/// DarkCD and OKCD are the two ends of the button tint that SKillButtonImage.SetByCard blends
	/// by cooldown fraction.
	/// </summary>
	public Color DarkCD;
	public Color OKCD;


	public GameObject ThunderBlack;

	void Start ()
	{
		// With DEBUGTestItem false, slots come from the six worn items; otherwise KeyToSkill keeps
		// what it already holds. Permanent items never fire through UseSkill, so their stat change
		// is applied here, once per Start.
		if (!DEBUGTestItem) {
			for (int i = 0; i < 6; i++) {
				var item = TopSystem.TheTopSystem.PlayerSixWear [i].innerItem;
				if (item) {
					KeyToSkill [i] = item.Card;//指派於技能卡
					if (item.Card.aType == CardSkill.type.PermanentItem) {
						print ("被動上升:" + item.name + "," + item.tip);
						StateUp (item.Card);
					}
				} else {//沒有物品
					// Empty slots hide their button and are set to null so CardUpdate and UseSkill
					// skip them.
					SkillButtonImagez [i].gameObject.SetActive (false);
					KeyToSkill [i] = null;
				}			
			}
		}
		// Refreshes the buttons once so they show the right state before the first Update.
		CardUpdate ();
	}

	/// <summary>
	/// Highest slot index that may be used; buttons past it are disabled and UseSkill ignores them.
	/// The default 6 allows every index up to 6.
	/// </summary>
	public int SkillLastest = 6;
	public bool DEBUGTestItem = true;


	void Update ()
	{
		CardUpdate ();
		// Key i fires slot i; keyboard.DownMoment is looked up by the key string every frame.
		for (int i = 0; i < ShortcutKey.Length; i++) {
			string key = ShortcutKey [i];
			if (keyboard.DownMoment [key]) {
				UseSkill (i);//使用操作
			}
		}
	}

	/// <summary>
	/// 卡片更新
	/// </summary>
	public void CardUpdate ()
	{
		for (int i = 0; i < SkillButtonImagez.Length; i++) {//每個技能
			if (KeyToSkill [i] == null)
				continue;
			var card = KeyToSkill [i];
			Sprite image = card.sprite;
			// Only cards with a sprite are recharged and drawn; a card without one keeps its
			// cooldown frozen.
			if (image != null) {//如果有圖
				// A used-up consumable is held at zero cooldown so it never shows as ready.
				// Otherwise cooldown grows by CDUpValue per second of t.delta, e.g. the default
				// 0.1 reaches a CD.max of 1 after 10 seconds.
				if (card.aType == CardSkill.type.ConsumableItem && card.count == 0) {
					//字數是0
					card.CD.V = 0;
				} else {
					card.CD.V += card.CDUpValue * t.delta;
				}
				SKillButtonImage skb = SkillButtonImagez [i];
				skb.SetByCard (card);
				skb.enabled = i <= SkillLastest;
			}
		}
	}

	/// <summary>
	/// 使用技能
	/// </summary>
	/// <param name="Index">Index.</param>
	public void UseSkill (int Index)
	{
		// Checks run in this order: game not playing, slot beyond SkillLastest, empty slot,
		// passive card, no charges left, cooldown not full. The last two play distinct feedback
		// sounds; the rest return silently.
		if (!table.Playing)
			return;
		if (Index > SkillLastest)
			return;
		CardSkill card = KeyToSkill [Index];
		if (card == null)
			return;
		if (card.aType == CardSkill.type.PermanentItem)
			return;
		if (card.count <= 0) {
			sound.Volume_MultiplyType = 1;
			sound.Play ("sound/SE/se_croll");
			return;
		}
        if (card.CD.V < card.CD.max)
        {
			sound.Volume_MultiplyType = 1;
            sound.Play("sound/SE/se_wrongtry");
            return;
        }//CD不夠
		
		//正式可使用
		if (card.UseSound) {
			sound.Play (card.UseSound);
		}
		// The button resets CD.V to 0 and spends one charge before the effects run, so the card
		// cannot fire again until it recharges.
		SkillButtonImagez [Index].UseSkill (card);
		// Active cards apply their flat stat changes on every use, unlike passive cards, which get
		// them once in Start.
		StateUp (card);
		table.aComboSystem.ClickIsIn (null);
		// special is a flat token list: a keyword followed by its arguments at i+1, i+2 and so on.
		// The loop also visits the argument tokens, which do nothing unless they match a case
		// label.
		for (int i=0; i<card.special.Length; i++) {
			string combinedlineType = card.special [i];
			switch (combinedlineType) {
			case "DrinkVoice":
				table.aWoman.Drink ();
				break;
			
			// Reads the icon type to replace from special[i+2] and its replacement from
			// special[i+3]; icons flagged ExceptionallyIs are left alone.
			case "ChnageTo":
				{
					table.PlayChangeEffect ();
					TouchIcon.IconType icon = (TouchIcon.IconType)int.Parse (card.special [i + 2]);
					table.DoSomethingByCondition (ti => ti.iconType == icon, 
						ti => {
							if ((ti.iconType == icon) && !ti.ExceptionallyIs) {
								ti.ChaneIconBySkillTo ((TouchIcon.IconType)int.Parse (card.special [i + 3]));
							}
						}
					);
					break;
				}
			// special[i+1] gives how many random icons are rerolled.
			case "Change":
				table.PlayChangeEffect ();
				table.DoSomtingByRandom (
					int.Parse (card.special [i + 1]), ti => {
						if (!ti.ExceptionallyIs)
							ti.ChangeIconBySkill ();
					});
				break;
			// special[i+1] is the number of seconds falling is held off; see WaitFall.
			case "wait":
				StartCoroutine (WaitFall (int.Parse(card.special [i + 1])));
				break;
			case "Purify":
			{	int total = 0;
						table.DeathPurify (37,out  total);
			}
						break;
			// Each *_attack keyword passes its icon type to X_attack, with the group size in
			// special[i+1].
			case "sword_attack":
                X_attack(card, i, TouchIcon.IconType.saber);
                break;
            case "thief_attack":
                table.Enemy.aEnemyAction.letThunder();
                ThunderBlack.SetActive(true);
                X_attack(card, i, TouchIcon.IconType.thief);
                break;
            case "magic_attack":
                X_attack(card, i, TouchIcon.IconType.magic);
                break;
            case "archer_attack":
                X_attack(card, i, TouchIcon.IconType.archer);
                break;
            case "death_attack":
                X_attack(card, i, TouchIcon.IconType.death);
                break;
            case "heart_attack":
                X_attack(card, i, TouchIcon.IconType.heart);
                break;
            case "FireBall":
				{
					GameObject fb = scene.Add (data.GetGameObject ("Skill/FireBall"));
					fb.transform.SetParent (table.transform, false); 
					fb.GetComponent<Skill_FireBall> ().Target = table.Enemy;
				}
				break;
			case "Claw":
			{
				// Every enemy in the AI list takes a random hit from stochastic.Value(152, 239)
				// and plays its hurt animation; the claw visual is destroyed after 0.8 seconds.
				foreach (var item in table.aEnemyzSystem.AIz) {//爪影特效
									item.HitAndShowNumber (stochastic.Value (152, 239));
									item.aEnemyAction.letHurt1 ();
				}

                        GameObject claw = scene.Add(data.GetGameObject("Skill/Claw"));
                        claw.transform.SetParent(table.transform, false);
                        Destroy(claw, 0.8f);
			}
			break;
			case "BlackView":
			{
				GameObject bv = scene.Add (data.GetGameObject ("Skill/BlackView"));
				bv.transform.SetParent (table.CanvasGame.transform, false);
				// special[i+1] is passed to the effect unchanged.
				bv.GetComponent<Skill_BlackView> ().SetData (card.special [i + 1]);
			}
			break;
			case "Delete":
				// The Delete keyword's subtype is in special[i+1]; coordinates and other arguments
				// start at special[i+2].
				switch (card.special [i + 1]) {
				case "pointz":
			{
							// Reads x, y pairs from special[i+2] onward until the array ends or a
							// pair fails to parse, deleting each point. Example: Delete pointz 1 2
							// 3 4 at i = 0 deletes (1,2) and (3,4), then stops when index 6
							// reaches the length.
							int LoopCount = 2;
				table.StartCountEffect ();//計算傷害前置
				safe.SafeStart ();
			
							while (true) {
					int x = 0;
					int y = 0;
					if (i + LoopCount < card.special.Length) {
						bool transX = int.TryParse (card.special [i + LoopCount], out x);
									LoopCount++;
						if (i + LoopCount < card.special.Length) {
							bool transY = int.TryParse (card.special [i + LoopCount], out y);
										LoopCount++;
							if (transX && transY) {
								table.DeleteByHexagonPoint (new HexagonPoint (x, y));
							} else {
								break;
							}
						} else {
							break;
						}
					} else {
						break;
					}
					safe.LoopNoToLarge ();
				}
				{
					// Total damage from Formula.EliminateEffect for the deleted count is split
					// evenly, so each affected icon carries an equal share as its Hurt.
					float hurtEliminate = Formula.EliminateEffect (table.EffectTouchIcon.Count) / table.EffectTouchIcon.Count;
					foreach (var item in table.EffectTouchIcon) {
						item.Hurt = hurtEliminate;
					}
				}
				break;
			}
				case "lineX":{
					table.StartCountEffect ();
					// special[i+2] is the line index passed to DeleteByXLine; DeleteByYLine below
					// reads it the same way.
					table.DeleteByXLine (int.Parse (card.special [i + 2]));
					float hurtEliminate = Formula.EliminateEffect (table.EffectTouchIcon.Count) / table.EffectTouchIcon.Count;
					foreach (var item in table.EffectTouchIcon) {
						item.Hurt = hurtEliminate;
					}
					break;
				}
				case "lineY":
						{
							table.StartCountEffect ();
							table.DeleteByYLine (int.Parse (card.special [i + 2]));
							float hurtEliminate = Formula.EliminateEffect (table.EffectTouchIcon.Count) / table.EffectTouchIcon.Count;
							foreach (var item in table.EffectTouchIcon) {
								item.Hurt = hurtEliminate;
							}
							break;
						}
				case "dotFlat":
					table.StartCountEffect ();//計算傷害前置
					safe.SafeStart ();
					int Counter = 2;
					// Same parsing as pointz but in x, y, range triples, each deleting every icon
					// within range of that point; a trailing incomplete triple ends the loop.
					while (true) {
						int x = 0;
						int y = 0;
						int Range = 0;
						if (i + Counter < card.special.Length) {
							bool transX = int.TryParse (card.special [i + Counter], out x);
							Counter++;
							if (i + Counter < card.special.Length) {
								bool transY = int.TryParse (card.special [i + Counter], out y);
								Counter++;
								if (i + Counter < card.special.Length) {
									bool transR = int.TryParse (card.special [i + Counter], out Range);
									Counter++;
									if (transX && transY && transR) {
										table.DoSomthingByAround (new HexagonPoint (x, y), Range,ti=>{ti.Delete();}
                                            );
									} else {
										break;
									}
								} else {
									break;
								}
							} else {
								break;
							}
						} else {
							break;
						}
						safe.LoopNoToLarge ();
					}
					{
						float hurtEliminate = Formula.EliminateEffect (table.EffectTouchIcon.Count) / table.EffectTouchIcon.Count;
						foreach (var item in table.EffectTouchIcon) {
							item.Hurt = hurtEliminate;
						}
					}
					break;
				case "bomb":
					// Deletes the icons around one randomly chosen icon within radius 1; no damage
					// split is set here.
					table.DoSomthingByAround (table.GetRandomTouchIcon ().Point, 1, ti => {
						ti.Delete ();
					});
					break;
				case "defense":
					// special[i+2] is the duration in seconds and special[i+3] the amount added to
					// DefenseAttackPercent.
					StartCoroutine (AddDefense (float.Parse (card.special [i + 2]), float.Parse (card.special [i + 3])));
					break;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Max HP is scaled first, so the percent heal uses the new max: max 100 with
	/// PlayerMaxHpChangePercent 0.1 becomes 110, and PlayerHpChangePercent 0.2 then adds 22. Enemy
	/// HP changes likewise use the enemy's max.
	/// </summary>
	void StateUp (CardSkill card)
	{
		table.aPlayerInfomation.HP.max *= 1 + card.PlayerMaxHpChangePercent;
		table.aPlayerInfomation.HP.V += card.PlayerHpChangePoint;
		table.aPlayerInfomation.HP.V += table.aPlayerInfomation.HP.max * card.PlayerHpChangePercent;
		table.aPlayerInfomation.DefenseAttackPercent += card.PlayerDefenseAttackPercent;//防禦力上升─
		table.Enemy.aEnemyInfomation.HP.V += card.EnemyHpChangePoint;
		table.Enemy.aEnemyInfomation.HP.V += table.Enemy.aEnemyInfomation.HP.max * card.EnemyHpChangePercent;
	}

	/// <summary>
	/// Adds a temporary defense bonus and subtracts the same amount after nSecond seconds, so
	/// overlapping uses stack and unwind independently.
	/// </summary>
	IEnumerator AddDefense (float nSecond, float mAttackDefense)
	{
		table.aPlayerInfomation.DefenseAttackPercent += mAttackDefense;
		yield return new WaitForSeconds (nSecond);
		table.aPlayerInfomation.DefenseAttackPercent -= mAttackDefense;
	}

	/// <summary>
	/// Pauses combo counting and blocks falling for sec seconds, then restores both in reverse
	/// order.
	/// </summary>
	IEnumerator WaitFall(int sec)
	{
		table.aComboSystem.Pause();//先暫停combo
		table.noFall = true;
		yield return new WaitForSeconds(sec);
		table.noFall = false;
		table.aComboSystem.Resume();//再用結束combo暫停
	}
    /// <summary>
    /// Converts the largest multiple of the group size that fits into the current count of that
    /// icon type. Example: group 3 with 7 icons gives 7 / 3 = 2 and changes 6 icons; with only 2
    /// icons nothing changes. The damage split below still runs either way.
    /// </summary>
    void X_attack(CardSkill card, int i, TouchIcon.IconType IconType)
    {
        table.StartCountEffect();
        int mroi = int.Parse(card.special[i + 1]);
        int numberIcon = table.HowMany(IconType);
        if (mroi <= numberIcon)
        {
            int maderatio = numberIcon / mroi;
            table.ChangeIcon(true, IconType, maderatio * (mroi <= numberIcon ? mroi : numberIcon));
        }

        {
            float hurtEliminate = Formula.EliminateEffect(table.EffectTouchIcon.Count) / table.EffectTouchIcon.Count;
            foreach (var item in table.EffectTouchIcon)
            {
                item.Hurt = hurtEliminate;
            }
        }

    }
}

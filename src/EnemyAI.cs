/*
 * Runs one enemy in battle. Ini parses the enemy's key-value text into EnemyData, sets attributes,
 * cycle time, HP, multipliers, name, sprite and idle animation, then builds the special-action
 * table and loads the numbered skills. On each physics step while the table is playing,
 * EnemyActiving advances skill timers, picks one ready skill weighted by chance, plays it and
 * hurts the player. When HP reads exactly zero, a death coroutine waits for pending damage
 * numbers. DataReader turns text into the dictionary, Battle holds the attribute advantage table
 * and hit effects, and EnemyData adds numeric getters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using System;
using UnityEngine.SceneManagement;

public class EnemyAI : DALLETROBase
{
    public GameTable2 Table;
    public TextAsset EnemyData;
    public Trigger.Time AtTimer;
    public Animator aAnimator;
    public EnemyAction aEnemyAction;
    /// <summary>
    /// Parsed data for the current enemy. The special-action delegates read their per-skill
    /// arguments from it, using the skill's Index as a key prefix.
    /// </summary>
    EnemyData edata;
    public SpriteRenderer EnemyImage;
    public List<EnemySkill> EnemySkillz = new List<EnemySkill>();
    public EnemyInfomation aEnemyInfomation;
    public Text EnemyNameText;
    public StateTextShower aStateTextShower;
    public HurtValueCreater aHurtValueCreater;
    public HealValueCreater aHealValueCreater;
    public ScaleTypeBar HPBar;
    [HideInInspector]
    public bool boss;
    public ToHealAction aToHealAction;
    public Image AttributesShower;
    public GameObject UIGroup;
    public CanvasGroup UIGroupAlpha;
	
	#region Special Action List
	
	/// <summary>
	/// Maps a special action name to the delegate run for it. SpecListBook fills it, and it is
	/// handed to each EnemySkill built in Ini.
	/// </summary>
	data.EasyDictionary<string, Action<GameTable2, EnemySkill>> SpecList = 
		new data.EasyDictionary<string, Action<GameTable2, EnemySkill>>();
	#endregion
    List<EnemySkill> SkillCanUse = new List<EnemySkill>();
    /// <summary>
    /// This can run more than once on the same object: ChangeEnemy swaps EnemyData and calls it
    /// again, so EnemySkillz is cleared first.
    /// </summary>
    public void Ini()
    {
		EnemySkillz.Clear();
		
        Table = FindObjectOfType<GameTable2>();
        edata = new EnemyData();
        edata.AddDictionary(DataReader.GetKV(EnemyData.text));
        if (edata.ContainsKey("attributes"))
        {
            // Enum.Parse throws if the value is not an IconType name; a missing key falls back to
            // empty.
            aEnemyInfomation.Attributes = (TouchIcon.IconType)Enum.Parse(typeof(TouchIcon.IconType), edata["attributes"]);
        }
        else
        {
            aEnemyInfomation.Attributes = TouchIcon.IconType.empty;
        }
        AttributesShower.sprite = Table.Imagez[(int)aEnemyInfomation.Attributes];

        if (edata.ContainsKey("time-cycle"))
        {
            aEnemyInfomation.TimeCycle = float.Parse(edata["time-cycle"]);
        }
        else
        {
            aEnemyInfomation.TimeCycle = 20;
        }

        // A boss hides its own bar and drives the shared boss bar instead. FixedUpdate then writes
        // HP into that bar.
        if (edata.ContainsKey("boss") && edata["boss"] == "yes")
        {
            HPBar.gameObject.SetActive(false);
            Table.BossHPBar.gameObject.SetActive(true);
            HPBar = Table.BossHPBar;
            boss = true;           
        }

        aEnemyInfomation.HP.V = aEnemyInfomation.HP.max = edata.GetFloat("hp");
        aEnemyInfomation.magnificationAT = edata.ContainsKey("magnificationAT") ? edata.GetFloat("magnificationAT") : 1.0f;
        aEnemyInfomation.magnificationHeal = edata.ContainsKey("magnificationHeal") ? edata.GetFloat("magnificationHeal") : 1.0f;

        // name and image have no fallback: indexing the dictionary with a missing key throws
        // KeyNotFoundException.
        aEnemyInfomation.name = EnemyNameText.text = edata["name"];
        EnemyImage.sprite = data.GetData<Sprite>("image/monster/" + edata["image"]);

        global::sub.Keep<PolygonCollider2D>(gameObject);

        if (edata.ContainsKey("stay"))
        {
            aAnimator.SetInteger("stay", edata.GetInt("stay"));
        }
        else
        {
            aAnimator.SetInteger("stay", 1);
        }
		
		#region 計算技能數
		
		SpecListBook();		
		int i = 0;
		// Skills must be numbered from skill0 without gaps. The first missing number ends the
		// scan, so i ends equal to the skill count.
		for (; i <= 7749; i++)
		{
            if (edata.ContainsKey("skill" + i))
            {
                EnemySkill skill = new EnemySkill(edata, i,SpecList);
                EnemySkillz.Add(skill);
            }
            else
            {
                break;
            }
		}
		#endregion
		
        EnemyActiving();
        print("共" + i + "技能");
    }
    /// <summary>
    /// Holds the running UI fade so Use and UnUse can stop it before starting the opposite one. The
    /// fades run on synchronous.behaviour because a coroutine cannot be started on this object once
    /// UnUse has deactivated it.
    /// </summary>
    IEnumerator aUIFade;
    public void UnUse(bool Quick)
    {
        gameObject.SetActive(false);
		aEnemyAction.Stop();
        overDead = true;
        if (Quick)
        {
            UIGroupAlpha.alpha = 0;
            UIGroup.SetActive(false);
        }
        else
        {
            if (aUIFade != null)
                synchronous.behaviour.StopCoroutine(aUIFade);
            aUIFade = UIFallDown();
            synchronous.behaviour.StartCoroutine(aUIFade);
        }
    }
    public void Use(bool Quick)
    {
        gameObject.SetActive(true);
        overDead = false;
        if (Quick)
        {
            UIGroup.SetActive(true);
            UIGroupAlpha.alpha = 1;
        }
        else
        {
            if (aUIFade != null)
                synchronous.behaviour.StopCoroutine(aUIFade);
            aUIFade = UIFallUp();
            synchronous.behaviour.StartCoroutine(aUIFade);
        }
    }
    IEnumerator UIFallDown()
    {
        // Alpha drops by t.delta each frame, so a fade from 1 ends once t.delta has added up to 1.
        // The group is deactivated only after alpha reaches 0.
        while (UIGroupAlpha.alpha > 0)
        {
            UIGroupAlpha.alpha -= t.delta;
            yield return new WaitForEndOfFrame();
        }
        UIGroup.SetActive(false);
    }
    IEnumerator UIFallUp()
    {
        UIGroup.SetActive(true);
        while (UIGroupAlpha.alpha < 1)
        {
            UIGroupAlpha.alpha += t.delta;
            yield return new WaitForEndOfFrame();
        }
    }
    public float eTime;
    /// <summary>
    /// Timers advance only while the table is playing. The HP bar gets the HP fraction each step;
    /// for example, 30 of 120 shows 0.25.
    /// </summary>
    void FixedUpdate()
    {
        if (!Table.Playing)
        {
            return;
        }
        eTime += t.delta;
        if (aEnemyInfomation.HP.V > 0)
        {
            EnemyActiving();
        }
        // toDeathing latches so ToDeath starts only once.
        if (!toDeathing && aEnemyInfomation.HP.V == 0)
        {
            toDeathing = true;
            StartCoroutine(ToDeath());
        }
        HPBar.Value = aEnemyInfomation.HP.V / aEnemyInfomation.HP.max;
    }
	/// <summary>
	/// Registers each special action by name. Each delegate reads its arguments from edata under
	/// keys made of the skill Index followed by the action and field name, such as Index plus
	/// Poison.count.
	/// </summary>
	private void SpecListBook()
	{
		Action<GameTable2, EnemySkill> action = null;
		
		action = 
		delegate(GameTable2 table, EnemySkill skill)
		{
			int count = 0;
			aEnemyAction.letChaos();			
			Table.RandomSetDeath(edata.GetInt(skill.Index + "InitiativeBlockGenerate.count"), out count);
		};
		SpecList.Add("InitiativeBlockGenerate",action);
		
		action =
		delegate(GameTable2 table, EnemySkill skill)
		{
			int count;
			Table.DeathDestroy(edata.GetInt(skill.Index + "BlockExplosion.count"), out count);
			// Damage is dealt only if blocks were destroyed: magnificationAT × destroyed count ×
			// per-block hurt, so 1.0 × 3 × 10 = 30.
			if (count > 0)
			{
				Table.HurPlayer(aEnemyInfomation.magnificationAT*count*edata.GetInt(skill.Index + "BlockExplosion.hurt"));
				Table.aWoman.Hurt();
			}
		};
		SpecList.Add("BlockExplosion",action);
		
		action =
		delegate(GameTable2 table, EnemySkill skill){
			Table.DoSomtingByRandom
			(
				edata.GetInt(skill.Index + "Poison.count"), 
				delegate(TouchIcon ti)
				{ti.SetIconPoison(edata.GetInt(skill.Index + "Poison.time"));}
			);
		};
		SpecList.Add("Poison",action);
		
		action =
		delegate(GameTable2 table, EnemySkill skill){
			Table.CreateBlackView(edata[skill.Index + "BlackView.Arg"]);
			Table.aWoman.Dark();
		};
		SpecList.Add("BlackView",action);
		
		action =
		delegate(GameTable2 table, EnemySkill skill)
		{
			Table.DoSomtingByRandom
			(
				edata.GetInt(skill.Index + "Burns.count"),
				delegate(TouchIcon ti)
				{ti.SetIconBurn(edata.GetFloat(skill.Index + "Burns.hurt"));}
			);
		};
		SpecList.Add("Burns",action);
		
		action =
		delegate(GameTable2 table, EnemySkill skill)
		{
			Table.DoSomtingByRandom
			(
				edata.GetInt(skill.Index + "Incineration.count"),
				delegate(TouchIcon ti)
				{ti.DirectDelete();}
			);
		};
		SpecList.Add("Incineration",action);
		
		action =
		delegate(GameTable2 table, EnemySkill skill)
		{
			// Picks an enemy through stochastic.Child from the system's list. The heal is (skill
			// heal + that enemy's baseHeal) × its magnificationHeal, so (20 + 5) × 2 = 50.
			EnemyAI aEnemyAI = stochastic.Child(Table.aEnemyzSystem.AIz);
			float heal = (edata.GetFloat(skill.Index + "RandomSmile.heal") + aEnemyAI.aEnemyInfomation.baseHeal)* aEnemyAI.aEnemyInfomation.magnificationHeal;
			aEnemyAction.letHeal();
			aEnemyAI.BeHeal(heal);
		};
		SpecList.Add("RandomSmile",action);
		
		action =
		delegate(GameTable2 table, EnemySkill skill)
		{
			Table.DoSomtingByRandom
			(
				edata.GetInt(skill.Index + "Incineration.count"),
				delegate(TouchIcon ti)
				{ti.DirectDelete();}
			);
		};
		SpecList.Add("Incineration",action);
		
		action =
		delegate(GameTable2 table, EnemySkill skill)
		{
			print("Enemy Attack UP!");
			aEnemyAction.letATUp();			
			StartCoroutine(TemporarilyEffectATUp(edata.GetFloat(skill.Index + "ATUp.up"),edata.GetFloat(skill.Index + "ATUp.time")));
		};		
		SpecList.Add("ATUp",action);
		
		action =
		delegate(GameTable2 table, EnemySkill skill)
		{
			Table.DoSomthingByLine
			(
				delegate(TouchIcon ti)
				{ti.SetIconTypeDeath(IconTouchPerformance.ToBlockType.Skill);},
				edata.GetInt(skill.Index + "DeathLine.line"),
				edata.GetInt(skill.Index + "DeathLine.lamda")
			);
		};
		SpecList.Add("DeathLine",action);
		
		action =
		delegate(GameTable2 table, EnemySkill skill)
		{
			int count = edata.GetInt(skill.Index + "RandomIceLock.count");
			Table.DoSomtingByRandom
			(
				count,
				delegate(TouchIcon ti)
				{if (!ti.ExceptionallyIs)
                    {
                        ti.SetIceLock(edata.GetInt(skill.Index + "RandomIceLock.layer"));
                    } }
			);
			Table.aWoman.Ice();
		};
		SpecList.Add("RandomIceLock",action);
		
		action =
		delegate(GameTable2 table, EnemySkill skill)
		{
			GameObject o;			
			// Reuses an effect of this kind already in the scene, otherwise spawns the prefab;
			// either way it is parented under the game canvas.
			Skill_Jiugongge obj = FindObjectOfType<Skill_Jiugongge>();
			if (obj)
            {
                o = obj.gameObject;
            }
			else
            {
                o = scene.Add(data.GetGameObject("Skill/Jiugongge"));
            }
			o.transform.SetParent(Table.CanvasGame.transform,false);
		};
		SpecList.Add("Jiugongge",action);
		
		action =
		delegate(GameTable2 table, EnemySkill skill)
		{
			GameObject o;
			Skill_LRCrazy obj = FindObjectOfType<Skill_LRCrazy>();
			if (obj)
            {
                o = obj.gameObject;
            }
			else
            {
                o = scene.Add(data.GetGameObject("Skill/LRCrazy"));
            }
			o.transform.SetParent(Table.CanvasGame.transform,false);
			o.GetComponent<Skill_LRCrazy>().SetData(edata[skill.Index + "LRCrazy.Arg"]);
		};
		SpecList.Add("LRCrazy",action);
		
		action =
		delegate(GameTable2 table, EnemySkill skill)
		{
			// If ReUse returns nothing, the action does nothing. Otherwise the revived enemy's
			// current action is stopped before its HP is set.
			EnemyAI aEnemyAI = table.aEnemyzSystem.ReUse();
			if (aEnemyAI)
			{
				aEnemyAI.aEnemyAction.Stop();
				// A Resurrection.heal entry restores that fraction of max HP, so 0.5 gives half;
				// without one, HP is restored in full.
				if (edata.ContainsKey(skill.Index + "Resurrection.heal"))
				{
					aEnemyAI.aEnemyInfomation.HP.V = aEnemyAI.aEnemyInfomation.HP.max * edata.GetFloat(skill.Index + "Resurrection.heal");
				}
				else
				{
					aEnemyAI.aEnemyInfomation.HP.V = aEnemyAI.aEnemyInfomation.HP.max;
				}
			}
		};
		SpecList.Add("Resurrection",action);

        action =
		delegate (GameTable2 table, EnemySkill skill)
		{
            string NewEnemyDataName = edata[skill.Index + "ChangeEnemy.Name"];
            // Replaces this enemy in place: the new text asset is loaded, and Ini reruns to
            // rebuild the skill list.
            EnemyData = EnemyzSystem.GetEnemtTextAsset(NewEnemyDataName);
            Ini();
		};
		SpecList.Add("ChangeEnemy", action);

        action =
        delegate (GameTable2 table, EnemySkill skill)
        {
            Action<TouchIcon> todo = delegate (TouchIcon ti)
            {
                ti.SetIconBurn(edata.GetFloat(skill.Index + "fireClaw.Burns.hurt"));
            };
            table.DoSomthingByLine(todo, 5,1);
            table.DoSomthingByLine(todo, 3,1);
            table.DoSomthingByLine(todo, 1,1);
            GameObject effectG =  scene.Add(data.GetGameObject("Skill/RedClaw"));
            effectG.transform.SetParent(table.transform, false);
            Destroy(effectG, 1);
        };
        SpecList.Add("fireClaw", action);
    }

    void EnemyActiving()
    {
        safe.SafeStart();
        SkillCanUse.Clear();
        float sumChance = 0;        
        int UsedCount = 0;
        for (int i = 0; i < EnemySkillz.Count; i++)
        {
            EnemySkill aSkill = EnemySkillz[i];
            aSkill.time += t.delta;
        #region TimeToUse
            // Skills already fired this cycle are counted and skipped. A skill becomes a candidate
            // when its timer reaches TimeToUse and is marked used right away, even if it is not
            // the one chosen.
            if (aSkill.SkillUsedInCycle){++UsedCount;continue;}

            if (aSkill.time >= aSkill.TimeToUse)
			{
                aSkill.SkillUsedInCycle = true;
				sumChance += aSkill.chance;
				SkillCanUse.Add(aSkill);
			}
        #endregion
        }
        // This is a weighted pick. With ready chances 10 and 30, sumChance is 40; a selectPoint
        // below 10 picks the first skill and one from 10 up to 40 picks the second. At most one
        // skill fires per call.
        float selectPoint = stochastic.DotValueNearTop(0, sumChance);
        float workPoint = 0;
        for (int i = 0; i < SkillCanUse.Count; i++)
        {
            EnemySkill aSkill = SkillCanUse[i];
            workPoint += aSkill.chance;
            if (selectPoint < workPoint)
            {
                string c = aSkill.animation;
                if (c != "X")
                {
                    aAnimator.Play(c);
                }
                aStateTextShower.Enqueue(aSkill.name);

                // The hit feedback arguments scale with at: at 100 gives 0.1 × √100 = 1.0 and 1 +
                // 100/100 = 2.0.
                Table.PlayerBeHit(0.3f, 0.1f*Mathf.Sqrt(aSkill.at), 1.0f + aSkill.at/100);
                if (aSkill.at > 0)
                {
                    Table.aWoman.Hurt();
                }

                aSkill.Activing(Table);
                // A negative TimeToUse marks a one-shot skill, which is removed after it fires.
                if (aSkill.TimeToUse < 0)
                {
                    EnemySkillz.Remove(aSkill);
                }

                // Damage to the player is (skill at + baseAT) × magnificationAT, so (40 + 10) ×
                // 1.5 = 75.
                Table.HurPlayer((aSkill.at + aEnemyInfomation.baseAT)* aEnemyInfomation.magnificationAT);
                break;
            }
        }
        // The cycle resets only when every skill has fired and eTime has reached TimeCycle (20 by
        // default). UsedCount counts only skills marked before this call, so the reset comes on a
        // later pass.
        if(UsedCount==EnemySkillz.Count && aEnemyInfomation.TimeCycle <= eTime){
            eTime = 0;
            for(int i = 0;i<EnemySkillz.Count; i++){
                EnemySkill aSkill = EnemySkillz[i];
                aSkill.time = 0;
                aSkill.SkillUsedInCycle = false;
            }
        }
        safe.LoopNoToLarge();
    }
    public bool toDeathing;
    IEnumerator ToDeath()
    {
        while (aHurtValueCreater.TotalHurt > 0)
        {
            yield return new WaitForSeconds(0.1f);
        }
        aEnemyAction.aActionType = EnemyAction.ActionType.Death1;
        overDead = true;
    }
    public bool overDead;
    /// <summary>
    /// Adds v to baseAT for t seconds, then subtracts the same v, so overlapping boosts stack and
    /// unwind separately.
    /// </summary>
    public IEnumerator TemporarilyEffectATUp(float v, float t)
    {
        aEnemyInfomation.baseAT += v;
        yield return new WaitForSeconds(t);
        aEnemyInfomation.baseAT -= v;
    }
    public void HurtEnemy(float h)
    {
        aEnemyInfomation.HP.V -= h;
    }
    public void BeHeal(float h)
    {
        // Healing is not applied here: the amount is stored on the heal action, and the enemy's
        // BeHeal action is triggered.
        aToHealAction.v = h;
        aEnemyAction.letBeHeal();
    }
    public void HpUPAndShow(float v)
    {
        aEnemyInfomation.HP.V += v;
        aHealValueCreater.CreateAt(transform.position, v);
    }
    private void OnCollisionEnter2D(Collision2D c)
    {
        ShotToTarget s = c.gameObject.GetComponent<ShotToTarget>();
        if (!s) {return;}
        tre.Set(s.transform);
        // Damage is shot hurt × player-attribute multiplier × shot-attribute multiplier. A saber
        // shot from a saber player on an archer deals 1.5 × 1.5 = 2.25 times hurt.
        float finalHurt = s.Hurt * Battle.MorePower(Table.aPlayerInfomation.Attributes, aEnemyInfomation.Attributes)
                  * Battle.MorePower(s.Attributes, aEnemyInfomation.Attributes);
        Battle.OnCollisionEnter2DOnTarget(c);
        HitAndShowNumber(finalHurt);
    }
    public void HitAndShowNumber(float hurt)
    {
        sound.Play(Table.EnemyBeAttackSound).volume = 0.7f;
        aHurtValueCreater.CreateAt(transform.position, hurt);
        HurtEnemy(hurt);
    }
    public void OnMouseDown()
    {
        safe.SafeStart();
        // Each step advances Index by one, cycling the lock until it lands on this enemy.
        while (Table.aEnemyzSystem.LockingEnemy != this)
        {
            safe.LoopNoToLarge();
            ++Table.aEnemyzSystem.Index;
        }
    }
}
public static class DataReader
{
    /// <summary>
    /// Parses key:value lines after removing carriage returns. Blank lines are skipped and a key
    /// with no colon maps to an empty string. A repeated key is logged and its first value kept,
    /// and a line with more than one colon, such as a:b:c, is dropped.
    /// </summary>
    public static Dictionary<string, string> GetKV(string textAsset)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        string[] data = exString.Kill(textAsset, "\r").Split('\n');
        safe.SafeStart();
        for (int i = 0; i < data.Length; i++)
        {
            string row = data[i];
            if (row.Length == 0) { continue; }
            string[] kv = row.Split(':');
            if (kv.Length > 0)
            {
                if (!dic.ContainsKey(kv[0]))
                {
                    if (kv.Length == 2)
                    {
                        dic.Add(kv[0], kv[1]);
                    }
                    else if (kv.Length == 1)
                    {
                        dic.Add(kv[0], string.Empty);
                    }                   
                }
                else
                {
                    Debug.Log("技能文檔錯誤,重複的頭，略過:" + kv[0]+" 行("+(i+1)+")");
                }
            }
            safe.LoopNoToLarge();
        }
        return dic;
    }
}
public class Battle
{
    public static float MorePowerArg = 1.5f;
    public static float NormalPowerArg = 1.0f;
    public static float LessPowerArg = 0.7f;
    public static void OnCollisionEnter2DOnTarget(Collision2D c)
    {
        ShotToTarget aShotToTarget = c.gameObject.GetComponent<ShotToTarget>();
        if (!aShotToTarget) { return; }
        // The hit effect is placed at the last contact point, parented under the game table and
        // destroyed after BoomAutoDestroyTime. The shot is turned off whether or not it has an
        // effect.
        if (aShotToTarget.HitBoom)
        {
            GameObject boom = scene.Add(aShotToTarget.HitBoom);
            boom.transform.SetParent(GameTable2.Table.transform);
            tre.Set(boom.transform);
            float z = tre.zPos;
            boom.transform.position = c.contacts.Last().point;
            tre.zPos = z - 1;

            UnityEngine.Object.Destroy(boom, aShotToTarget.BoomAutoDestroyTime);
        }
        aShotToTarget.Off();
    }
    /// <summary>
    /// Attributes form a cycle: saber beats archer, magic beats saber, thief beats magic and archer
    /// beats thief, each at 1.5. The reverse pairing gives 0.7, and any other pair gives 1.0.
    /// </summary>
    public static float MorePower(TouchIcon.IconType Attacker, TouchIcon.IconType Target)
    {
        if (Attacker == TouchIcon.IconType.archer && Target == TouchIcon.IconType.saber)
        {
            return LessPowerArg;
        }
        if (Attacker == TouchIcon.IconType.saber && Target == TouchIcon.IconType.magic)
        {
            return LessPowerArg;
        }
        if (Attacker == TouchIcon.IconType.magic && Target == TouchIcon.IconType.thief)
        {
            return LessPowerArg;
        }
        if (Attacker == TouchIcon.IconType.thief && Target == TouchIcon.IconType.archer)
        {
            return LessPowerArg;
        }

        if (Target == TouchIcon.IconType.archer && Attacker == TouchIcon.IconType.saber)
        {
            return MorePowerArg;
        }
        if (Target == TouchIcon.IconType.saber && Attacker == TouchIcon.IconType.magic)
        {
            return MorePowerArg;
        }
        if (Target == TouchIcon.IconType.magic && Attacker == TouchIcon.IconType.thief)
        {
            return MorePowerArg;
        }
        if (Target == TouchIcon.IconType.thief && Attacker == TouchIcon.IconType.archer)
        {
            return MorePowerArg;
        }
        return NormalPowerArg;
    }
}
public class EnemyData : Dictionary<string, string>
{
    public float GetFloat(string name)
    {
        // Missing keys give 0. Present values go through float.Parse or int.Parse, which throw on
        // text that is not a number.
        if (!ContainsKey(name)) {return 0;}
        return float.Parse(this[name]);
    }
    public int GetInt(string name)
    {
        if (!ContainsKey(name)) { return 0; }
        return int.Parse(this[name]);
    }
    public void AddDictionary(Dictionary<string,string> d)
    {
        foreach (KeyValuePair<string,string> each in d)
        {
            Add(each.Key,each.Value);
        }
    }
}

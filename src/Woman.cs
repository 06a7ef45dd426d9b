/*
 * Voices and animates the player character. Each reaction sets Source.clip and then either plays
 * it through Speak or passes it to MaybeSpeak. MaybeSpeak plays only when nothing is playing and
 * stochastic.Probability(GiRyu) passes. The reaction then starts an Animator state by name through
 * Acting.
 */
using UnityEngine;

/// <summary>
/// 角色的声音与动作表现
/// </summary>
public class Woman : DALLETROBase
{
	public AudioSource Source;
	public AudioClip beIce;
	public AudioClip beBurn;
	public AudioClip drinking;
	public AudioClip beDark;
	public AudioClip beKill1;
	public AudioClip beKill2;
	public AudioClip beSwirl;
	public AudioClip Victory;
	public AudioClip bePrettyHurt;
	public AudioClip fireBall;
	public AudioClip[] beHurtz;
	public Animator character;
	public Sprite[] DrinkItemz;
	public SpriteRenderer DrinkObject;
	public float beHurtTime;
	public int beHurtLevel;
	public float GiRyu = 0.1f;
	public float beHurtTimeDuration = 1f;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	void Acting(string ActName)
	{
		print("act:" + ActName);
		character.Play(ActName);
	}

	public void Drink(int What)
	{
		Source.clip = drinking;
		Speak();
		// What indexes DrinkItemz and must be within its length.
		DrinkObject.sprite = DrinkItemz[What];
		Acting("ItemUse");
	}

	public void Drink()
	{
		Source.clip = drinking;
		Speak();
		Acting("ItemUse");
	}

	public void Hurt()
	{
		Source.clip = stochastic.Child(beHurtz);
		MaybeSpeak();

		// 连续受伤的间隔过长则重新计数
		if (beHurtTime + beHurtTimeDuration < t.total)
		{
			// Hits closer together than beHurtTimeDuration escalate the animation. With the
			// default of 1, hits at t.total 0, 0.5 and 0.9 play beHurt, beHurt2 and beHurt3, and
			// further close hits stay on beHurt3. A later hit at 2.5 starts over at beHurt.
			beHurtLevel = 0;
		}

		if (beHurtLevel >= 3)
		{
			beHurtLevel++;
			Acting("beHurt3");
		}
		else if (beHurtLevel == 2)
		{
			beHurtLevel = 3;
			Acting("beHurt3");
		}
		else if (beHurtLevel == 1)
		{
			beHurtLevel = 2;
			Acting("beHurt2");
		}
		else
		{
			beHurtLevel = 1;
			Acting("beHurt");
		}
		// The time of every hit is recorded, so the gap is measured from the latest hit, not the
		// first.
		beHurtTime = t.total;
	}

	public void Ice()
	{
		Source.clip = beIce;
		MaybeSpeak();
		Acting("beHurt");
	}

	public void Burn()
	{
		Source.clip = beBurn;
		MaybeSpeak();
		Acting("beHurt");
	}

	public void Dark()
	{
		Source.clip = beDark;
		MaybeSpeak();
	}

	public void GetVitory()
	{
		Source.clip = Victory;
		Speak();
		Acting("Victory");
	}

	public void Dead()
	{
		Source.clip = stochastic.YesOrNo() ? beKill1 : beKill2;
		Speak();
		Acting("Loss");
	}

	public void InSwirl()
	{
		Source.clip = beSwirl;
		Speak();
	}

	public void PrettyHurt()
	{
		Source.clip = bePrettyHurt;
		Speak();
		Acting("beHurt3");
	}

	public void UseFireBall()
	{
		Source.clip = fireBall;
		Speak();
		Acting("SkillUse");
	}

	public void Speak()
	{
		Source.Play();
	}

	public void MaybeSpeak()
	{
		if (!Source.isPlaying && stochastic.Probability(GiRyu))
		{
			Speak();
		}
	}
}

using UnityEngine;
/// <summary>
/// 卡片技能
/// </summary>
[System.Serializable]
public class CardSkill
{
	/// <summary>
	/// PermanentItem applies once at start; ConsumableItem has limited count; InitiativeSkill is
	/// reused on cooldown.
	/// </summary>
	public enum type
	{
		InitiativeSkill,PermanentItem,ConsumableItem,
	}
	/// <summary>
	/// 名稱
	/// </summary>
	public string name;

	public float PlayerHpChangePoint;
	public float PlayerHpChangePercent;
	public float PlayerAtChangePoint;
	public float PlayerAtChangePercent;
	public float PlayerMaxHpChangePercent;
	public float PlayerDefenseAttackPercent;

	public float EnemyHpChangePoint;
	public float EnemyHpChangePercent;
	public float EnemyAtChangePoint;
	public float EnemyAtChangePercent;

	/// <summary>
	/// Keyword and argument tokens read by PlayerSkill.UseSkill.
	/// </summary>
	public string[] special;
	public Sprite sprite;

	/// <summary>
	/// CD
	/// </summary>
	public LockFloat CD;
	/// <summary>
	/// The use sound.
	/// </summary>
	public AudioClip UseSound;
	/// <summary>
	/// 效果時間
	/// </summary>
	public float EffectTime = float.PositiveInfinity;//無限大
	/// <summary>
	/// Charge added per second to CD.V.
	/// </summary>
	public float CDUpValue = 0.1f;
	/// <summary>
	/// 一共使用幾次
	/// </summary>
	public float count = float.PositiveInfinity;//設定無限大
	/// <summary>
	/// 卡片型態
	/// </summary>
	public type aType;



}

/*
 * Each frame shows the player's HP from Table.aPlayerInfomation: the bar gets V / max, the text
 * gets V rounded up, and the max text is prefixed with a slash.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// UI汇总脚本
/// </summary>
public class UIControl : DALLETROBase
{
	public GameTable2 Table;

	// 玩家血量相关
	public ScaleTypeBar PlayerHPBar;
	public Text PlayerHPText;
	public Text PlayerMaxHPText;

	// Use this for initialization
	void Start()
	{
	}

	void Update()
	{
		PlayerHPBar.Value = Table.aPlayerInfomation.HP.V / Table.aPlayerInfomation.HP.max;
		PlayerHPText.text = Mathf.CeilToInt(Table.aPlayerInfomation.HP.V).ToString("0");
		PlayerMaxHPText.text = '/' + Table.aPlayerInfomation.HP.max.ToString("0");
	}
}

/*
 * Builds one enemy skill from an enemy's data. The skill kind is read from skill<i>, and every
 * other value from keys under its prefix. The kind also selects an action from SpecList, and
 * Activing later runs it with the battle table and this skill. The time and SkillUsedInCycle
 * fields are not set here.
 */
using System;

/// <summary>
/// 敵人的一個技能。敵人資料的skill&lt;i&gt;是技能種類（SpecList的鍵），其餘的值都放在Index（"skill&lt;i&gt;."）底下，
/// 例如skill0.name、skill0.at、skill0.Poison.count。
/// </summary>
public class EnemySkill
{
    public string Index;
    /// <summary>
    /// 顯示的名字，沒有就用種類
    /// </summary>
    public string name;
    /// <summary>
    /// 播放的動畫，"X"為不播
    /// </summary>
    public string animation = "X";
    public float at;
    /// <summary>
    /// 權重
    /// </summary>
    public float chance = 1;
    /// <summary>
    /// 週期開始後幾秒可用，負數為只用一次
    /// </summary>
    public float TimeToUse;
    public float time;
    public bool SkillUsedInCycle;
    Action<GameTable2, EnemySkill> action;

    public EnemySkill(EnemyData edata, int i, data.EasyDictionary<string, Action<GameTable2, EnemySkill>> SpecList)
    {
        // For i = 2 the prefix is "skill2.", so the keys read are skill2.name, skill2.at and so
        // on.
        Index = "skill" + i + ".";
        string type = edata["skill" + i];
        // With no name key the displayed name is the kind itself. A missing animation or chance
        // keeps "X" or 1.
        name = edata.ContainsKey(Index + "name") ? edata[Index + "name"] : type;
        if (edata.ContainsKey(Index + "animation"))
        {
            animation = edata[Index + "animation"];
        }
        at = edata.GetFloat(Index + "at");
        if (edata.ContainsKey(Index + "chance"))
        {
            chance = edata.GetFloat(Index + "chance");
        }
        TimeToUse = edata.GetFloat(Index + "TimeToUse");
        // TryGetValue leaves action null when the kind is not in SpecList. Activing then does
        // nothing for that skill.
        SpecList.TryGetValue(type, out action);
    }

    public void Activing(GameTable2 table)
    {
        if (action != null)
        {
            action(table, this);
        }
    }
}

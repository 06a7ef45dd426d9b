/*
 * Tracks the scene's enemies for a fight. Start loads each slot's data from EnemyTeam, where "X"
 * marks an empty slot, and removes the empty slots. Each frame, Update moves zero-HP enemies into
 * a dead pool that ReUse can draw from. Index marks the locked target, and a tip object follows
 * that target on screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyzSystem : DALLETROBase
{
    const string ParentPath = "enemyData";
    /// <summary>
    /// AIz and EnemyContainer are parallel: entry i of each belongs to the same enemy, so UnUse and
    /// ReUse always change both together.
    /// </summary>
    public List<EnemyAI> AIz = new List<EnemyAI>();
    public List<GameObject> EnemyContainer = new List<GameObject>();

    public GameObject aEnemyLockTip;
    public int Index = 0;
    public int TestingNumer = 0;

    /// <summary>
    /// Any enemy that still has HP, or lacks overDead, makes this false; an empty AIz gives true.
    /// </summary>
    public bool FullEnemyDieIs
    {
        get
        {
            foreach (EnemyAI r in AIz)
            {
                if (r.aEnemyInfomation.HP.V != 0 || !r.overDead)
                {
                    return false;
                }
            }
            return true;
        }
    }
    /// <summary>轉換目標</summary>
    public EnemyAI LockingEnemy
    {
        get
        {
            if (AIz.Count == 0)
            {
                return null;
            }
            else
            {
                // The getter writes the result back to Index, so reading LockingEnemy can move the
                // lock.
                Index = (int)vc.Ring(Index, 0, AIz.Count - 1);
                return AIz[Index];
            }
        }
    }
    public static string[] EnemyTeam;
    /// <summary>
    /// Holds removed enemies with their objects, so ReUse can bring them back.
    /// </summary>
    public List<KeyValuePair<EnemyAI, GameObject>> dead = new List<KeyValuePair<EnemyAI, GameObject>>();
    void UnUse(int c, bool quick)
    {
        // The pair is saved before the removals, while c still points at this enemy in both lists.
        dead.Add(new KeyValuePair<EnemyAI, GameObject>(AIz[c], EnemyContainer[c]));
        EnemyContainer[c].SetActive(false);
        EnemyContainer.RemoveAt(c);
        AIz[c].UnUse(quick);
        AIz.RemoveAt(c);
        // After the removal, Index already points at the enemy that followed the removed target.
        if (Index == c)
        {
            SetNextTarget(Index);
        }
        // An enemy before the target shifts it down one, so the lock stays on it.
        else if (Index > c)
        {
            Index--;
        }
    }
    public EnemyAI ReUse()
    {
        if (dead.Count > 0)
        {
            KeyValuePair<EnemyAI, GameObject> k = stochastic.Child(dead);
            dead.Remove(k);
            k.Value.SetActive(true);
            // Appending to both lists keeps them aligned.
            EnemyContainer.Add(k.Value);

            k.Key.Use(false);
            AIz.Add(k.Key);
            return k.Key;
        }
        return null;
    }

    public List<string> TestData = new List<string>();

    void Start()
    {
        if (EnemyTeam == null)
        {
            // With no team set, a TestData line picked by TestingNumer supplies the
            // comma-separated team.
            EnemyTeam = TestData[TestingNumer].Split(',');
        }
        int i = 0;
        // i carries over to the next loop, so slots past the team's end are marked "X". For team
        // "a,X" with four AIs, slot 0 loads "a" and slots 1 to 3 become "X".
        for (; i < EnemyTeam.Length; i++)
        {
            string e = EnemyTeam[i];
            EnemyAI ai = AIz[i];
            if (e != "X")
            {
                ai.EnemyData = GetEnemtTextAsset(e);
                ai.Ini();
            }
            else
            {
                ai.name = "X";
            }
        }
        for (; i < AIz.Count; i++)
        {
            AIz[i].name = "X";
        }
        for (int c = 0; c < AIz.Count; c++)
        {
            if (AIz[c].name == "X")
            {
                // Decrementing c makes the loop look again at index c, which now holds the next
                // entry.
                UnUse(c--, true);
            }
        }
        // The unused slots never held an enemy, so ReUse may not bring them back.
        dead.Clear();
        SetTipOnEnemy();
    }

    void Update()
    {
        for (int i = 0; i < AIz.Count; i++)
        {
            if (AIz[i].aEnemyInfomation.HP.V == 0)
            {
                // As in Start, i is stepped back so the entry that shifts into slot i is checked
                // too.
                UnUse(i--, false);
            }
        }

        //顯示鎖定標籤
        if (FullEnemyDieIs)
        {
            if (aEnemyLockTip.activeSelf)
            {
                aEnemyLockTip.SetActive(false);
            }
        }
        else if (LockingEnemy)
        {
            //鎖定的目標死了改鎖定
            if (LockingEnemy.aEnemyInfomation.HP.V == 0)
            {
                SetNextTarget(Index + 1);
            }
            // Pressing the ChangeLockEnemy key moves the lock to the next enemy.
            if (keyboard.DownMoment[Setting.KeySetting.ChangeLockEnemy])
            {
                SetNextTarget(Index + 1);
            }
            SetTipOnEnemy();
        }
    }

    private void SetNextTarget(int newTargetIndex)
    {
        // When every enemy is dead, Index keeps its value.
        if (FullEnemyDieIs)
        {
            return;
        }
        safe.SafeStart();
        Index = (int)vc.Ring(newTargetIndex, 0, AIz.Count - 1);
        safe.LoopNoToLarge();
    }
    private void SetTipOnEnemy()
    {
        if (LockingEnemy)
            aEnemyLockTip.transform.position = Camera.main.WorldToScreenPoint(LockingEnemy.transform.position);
    }
    public static TextAsset GetEnemtTextAsset(string enemy)
    {
        // The asset path is "enemyData/" followed by the enemy name.
        return data.GetText(ParentPath+"/"+enemy);
    }
}

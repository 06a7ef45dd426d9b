/*
 * Watches player and enemy health each frame and posts messages through aGameHelperz. The alarm
 * flags use hysteresis, so each message fires once per downward crossing. Clean posts a message
 * for large counts of non-heart icons.
 */
using UnityEngine;
using System.Collections;
using Test;

public class PlayerHelperAI : DALLETROBase
{

#region Reference

	public GameHelperz aGameHelperz;
  
	
#endregion

#region System


	private GameTable2 aGameTable2;


	public bool MiddleHPAlarm;
	public bool LowHPAlarm;
	public bool EnemyAlarm;

#endregion

#region Init
	// Use this for initialization
	void Start () {
        
    aGameTable2 = GameTable2.Table;
    
	}
#endregion

#region Frame
	
	// Update is called once per frame
	void Update ()
  {
    
    #region 生命警報
    // The flag is set below 50% of max and cleared only at 55% or more. With max 100, HP 49 sets
    // it, and it stays set until HP reaches 55, so values in between do not make it flicker.
    if (!MiddleHPAlarm && aGameTable2.aPlayerInfomation.HP.V < aGameTable2.aPlayerInfomation.HP.max*0.50f)
    {
      MiddleHPAlarm = true;
    }else if(aGameTable2.aPlayerInfomation.HP.V >= aGameTable2.aPlayerInfomation.HP.max*0.55f)
    {
      MiddleHPAlarm = false;
    }
    #endregion

    #region 生命警報 低於20%
    // This follows the same pattern at 20% and 25%, and the message is posted only on the frame
    // the flag turns on.
    if (!LowHPAlarm && aGameTable2.aPlayerInfomation.HP.V < aGameTable2.aPlayerInfomation.HP.max * 0.20f)
    {
      LowHPAlarm = true;
      aGameHelperz.CreateInfomation("米芽芽生命生命低於20%");
    }
    else if (aGameTable2.aPlayerInfomation.HP.V >= aGameTable2.aPlayerInfomation.HP.max * 0.25f)
    {
      LowHPAlarm = false;
    }
    #endregion

    #region BOSS 鼓舞
    if (aGameTable2.aEnemyzSystem.AIz.Count >0)
    {

      for (int i = 0; i < aGameTable2.aEnemyzSystem.AIz.Count;i ++)
      {
        EnemyAI E = aGameTable2.aEnemyzSystem.AIz[i];
        // One shared flag covers every boss; RebackCallEnemyDown clears it 10 seconds later.
        if (E.boss && !EnemyAlarm && E.aEnemyInfomation.HP.V < E.aEnemyInfomation.HP.max * 0.20f)
        {
          EnemyAlarm = true;
          StartCoroutine(RebackCallEnemyDown());
          aGameHelperz.CreateInfomation(E.aEnemyInfomation.name + "呈現非常虛弱!");
        }
      }
    }
    #endregion
	
	}
#endregion

#region Function
  /// <summary>
  /// A count of 30 or more gives the top message, 20 to 29 gives the other, and below 20 gives
  /// nothing; heart icons never post.
  /// </summary>
  public void Clean(TouchIcon.IconType iconType,int Count)
  {

    if (iconType != TouchIcon.IconType.heart)
    {

      if (Count >= 30)
      {
        aGameHelperz.CreateInfomation("致命一擊!");
      }
      else if (Count >= 20)
      {
        aGameHelperz.CreateInfomation("成功製造了巨量的傷害");
      }
    }
  
  }
  /// <summary>
  /// Waits 10 seconds of scaled game time, then rearms the boss message.
  /// </summary>
  IEnumerator RebackCallEnemyDown()
  {
    yield return new WaitForSeconds(10);
    EnemyAlarm = false;
    yield break;
  }

#endregion
	
}

/*
 * Moves a projectile toward Target each frame, with speed shaped by SpeedCurve over CycleTime.
 * When the target goes inactive, it retargets to the locked enemy, or, if there is none, bursts
 * HitBoom and switches off.
 */
using UnityEngine;

public class ShotToTarget : DALLETROBase
{
	public enum MoveType
	{
		TurnForward,//轉向前進
		PositionIn,//位置靠近
	}






	public TouchIcon.IconType Attributes = TouchIcon.IconType.empty;
	TrailRenderer aTrailRenderer;
	public GameObject Target;

	public GameObject HitBoom;

    public AnimationCurve SpeedCurve;

	public float CycleTime = 10;

	float StartTime;

	public float Speed = 10;

	public float BoomAutoDestroyTime = 10;
	public MoveType aMoveType;

	public float Hurt;
	public float Heal;

	void OnEnable ()
	{
		aTrailRenderer = GetComponent<TrailRenderer> ();
		aTrailRenderer.Clear ();
		// Clearing the trail and resetting StartTime on each enable restarts the speed curve from
		// zero.
		StartTime = t.total;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!Target.gameObject.activeSelf) {//這表示敵人死亡找找是否有捏
			if (!GameTable2.Table.aEnemyzSystem.LockingEnemy) {
				scene.Add (HitBoom).transform.position = transform.position;
				Off ();//消除
			} else {
				Target = GameTable2.Table.aEnemyzSystem.LockingEnemy.gameObject;
			}
		}

		switch (aMoveType) {
		case MoveType.TurnForward:
			transform.LookAt (Target.transform);
			transform.Translate (transform.forward * GetFinalSpeed (), Space.World);
			break;
		case MoveType.PositionIn:
			transform.position = Vector2.MoveTowards (transform.position, Target.transform.position, GetFinalSpeed ());
			break;
		default:
			break;
		}

	}

	public float GetFinalSpeed ()
	{
		// At 5 seconds elapsed with CycleTime 10, the curve is sampled at 0.5; a curve value of 1
		// with Speed 10 and t.delta 0.02 moves 0.2 units.
		return SpeedCurve.Evaluate ((t.total - StartTime) / CycleTime) * t.delta * Speed;
	}

	public void Off ()
	{
		IconTouchPerformance.Set (gameObject);
	}
}

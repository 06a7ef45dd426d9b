/*
 * Adds up the damage passed to CreateAt and, once t.total passes ShotOutTime with no newer call,
 * spawns one Model showing the total as an int at the screen position of the latest hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class HurtValueCreater : DALLETROBase {
	public GameObject Model;
	public float WaitForSecond=1;
	public Vector3 Offset;
	public float ShotOutTime;
	public Vector3 Pos;
	public float TotalHurt;
	public int Count;
	private List<GameObject> WaitOut = new List<GameObject>();
// Use this for initialization
void Start () {
	
}
// Update is called once per frame
void Update () {
		// Each CreateAt pushes ShotOutTime later, so hits in quick succession merge into one
		// displayed number; after the spawn the running total is reset.
		if(TotalHurt>0&&t.total>ShotOutTime){
			var hurtObject = scene.Add(Model);
			var aHurtValue = hurtObject.GetComponent<HurtValue>();
			aHurtValue.Set((int)TotalHurt);	
			hurtObject.transform.SetParent(this.transform);
			hurtObject.transform.position=Pos;
			TotalHurt=0;
			Count=0;
		}
}
public void CreateAt(Vector3 WorldPos,float Value){
		ShotOutTime = t.total + WaitForSecond;
		if(TotalHurt>200){
			// Once more than 200 has built up, each new hit delays the spawn a further 0.01.
			ShotOutTime+=0.01f;
		}
		TotalHurt+=Value;
		Count++;
		Pos = Camera.main.WorldToScreenPoint(WorldPos) + Offset;
		return;	
}
}

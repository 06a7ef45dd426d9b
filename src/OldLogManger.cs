/*
 * Keeps a rolling log of the last LogCount name and content pairs. Back hides the live talk box,
 * shows the old one and moves one entry further into the past on each call, and Cancel resets that
 * step and restores the talk box.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OldLogManger : DALLETROBase {
    public TalkBox aTalkBox;
	public Image Arrow;

	public GameObject OldTalkBoxGameObject;
	public Text OldName;
	public Text OldContent;
	public int BackIndex;

	List<string> LogName = new List<string>();
	List<string> LogContent = new List<string>();
	public int LogCount = 50;
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		Arrow.enabled = LogContent.Count>0;
	}
	public void Enqueue(string n,string t){
		LogName.Add(n);
		LogContent.Add(t);
		// Drops the oldest pair once the limit is passed, so both lists stay the same length and
		// share indexes.
		if(LogContent.Count>LogCount){
			LogName.RemoveAt(0);
			LogContent.RemoveAt(0);
		}
	}
	public void Cancel(){
		BackIndex=0;
		aTalkBox.gameObject.SetActive(true);
		OldTalkBoxGameObject.SetActive(false);
	}
	public void Back(){
		aTalkBox.gameObject.SetActive(false);
		OldTalkBoxGameObject.SetActive(true);
		BackIndex ++;
		int i = vc.Lock(LogContent.Count-BackIndex,0,LogContent.Count-1);
		OldName.text = LogName[i];
		OldContent.text = LogContent[i];
	}
	/// <summary>
	/// Writes the newest logged pair into Name and Content.
	/// </summary>
	public void GetBack(ref string Name,ref string Content){
		int i = vc.Lock(LogContent.Count-1,0,LogContent.Count-1);
		Name = LogName[i];
		Content = LogContent[i];
	}
}

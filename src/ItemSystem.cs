/*
 * Shows a tip while an item is dragged: StartDrag fills it with the card name and tip, Draging
 * keeps it at OffsetShowTip from the item, and EndDrag hides it and empties it.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemSystem : DALLETROBase {
	static ItemSystem the;
/// <summary>
/// Finds the instance on first use and caches it, searching again if the cached one was destroyed.
/// </summary>
public static ItemSystem The{
	get{
	if(!the)
	the=FindObjectOfType<ItemSystem>();
	return the;
		}
	}
public GameObject Tip;
public Text TipText;
public Vector3 OffsetShowTip;
// Use this for initialization
void Start () {
}
// Update is called once per frame
void Update () {
}
public void StartDrag(Item nowItem){
	Tip.SetActive(true);
	Tip.transform.position = nowItem.transform.position +  OffsetShowTip;
	TipText.text = "(" + nowItem.Card.name + ")"+nowItem.tip;
}
public void Draging(Item nowItem){
	Tip.transform.position = nowItem.transform.position + OffsetShowTip;
}
public void EndDrag(){
	Tip.SetActive(false);
	TipText.text = string.Empty;
}
}

/*
 * Each frame moves this object to a height between minY and maxY set by nowY and shows
 * spritez[Index]. Once nowY has stayed at zero or kept falling for more than 0.5 of summed
 * t.delta, it shows the still sprite instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSwitch : DALLETROBase {
	public Image image;
	public Sprite[] spritez;
	public Sprite still;
	public float Index;
	public bool stilling;
	public float maxY;
	public float minY;
	public float nowY;
	float oldY;
	public float BackTime;
// Use this for initialization
void Start () {
		image.sprite = still;
}
	// Update is called once per frame
	void Update () {
		tre.Set(transform);
		tre.yLocalPos = Mathf.Lerp(minY,maxY,nowY);
		if(nowY<oldY||nowY==0){
			BackTime+=t.delta;
			if(BackTime>0.5f){
			stilling=true;
				}
		}else{
			stilling=false;
			BackTime=0;
		}
		if(stilling){
			image.sprite = still;
		}else{
			// Index is truncated, so a value of 2.7 shows sprite 2.
			image.sprite = spritez[(int)Index];
		}
		oldY = nowY;
	}
	public void AddImage(){
		Index = vc.Ring(Index + 1, 0, spritez.Length - 1);
	}
}

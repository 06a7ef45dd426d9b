/*
 * Draws one skill slot's button from a CardSkill: tint and fill follow the cooldown fraction, a
 * counter shows consumable charges, and a ready highlight appears when cooldown is full. UseSkill
 * resets the card's cooldown and spends a charge when PlayerSkill fires the slot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class SKillButtonImage : DALLETROBase
{
	public Image CD;
	public Image Charge;//帶出icon後給予，控制暗和亮。
	public Text Counter;//數量
	public GameObject SkillCDOver;//調整後
	Animator ar;
	Image image;
	PlayerSkill aPlayerSkill;
	CanvasGroup cg;
	BaseMeshEffect dalletroOutline;
	void Awake ()
	{
		cg = GetComponent<CanvasGroup> ();
		ar = GetComponent<Animator> ();
		image = GetComponent<Image> ();
		aPlayerSkill = FindObjectOfType<PlayerSkill> ();
		dalletroOutline = GetComponent<UnityEngine.UI.Extensions.dalletroOutline> ();
		cg.alpha = 1;
		ar.enabled = false;
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void SetByCard (CardSkill c)
	{
		// CD.V 0.5 of a max of 2 gives 0.25 for both the tint blend and the fill.
		image.color = Color.Lerp (aPlayerSkill.DarkCD, aPlayerSkill.OKCD, c.CD.V / c.CD.max);
		CD.enabled = true;
		CD.fillAmount = c.CD.V / c.CD.max;
		//如果有字數且
		if (c.aType == CardSkill.type.ConsumableItem) {
			Counter.enabled = true;
			Counter.text = (c.count).ToString ("0");
		}else if(c.aType==CardSkill.type.InitiativeSkill){
			Counter.enabled = false;
		}
		// With no charges left, the sprite and ready state are left as they were.
		if (c.count <= 0) {//如果沒有字數
		} else {
			image.sprite = c.sprite;

			if (c.CD.V == c.CD.max) {
				SkillCDOver.SetActive (true);
				dalletroOutline.enabled = true;
				ar.enabled = true;
				ar.SetBool ("ok", true);
			} else {
				SkillCDOver.SetActive (false);
				cg.alpha = 1;//顏色要回復
				dalletroOutline.enabled = false;
			}
		}
	}

	public void UseSkill (CardSkill c)
	{
		c.CD.V = 0;
		dalletroOutline.enabled = false;
		ar.SetBool ("ok", false);
		// A count of positive infinity, the CardSkill default, stays infinite after subtracting 1,
		// so such cards never run out.
		c.count = vc.LockSmall (c.count - 1, 0);
		if (c.count > 0) {
			ar.Play ("none");
			ar.enabled = false;//閉動畫
		} else {
			ar.Play ("empty");
		}
		SkillCDOver.SetActive (false);
	}
}

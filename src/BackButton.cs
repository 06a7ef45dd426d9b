/*
 * Sprite back button drawn at half alpha and at full alpha while hovered. Clicking it clears
 * ChoosePageSceneHandle.MapUpper and destroys the MapAll object.
 */
using UnityEngine;

public class BackButton : DALLETROBase
{
    public SpriteRenderer sr;
    public GameObject MapAll;
    // Use this for initialization
    void Start ()
    {
        sr.color = EffectProccess.AlphaSet(sr.color, 0.5f);
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    void OnMouseDown()
    {
        ChoosePageSceneHandle.MapUpper = false;
        Destroy(MapAll);
    }
    void OnMouseEnter()
    {
        sr.color = EffectProccess.AlphaSet(sr.color, 1);
    }
    void OnMouseExit()
    {
        sr.color = EffectProccess.AlphaSet(sr.color, 0.5f);
    }
}

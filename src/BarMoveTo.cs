using UnityEngine;

public class BarMoveTo : DALLETROBase
{
    public float VeloX;
    RectTransform aRectTransform;
    public float TargetX = 1, SmoothTime=1;
    // Use this for initialization
    void Start ()
    {
        aRectTransform = this.sub<RectTransform>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Only x is eased toward TargetX; y is kept.
        aRectTransform.anchoredPosition = new Vector2(Mathf.SmoothDamp(aRectTransform.anchoredPosition.x, TargetX, ref VeloX, SmoothTime), aRectTransform.anchoredPosition.y);
    }
}

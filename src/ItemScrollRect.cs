using UnityEngine;

/// <summary>
/// Scrolls a RectTransform by the mouse wheel, with SmoothDamp easing so scrolling keeps coasting
/// and then settles.
/// </summary>
public class ItemScrollRect : DALLETROBase
{
    public RectTransform aRectTransform;
    public float SmoothSpeed;
    float v;
    public float Amplify = 3;
    public float SmoothTime = 0.3f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The wheel delta is negated and scaled; for example, a delta of 1 with Amplify 3 eases
        // toward moving -3 units per frame.
        SmoothSpeed = Mathf.SmoothDamp(SmoothSpeed, -mouse.wheel.Delta * Amplify, ref v, SmoothTime);
        aRectTransform.Translate(0, SmoothSpeed, 0);
    }
}

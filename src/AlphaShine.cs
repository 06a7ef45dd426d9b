/*
 * Animates an Image's alpha every frame, either ramping linearly and bouncing between 0 and 1 or
 * following a sine wave. Count limits how many linear bounces happen unless Unlimit is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaShine : DALLETROBase
{
    Image image;
    public int state = -1;
    public float Speed = 1f;
    public bool Unlimit = false;
    public int Count = 0;
    public FunctionType aFunctionType = FunctionType.Line;
    float timeStack = 0f;
    public enum FunctionType
    {
        Line,
        Sine
    }
    // Use this for initialization
    void Start()
    {
        image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Animation halts once bounces run out, unless Unlimit is on.
        if (!Unlimit && Count <= 0)
        {
            return;
        }
        float result = image.color.a;
        switch (aFunctionType)
        {
            case FunctionType.Line:
                // Out-of-range alpha is clamped, direction reversed and one bounce spent; with
                // state -1, alpha first falls toward 0.
                if (result < 0f)
                {
                    state = -state;
                    result = 0f;
                    Count--;
                }
                if (result > 1f)
                {
                    state = -state;
                    result = 1f;
                    Count--;
                }
                result += t.delta * Speed * state;
                break;
            case FunctionType.Sine:
                // (sin+1)/2 keeps alpha within 0..1, and this branch never decrements Count.
                result = (Mathf.Sin(timeStack) + 1f) * 0.5f;
                timeStack += t.delta * Speed;
                break;
            default:
                break;
        }
        if (Unlimit)
            Count = 0;
        image.color = new Color(image.color.r, image.color.g, image.color.b, result);
    }
}

using UnityEngine;
using UnityEngine.UI;


public class TitleTreeAnimation : DALLETROBase
{
    public UnityEngine.UI.Image image;
    public Sprite[] Treez;
    public int Index;

    public float Alpha;

    public float Speed = 1;

    void Start()
    {
        image.sprite = Treez[Index];

    }

    // Update is called once per frame
    void Update()
    {
        // Unscaled time keeps the fade running while timeScale is zero, so it still animates when
        // the game is paused.
        Alpha += Speed * Time.unscaledDeltaTime; 
        image.color = new Color(image.color.r,image.color.g,image.color.b,Alpha);

        // Clamping at 1 reverses direction.
        if (Alpha > 1.0f)
        {
            Speed = -Speed;
            Alpha = 1.0f;
        }

        if (Alpha < 0)
        {
            Speed = -Speed;
            // The swap happens only at zero alpha, so the change is hidden; Index advances,
            // wraps to 0, and its tree is shown next.
            Alpha = 0;
            Index++;
            if (Index >= Treez.Length)
            {
                Index = 0;
            }
            image.sprite = Treez[Index];

        }


        
    }
}

/*
 * A floating damage or heal number: Set gives an upward force from stochastic.DotValue with
 * MinPower and MaxPower and sizes the font from HurtToSize, while Update fades the CanvasGroup by
 * AlphaDownSpeed and destroys it at zero alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class HurtValue : DALLETROBase
{
    
    public Text textShower;
	public Rigidbody2D aRigidbody2D;
	public AnimationCurve HurtToSize;
	public CanvasGroup cg;
	public float MaxPower = 5;
	public float MinPower = 2;

	public float AlphaDownSpeed = 3;

	void Start()
	{

	}

	void Update()
	{
		
        cg.alpha += -t.delta*AlphaDownSpeed;
        if (cg.alpha <= 0)
        {
            Destroy(this.gameObject);
        }
    }

    public void Set(int Value)
    {
		aRigidbody2D.AddForce (new Vector2 (0,stochastic.DotValue (MinPower,MaxPower)));
		textShower.fontSize = (int)HurtToSize.Evaluate (Value);
        textShower.text = Value.ToString();
    }


}

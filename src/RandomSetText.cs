/*
 * Fills this Text at start with a random value from From to To, placed into Format.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomSetText : DALLETROBase
{

    public int From;
    public int To = 100;
    public string Format = "{0}";

    void Start()
    {
        Text text = GetComponent<Text>();
        text.text = string.Format(Format, stochastic.Value(From, To).ToString());
    }

    void Update()
    {
    }
}

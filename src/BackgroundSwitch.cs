/*
 * Turns on one background object when the scene starts, chosen by the static aBackground value;
 * being static, that value persists across scene loads.
 */
using UnityEngine;

public class BackgroundSwitch : DALLETROBase
{
    public static Background aBackground;

    public enum Background
    {
        desert, forest
        , sky ,sky2 ,hole ,yard
    }

    public GameObject desert;
    public GameObject forest;
    public GameObject sky;
    public GameObject sky2;
    public GameObject hole;
    public GameObject yard;
    void Start()
    {
        GameObject g;
        switch (aBackground)
        {
            case Background.desert:
            // Any value with no case of its own falls to the desert object, as do desert itself
            // and a cast outside the enum's range.
            default:
                g = desert;
                break;
            case Background.forest:
                g = forest;
                break;
            case Background.sky:
                g = sky;
                break;
            case Background.sky2:
                g = sky2;
                break;
            case Background.hole:
                g = hole;
                break;
            case Background.yard:
                g = yard;
                break;
        }
        // Only the chosen object is activated; the other five are left in whatever state they have
        // in the scene.
        g.SetActive(true);
    }

    void Update()
    {

    }
}

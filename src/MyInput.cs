/*
 * On each left-button press moment, casts a zero-length 2D ray at the mouse's WorldPixel position
 * and sends OnMyMouseDown to every collider hit; objects without that receiver are skipped
 * silently.
 */
using UnityEngine;



public class MyInput : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
        if (mouse.button.DownMoment.Left)
        {
			var hits=Physics2D.RaycastAll(mouse.position.WorldPixel,new Vector2(0,0));
            if (hits.Length > 0)
            {
                for (int i = 0; i < hits.Length; i++)
                {
                    hits[i].collider.gameObject.SendMessage("OnMyMouseDown", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}

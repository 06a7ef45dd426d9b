using UnityEngine;



/// <summary>
/// On a left-click, sends OnMyMouseDown to every 2D collider under the cursor, not just the top
/// one.
/// </summary>
public class MyInput : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
        if (mouse.button.DownMoment.Left)
        {
			// A zero direction makes the ray a point test at the cursor position.
			var o=Physics2D.RaycastAll(mouse.position.WorldPixel,new Vector2(0,0));
            if (o.Length > 0)
            {
                for (int io = 0; io < o.Length; io++)
                {
                    var i = o[io];
                    // Objects without the handler are skipped silently.
                    i.collider.gameObject.SendMessage("OnMyMouseDown", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}

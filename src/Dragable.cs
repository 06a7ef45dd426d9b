/*
 * Drags this object with the mouse. BegingDrag records the start point, and each OnDrag adds the
 * screen-space movement since the last call.
 */
using UnityEngine;

public class Dragable : MonoBehaviour
{
    public Vector2 old;
    void Start()
    {

    }
    void Update()
    {
    }

	public void BegingDrag()
	{
		old = mouse.position.WorldPixel;
	}

    public void OnDrag()
    {
		transform.position += Camera.main.WorldToScreenPoint(mouse.position.WorldPixel)
            - Camera.main.WorldToScreenPoint(old);
		
		old = mouse.position.WorldPixel;
    }
}

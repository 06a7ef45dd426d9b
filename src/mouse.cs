/*
 * Groups static, read-only mouse queries into the nested classes position, button and wheel. The
 * position values form a chain: WorldPixel converts Input.mousePosition through Camera.main, and
 * GUIPixel passes that to measure.UpDownY_Pixel. GUIMax and GUIMultiply are both derived from
 * GUIPixel. Nothing is cached, so each read queries Input again.
 */
using UnityEngine;

public class mouse
{

  public class position
  {
		public static Vector2 GUIMax
		
		{
			
			get
			{
				return measure.PixelToMax(GUIPixel);
			}
	
		}
		
		public static Vector2 GUIMultiply
		
		{
			
			get
			{
        // Divides by the screen size, so a GUIPixel of (480, 270) on a 960 by 540 screen gives
        // (0.5, 0.5).
        return new Vector2(GUIPixel.x / Screen.width, GUIPixel.y / Screen.height);
			}
	
		}
		
		public static Vector2 GUIPixel
		
		{
			
			get
			{
				return measure.UpDownY_Pixel(WorldPixel);
			}
	
		}
		
		public static Vector2 WorldPixel
		
		{
			
			get
			{
				// Camera.main finds the camera tagged MainCamera, and without one this line
				// throws. The Vector3 result converts to Vector2, dropping z.
				return Camera.main.ScreenToWorldPoint(Input.mousePosition);
			}
	
		}
  }
  public class button
  {
    public class DownMoment
    {
      public static bool Left
      {
        get
        {
          // Button indices follow Unity: 0 is left, 1 is right and 2 is middle.
          return Input.GetMouseButtonDown(0);
        }
      }

      public static bool Right
      {
        get
        {
          return Input.GetMouseButtonDown(1);
        }
      }

      public static bool Middle
      {
        get
        {
          return Input.GetMouseButtonDown(2);
        }
      }
    }

    public class pressing
    {
      public static bool Left
      {
        get
        {
          return Input.GetMouseButton(0);
        }
      }

      public static bool Right
      {
        get
        {
          return Input.GetMouseButton(1);
        }
      }

      public static bool Middle
      {
        get
        {
          return Input.GetMouseButton(2);
        }
      }

    }

    public class UpMoment
    {

      public static bool Left
      {
        get
        {
          return Input.GetMouseButtonUp(0);
        }
      }

      public static bool Right
      {
        get
        {
          return Input.GetMouseButtonUp(1);
        }
      }

      public static bool Middle
      {
        get
        {
          return Input.GetMouseButtonUp(2);
        }
      }
    }
  }

  public class wheel
  {

    public static float Delta
    {
      get
      {
        return Input.GetAxis("Mouse ScrollWheel");
      }
    }

    public static bool Rolling
    {
      get
      {
        // Any nonzero axis value counts as rolling, however small.
        return (Delta != 0);
      }
    }
  }

}

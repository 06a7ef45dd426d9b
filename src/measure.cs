/*
 * Maps between screen pixels and a virtual "max" unit space where the whole screen measures
 * MaxValue, 20 by 20 by default. Each axis is scaled on its own. ScreenSize is read from Screen on
 * every call, so results follow the current resolution. Because of this, a layout in max units
 * stretches with the screen's aspect ratio.
 */
using UnityEngine;

public class measure
{
    /// <summary>
    /// MaxType 最大值代表整個螢幕
    /// </summary>
    public static Vector2 MaxValue = new Vector2(20, 20);

    /// <summary>
    /// 螢幕實際大小
    /// </summary>
    public static Vector2 ScreenSize
    {
        get
        {
            //直接讀囉˙︶˙！
            return new Vector2(Screen.width, Screen.height);
        }
    }

    /// <summary>
    /// 最大數值擴張到整個螢幕
    /// </summary>
    public static Rect FullScreen_MaxType
    {
        get
        {
            return (new Rect(0f, 0f, MaxValue.x, MaxValue.y));
        }
    }

    /// <summary>
    /// 最大單位的畫面轉像素
    /// </summary>
    public static Vector2 MaxToPixel(Vector2 Max)
    {
        // On an 800x600 screen, a max value of (5,10) gives (800*5/20, 600*10/20) = (200,300)
        // pixels.
        return new Vector2(
                        ScreenSize.x * Max.x / MaxValue.x,
                        ScreenSize.y * Max.y / MaxValue.y
                        );
    }
    /// <summary>
    /// 最大單位的畫面轉像素
    /// </summary>
    public static Vector2 PixelToMax(Vector2 Pixel)
    {
        // The inverse of MaxToPixel. On an 800x600 screen, 200 pixels across gives 200*20/800 = 5.
        // A zero screen size here divides by zero.
        return new Vector2(
            Pixel.x * MaxValue.x / ScreenSize.x,
            Pixel.y * MaxValue.y / ScreenSize.y
            );
    }


    /// <summary>
    /// 最大單位的畫面轉像素
    /// </summary>
    public static Rect MaxToPixel(Rect Max)
    {
        // Position and size use the same per-axis factor, so a rect keeps its place relative to
        // the screen edges.
        return new Rect(
                        ScreenSize.x * Max.x / MaxValue.x,
                        ScreenSize.y * Max.y / MaxValue.y,
                        ScreenSize.x * Max.width / MaxValue.x,
                        ScreenSize.y * Max.height / MaxValue.y
                        );
    }
    /// <summary>
    /// 最大單位的畫面轉像素
    /// </summary>
    public static Rect PixelToMax(Rect Pixel)
    {
        return new Rect(
                        Pixel.x * MaxValue.x / ScreenSize.x,
                        Pixel.y * MaxValue.y / ScreenSize.y,
                        Pixel.width * MaxValue.x / ScreenSize.x,
                        Pixel.height * MaxValue.y / ScreenSize.y
                        );
    }

    public static Vector2 UpDownY_Pixel(Vector2 Old)
    {
        // Mirrors y across the screen height. On a 600-pixel-high screen, y=100 becomes 500.
        return new Vector2(Old.x, Screen.height - Old.y);
    }
    public static Vector2 UpDownY_MaxType(Vector2 Old)
    {
        // The same flip in max units. With MaxValue.y = 20, y=5 becomes 15.
        return new Vector2(Old.x, MaxValue.y - Old.y);
    }

    public static float MaxToPixel_X(float MaxX)
    {
        return ScreenSize.x * MaxX / MaxValue.x;
    }

    public static float MaxToPixel_Y(float MaxY)
    {
        return ScreenSize.y * MaxY / MaxValue.y;
    }

    public static float PixelToMax_X(float PixelX)
    {
        return PixelX * MaxValue.x / ScreenSize.x;
    }

    public static float PixelToMax_Y(float PixelY)
    {
        return PixelY * MaxValue.y / ScreenSize.y;
    }
}

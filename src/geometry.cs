/*
 * Small geometry types and converters between Unity Rect/Vector2 values and whole-pixel structs. A
 * Rect's position and size are carried as separate vectors.
 */
using UnityEngine;

public class geometry
{
    public struct PixelSize
    {
        public int x;
        public int y;
    };
    public struct PixelRect
    {
        public int x;
        public int y;
        public int w;
        public int h;
    };

    public enum Direction { LeftUp, Up, RightUp, Right, RightDown, Down, DownLeft, Left };

    public static Rect CreateRectByVector(Vector2 Position, Vector2 Size)
    {
        return (new Rect(Position.x, Position.y, Size.x, Size.y));
    }

    public static Vector2 GetLocation(Rect Bound)
    {
        return (new Vector2(Bound.x, Bound.y));
    }

    public static Vector2 GetSize(Rect Bound)
    {
        return (new Vector2(Bound.width, Bound.height));
    }

    public static PixelSize ConvertToPixel(Vector2 Size)
    {
        // The int cast truncates toward zero. For example, 3.9 becomes 3 and -1.5 becomes -1, so
        // sizes are rounded down and never up.
        return new PixelSize() { x = (int)Size.x, y = (int)Size.y };
    }
    public static PixelRect ConvertToPixel(Rect Bound)
    {
        // Each of x, y, w and h is truncated on its own. A rect at 0.6 with width 0.6 therefore
        // becomes 0 and 0, not a one-pixel rect.
        return new PixelRect() { x = (int)Bound.x, y = (int)Bound.y, w = (int)Bound.width, h = (int)Bound.height };
    }
}

using UnityEngine;
using static geometry;
/// <summary>
/// 液化的顏色
/// </summary>
public static class EffectProccess
{
    /// <summary>
    /// Color 輸入 alpha 輸出 Color with a ,同c.a=v
    /// </summary>
    public static Color AlphaSet(this Color c, float v)
    {
        c.a = v;
        // Alpha is clamped to the range 0 to 1, so AlphaSet(c, 1.5f) gives an alpha of 1.
        c.a = vc.Lock(c.a, 0, 1);
        return c;
    }
    /// <summary>
    /// Color 輸入 alpha up 輸出 Color with c.a+=up
    /// </summary>
    public static Color AlphaUp(this Color c, float up)
    {
        c.a += up;
        // Steps past either end saturate, so repeated AlphaUp(-0.3f) from 0.5 stops at 0.
        c.a = vc.Lock(c.a, 0, 1);
        return c;
    }
    /// <summary>
    /// 運動型色階
    /// </summary>
    public static class ColorControl
    {
        /// <summary>
        /// 將原始色以指定的最大變化量往目的色運動,得到中間色
        /// </summary>
        /// <param name="From">
        /// 原始色
        /// </param>
        /// <param name="To">
        /// 目的色
        /// </param>
        /// <param name="ChangeSpeed">
        /// 最大變化量
        /// </param>
        /// <returns>
        /// 返回中間色
        /// </returns>
        public static Color MoveTowards(Color From, Color To, float ChangeSpeed)
        {
            // The colour moves as a 4D vector, so ChangeSpeed caps the distance across RGBA
            // together, not per channel.
            return Vector4.MoveTowards(From, To, ChangeSpeed);
        }
    }
    /// <summary>
    /// 在圖片上繪製色彩
    /// </summary>
    public class TextureCreate
    {
        #region 顏色相關
        /// <summary>
        /// 輸入一個色彩范圍與圖片大小，得到一個一個顏色依照是漸變的圖片
        /// </summary>
        /// <param name="a">漸變的第一個顏色</param>
        /// <param name="b">漸變的第二個顏色</param>
        /// <param name="Size">圖片大小</param>
        /// <returns>回傳圖片</returns>
        public static Texture2D GetGradually(Color a, Color b, PixelSize Size)
        {
            Texture2D Out = new Texture2D(Size.x, Size.y);
            Color[] OutPixel = new Color[Size.x * Size.y];
            for (int i = 0; i < Size.x; i += 1)
            {
                for (int j = 0; j < Size.y; j += 1)
                {
                    // Pixels are laid out row-major with x fastest, and the colour depends only on
                    // the column. With a width of 4, t is 0, 0.25, 0.5 and 0.75, so the last
                    // column never reaches colour b exactly.
                    OutPixel[i + j * Size.x] = Color.Lerp(a, b, (float)(i) / Size.x);
                }
            }
            Out.SetPixels(OutPixel);
            // Apply uploads the pixels to the GPU; without it SetPixels is not shown on screen.
            Out.Apply();
            return Out;
        }
        #endregion
    }
}

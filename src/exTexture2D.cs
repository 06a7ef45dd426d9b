/*
 * Copies the pixels inside a PixelRect from a texture into a new texture with the rect's width and
 * height.
 */
using UnityEngine;

using PixelRect = geometry.PixelRect;

public static class exTexture2D
{
    public static Texture2D Cut(this Texture2D origin, PixelRect cutout)
    {
        Texture2D snip = new Texture2D(cutout.w, cutout.h);
        Color[] pix = origin.GetPixels(cutout.x, cutout.y, cutout.w, cutout.h);
        snip.SetPixels(pix);

        return snip;
    }
}

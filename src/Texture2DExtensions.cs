/*
 * Texture2D extension methods that return a resized, copied or scaled new texture, or draw a
 * border onto a texture in place. ResizeTexture samples the source bilinearly at normalized
 * coordinates. ScaleTexture resamples by a scale factor with nearest, bilinear or box-average
 * filtering over a flat pixel array. DrawOutline paints a two-pixel frame. Each writes pixels and
 * then calls Apply to upload them.
 */
using UnityEngine;

public static class Texture2DExtensions
{
    public static Texture2D ResizeTexture(this Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);
        // The new texture's level-0 pixels are read only to get an array of
        // targetWidth*targetHeight entries, each of which is then overwritten.
        Color[] pixels = result.GetPixels(0);
        float incX = (1.0f / targetWidth);
        float incY = (1.0f / targetHeight);
        for (int px = 0; px < pixels.Length; px++)
        {
            // The flat index maps to column px % width and row px / width, scaled to 0..1. For
            // example, with a 4x4 target, px 6 samples at (0.5, 0.25).
            pixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth),
                                                 incY * Mathf.Floor(px / targetWidth));
        }
        // Only mip level 0 is written; Apply with default arguments rebuilds the other levels from
        // it.
        result.SetPixels(pixels, 0);
        result.Apply();
        return result;
    }

    public static Texture2D Copy(this Texture2D sourceTexture)
    {
        // The format is kept, and mipmaps are requested only when the source has more than one
        // level.
        Texture2D copy = new Texture2D(sourceTexture.width, sourceTexture.height, sourceTexture.format, sourceTexture.mipmapCount > 1);
        copy.SetPixels32(sourceTexture.GetPixels32());
        copy.Apply();
        return copy;
    }

    public static void DrawOutline(this Texture2D tex, Color color)
    {
        var fillPixels = tex.GetPixels32();
        Color32 fillColor = color;

        for (int i = 0; i < tex.height; i++)
        {
            // Columns 0, 1, width-2 and width-1 are set in every row, then rows 0, 1, height-2 and
            // height-1 across every column, giving a two-pixel frame.
            fillPixels[i * tex.width] = fillColor;
            fillPixels[i * tex.width + 1] = fillColor;
            fillPixels[i * tex.width + tex.width - 1] = fillColor;
            fillPixels[i * tex.width + tex.width - 2] = fillColor;
        }

        for (int i = 0; i < tex.width; i++)
        {
            fillPixels[i + tex.width * (tex.height - 1)] = fillColor;
            fillPixels[i + tex.width * (tex.height - 2)] = fillColor;
            fillPixels[i] = fillColor;
            fillPixels[i + tex.width] = fillColor;
        }

        tex.SetPixels32(fillPixels);
        tex.Apply();
    }

    public enum ImageFilterMode : int
    {
        Nearest = 0,
        Biliner = 1, // Linear interpolation
        Average = 2
    };

    public static Texture2D ScaleTexture(this Texture2D pSource, ImageFilterMode pFilterMode, float pScale)
    {
        //*** Variables
        int i;

        //*** Get All the source pixels
        Color[] aSourceColor = pSource.GetPixels(0);
        Vector2 vSourceSize = new Vector2(pSource.width, pSource.height);

        //*** Calculate New Size
        float xWidth = Mathf.RoundToInt(pSource.width * pScale);
        // The new size is the source size times the scale, rounded; e.g. 100x60 at 0.5 gives
        // 50x30.
        float xHeight = Mathf.RoundToInt(pSource.height * pScale);

        //*** Make New
        Texture2D oNewTex = new Texture2D((int)xWidth, (int)xHeight, TextureFormat.RGBA32, false);

        //*** Make destination array
        int xLength = (int)xWidth * (int)xHeight;
        Color[] aColor = new Color[xLength];

        // Source pixels per destination pixel on each axis, used only by Average to size the
        // sampling box.
        Vector2 vPixelSize = new Vector2(vSourceSize.x / xWidth, vSourceSize.y / xHeight);

        //*** Loop through destination pixels and process
        Vector2 vCenter = new Vector2();
        for (i = 0; i < xLength; i++)
        {

            //*** Figure out x&y
            float xX = (i % xWidth);
            float xY = Mathf.Floor(i / xWidth);

            //*** Calculate Center
            vCenter.x = (xX / xWidth) * vSourceSize.x;
            // Maps the destination pixel's top-left corner to source coordinates: with 100 wide
            // scaled to 50, column 10 maps to x 20.
            vCenter.y = (xY / xHeight) * vSourceSize.y;

            //*** Do Based on mode
            //*** Nearest neighbour (testing)
            if (pFilterMode == ImageFilterMode.Nearest)
            {

                //*** Nearest neighbour (testing); the last row and column round to the source's edge, not past it
                vCenter.x = Mathf.Min(Mathf.Round(vCenter.x), vSourceSize.x - 1);
                vCenter.y = Mathf.Min(Mathf.Round(vCenter.y), vSourceSize.y - 1);

                //*** Calculate source index
                int xSourceIndex = (int)((vCenter.y * vSourceSize.x) + vCenter.x);

                //*** Copy Pixel
                aColor[i] = aSourceColor[xSourceIndex];
            }

            //*** Bilinear (testing)
            else if (pFilterMode == ImageFilterMode.Biliner)
            {
                //*** Get Ratios
                float xRatioX = vCenter.x - Mathf.Floor(vCenter.x);
                // The fractional parts of the source position weight the blend between
                // neighbouring pixels.
                float xRatioY = vCenter.y - Mathf.Floor(vCenter.y);

                //*** Get Pixel index's; the last row and column take the source's edge, not past it
                float xCeilX = Mathf.Min(Mathf.Ceil(vCenter.x), vSourceSize.x - 1);
                float xCeilY = Mathf.Min(Mathf.Ceil(vCenter.y), vSourceSize.y - 1);
                int xIndexTL = (int)((Mathf.Floor(vCenter.y) * vSourceSize.x) + Mathf.Floor(vCenter.x));
                int xIndexTR = (int)((Mathf.Floor(vCenter.y) * vSourceSize.x) + xCeilX);
                int xIndexBL = (int)((xCeilY * vSourceSize.x) + Mathf.Floor(vCenter.x));
                int xIndexBR = (int)((xCeilY * vSourceSize.x) + xCeilX);

                //*** Calculate Color
                aColor[i] = Color.Lerp(
                    Color.Lerp(aSourceColor[xIndexTL], aSourceColor[xIndexTR], xRatioX),
                    Color.Lerp(aSourceColor[xIndexBL], aSourceColor[xIndexBR], xRatioX),
                    xRatioY
                );
            }

            //*** Average
            else if (pFilterMode == ImageFilterMode.Average)
            {

                //*** Calculate grid around point
                int xXFrom = (int)Mathf.Max(Mathf.Floor(vCenter.x - (vPixelSize.x * 0.5f)), 0);
                // The box spans half a source step either side of the mapped point, clamped to the
                // image. At scale 0.5 the step is 2, so x 20 covers columns 19 and 20.
                int xXTo = (int)Mathf.Min(Mathf.Ceil(vCenter.x + (vPixelSize.x * 0.5f)), vSourceSize.x);
                int xYFrom = (int)Mathf.Max(Mathf.Floor(vCenter.y - (vPixelSize.y * 0.5f)), 0);
                int xYTo = (int)Mathf.Min(Mathf.Ceil(vCenter.y + (vPixelSize.y * 0.5f)), vSourceSize.y);

                //*** Loop and accumulate
                Color oColorTemp = new Color();
                float xGridCount = 0;
                for (int iy = xYFrom; iy < xYTo; iy++)
                {
                    for (int ix = xXFrom; ix < xXTo; ix++)
                    {
                        oColorTemp += aSourceColor[(int)((iy * vSourceSize.x) + ix)];

                        //*** Sum
                        xGridCount++;
                    }
                }

                //*** Average Color
                aColor[i] = oColorTemp / xGridCount;
            }
        }

        //*** Set Pixels
        oNewTex.SetPixels(aColor);
        oNewTex.Apply();

        //*** Return
        return oNewTex;

    }
}

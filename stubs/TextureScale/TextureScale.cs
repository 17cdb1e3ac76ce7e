// Stand-in for the Unify wiki's TextureScale script (not here): resizes a texture in place.
using UnityEngine;

public static class TextureScale
{
    /// <summary>
    /// Resamples tex to newWidth x newHeight, each new pixel blended from the four nearest old
    /// ones.
    /// </summary>
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        Color[] source = tex.GetPixels();
        int width = tex.width;
        int height = tex.height;
        Color[] result = new Color[newWidth * newHeight];
        float xRatio = newWidth > 1 ? (width - 1) / (float)(newWidth - 1) : 0f;
        float yRatio = newHeight > 1 ? (height - 1) / (float)(newHeight - 1) : 0f;
        for (int y = 0; y < newHeight; y++)
        {
            float sy = y * yRatio;
            int y0 = (int)sy;
            int y1 = Mathf.Min(y0 + 1, height - 1);
            for (int x = 0; x < newWidth; x++)
            {
                float sx = x * xRatio;
                int x0 = (int)sx;
                int x1 = Mathf.Min(x0 + 1, width - 1);
                Color bottom = Color.Lerp(source[y0 * width + x0], source[y0 * width + x1], sx - x0);
                Color top = Color.Lerp(source[y1 * width + x0], source[y1 * width + x1], sx - x0);
                result[y * newWidth + x] = Color.Lerp(bottom, top, sy - y0);
            }
        }
        tex.Resize(newWidth, newHeight);
        tex.SetPixels(result);
        tex.Apply();
    }
}

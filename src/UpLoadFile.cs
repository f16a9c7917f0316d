/*
 * Holds a coroutine that captures a screen rectangle into a PNG file; Start, Update and text are
 * empty.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class UpLoadFile : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    IEnumerator CaptureByRect(Rect mRect, string mFileName)
    {
        // Waiting for end of frame lets ReadPixels copy the finished frame; the texture is
        // destroyed once encoded.
        yield return new WaitForEndOfFrame();

        Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);
        mTexture.ReadPixels(mRect, 0, 0);
        mTexture.Apply();

        byte[] bytes = mTexture.EncodeToPNG();
        Destroy(mTexture);
        File.WriteAllBytes(mFileName, bytes);
    }
    public void text()
    {
    }
}

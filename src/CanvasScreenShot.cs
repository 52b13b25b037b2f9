using System.Collections;
using UnityEngine;

public enum SCREENSHOT_TYPE
{
    IMAGE_ONLY
}

/// <summary>
/// Takes a picture of the screen once the frame is drawn and hands it to OnPictureTaken as PNG.
/// </summary>
public class CanvasScreenShot : Singleton<CanvasScreenShot>
{
    public delegate void takePictureHandler(byte[] pngArray);

    public static event takePictureHandler OnPictureTaken;

    public void takeScreenShot(Canvas canvasPanel, SCREENSHOT_TYPE screenShotType, bool createNewInstance)
    {
        StartCoroutine(CaptureScreen());
    }

    IEnumerator CaptureScreen()
    {
        yield return new WaitForEndOfFrame();

        Texture2D screen = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screen.Apply();
        byte[] png = screen.EncodeToPNG();
        if (OnPictureTaken != null)
        {
            OnPictureTaken(png);
        }
    }
}

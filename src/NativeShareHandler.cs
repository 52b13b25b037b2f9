/*
 * Captures the main camera's view into a texture and a PNG file, and shares that texture with a
 * message through the mobile native share call. CaptureScreenShot starts a coroutine that waits
 * for the frame to end and renders the camera into a temporary render texture. The coroutine then
 * copies those pixels into CapturedScreenshot and writes a PNG under the persistent data path.
 * Share sends whatever CapturedScreenshot holds, so a capture must have finished first.
 */
using System.Collections;
using UnityEngine;
using System.IO;
using AlneZo;

public class NativeSharehandler : Singleton<NativeSharehandler>
{
	/// <summary>
	/// Serves as the saved file's name and as the name passed to the share call.
	/// </summary>
	private string ScreenshotName = "Screenshot.png";

	public Texture2D CapturedScreenshot { get; private set; }

	public void CaptureScreenShot()
	{
        StartCoroutine(CRCaptureScreenshot());
	}

	private IEnumerator CRCaptureScreenshot()
	{
        // Waits until the frame's rendering is done before redirecting the camera to the temporary
        // texture.
        yield return new WaitForEndOfFrame();

        RenderTexture tempRT = RenderTexture.GetTemporary(Screen.width, Screen.height);
        Camera.main.targetTexture = tempRT;
        Camera.main.Render();

        yield return null;

        // Points the camera back at the screen once the off-screen render is done.
        Camera.main.targetTexture = null;

        yield return null;

        // ReadPixels copies from the active render texture, so it has to be set before the read
        // below.
        RenderTexture.active = tempRT;

        // Created on the first capture or when the screen size changed; later captures overwrite the
        // same texture.
        if (CapturedScreenshot == null || CapturedScreenshot.width != tempRT.width || CapturedScreenshot.height != tempRT.height)
        {
            CapturedScreenshot = new Texture2D(tempRT.width, tempRT.height, TextureFormat.RGB24, false);
        }

        CapturedScreenshot.ReadPixels(new Rect(0, 0, tempRT.width, tempRT.height), 0, 0);
        CapturedScreenshot.Apply();

        RenderTexture.active = null;
        RenderTexture.ReleaseTemporary(tempRT);

        byte[] bytes = CapturedScreenshot.EncodeToPNG();
        string filename = Path.Combine(Application.persistentDataPath, ScreenshotName);

        File.WriteAllBytes(filename, bytes);
    }

    public void Share()
	{
        AlneZo.MobileNativeShare.ShareTexture2D(CapturedScreenshot, ScreenshotName, PhoenixGameInfoModel.ShareMessage, string.Empty);
    }

}

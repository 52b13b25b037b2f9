/*
 * Shares text or images through an Android chooser. ShareText and ShareImage differ only in MIME
 * type and in the image path that Share receives. ShareTexture2D first writes the texture as a PNG
 * and then takes the image path. Share builds a SEND intent with text, subject and an optional
 * stream URI, wraps it in a chooser titled with the subject and starts it from Unity's current
 * activity.
 */
using System.IO;
using UnityEngine;

namespace AlneZo
{
    /// <summary>
    /// Shares text or a picture through the device's share sheet, an Android share intent.
    /// </summary>
    public static class MobileNativeShare
    {
        public static void ShareText(string text, string subject)
        {
            Share("text/plain", text, subject, null);
        }

        public static void ShareImage(string imagePath, string text, string subject)
        {
            Share("image/png", text, subject, imagePath);
        }

        /// <summary>
        /// The texture is written as a PNG file in the game's data folder, then shared.
        /// </summary>
        public static void ShareTexture2D(Texture2D texture, string fileName, string text, string subject)
        {
            string path = Path.Combine(Application.persistentDataPath, fileName);
            // Creates the data folder if it does not exist, so the write does not fail for lack of
            // one.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllBytes(path, texture.EncodeToPNG());
            ShareImage(path, text, subject);
        }

        static void Share(string mimeType, string text, string subject, string imagePath)
        {
            // The using block disposes the Java reference to the intent once the activity has been
            // started.
            using (AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.SEND"))
            {
                intent.Call<AndroidJavaObject>("setType", mimeType);
                intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", text);
                intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.SUBJECT", subject);
                if (imagePath != null)
                {
                    // The stream URI is built from the absolute path as a file: URI.
                    AndroidJavaObject uri = new AndroidJavaClass("android.net.Uri").CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
                    intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.STREAM", uri);
                }
                AndroidJavaObject chooser = new AndroidJavaClass("android.content.Intent").CallStatic<AndroidJavaObject>("createChooser", intent, subject);
                new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("startActivity", chooser);
            }
        }
    }
}

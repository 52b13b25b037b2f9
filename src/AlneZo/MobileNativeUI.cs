using AlneZo;
using UnityEngine;

namespace AlneZo
{
    /// <summary>
    /// generic pop ups for Android/iOS/Universal native UIs.
    /// </summary>
    public static class MobileNativeUI
    {

        /// <summary>
        /// Show 3 Button Pop Up with 3 Button .
        /// </summary>
        /// <returns>The three button alert.</returns>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        /// <param name="button1">Button1.</param>
        /// <param name="button2">Button2.</param>
        /// <param name="button3">Button3.</param>
        public static MobileNativeAlert ShowThreeButtonAlert(string title, string message, string button1, string button2, string button3)
        {
            // This static class adds no logic of its own. Every method forwards directly to
            // MobileNativeAlert, and the returned alert is handed back unchanged.
            return MobileNativeAlert.ShowThreeButtonAlert(title, message, button1, button2, button3);
        }

        /// <summary>
        /// Show 2 Button Pop Up with 2 Button .
        /// </summary>
        /// <returns>The two button alert.</returns>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        /// <param name="button1">Button1.</param>
        /// <param name="button2">Button2.</param>
        public static MobileNativeAlert ShowTwoButtonAlert(string title, string message, string button1, string button2)
        {
            return MobileNativeAlert.ShowTwoButtonAlert(title, message, button1, button2);
        }

        /// <summary>
        /// Shows 1 button Pop up Message.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        /// <param name="button">Button.</param>
        public static MobileNativeAlert Alert(string title, string message, string button)
        {

            // The three-argument Alert is the one-button alert, so a caller can attach OnComplete
            // to it.
            return MobileNativeAlert.ShowOneButtonAlert(title, message, button);
        }

        /// <summary>
        /// The two-argument Alert passes no button text and forwards to MobileNativeAlert.Alert
        /// rather than ShowOneButtonAlert.
        /// </summary>
        public static MobileNativeAlert Alert(string title, string message)
        {
            return MobileNativeAlert.Alert(title, message);
        }

        /// <summary>
        /// A toast is short unless isLongToast is true.
        /// </summary>
        public static void ShowToast(string message, bool isLongToast = false)
        {
            MobileNativeAlert.ShowToast(message, isLongToast);
        }
    }

}

using System;
using UnityEngine;

namespace AlneZo
{
    /// <summary>
    /// A native dialog on the device. Each Show*Alert opens one through the Android bridge and returns
    /// the object that receives its answer; the editor has no native UI and gets null. The native side
    /// answers by calling OnNativeAlertComplete with the pressed button's index.
    /// </summary>
    public class MobileNativeAlert : MonoBehaviour
    {
        const string AlertClass = "com.mobilenative.NativeAlert";

        public event Action<int> OnComplete;

        public static MobileNativeAlert ShowOneButtonAlert(string title, string message, string button)
        {
            return Show(title, message, button);
        }

        public static MobileNativeAlert ShowTwoButtonAlert(string title, string message, string button1, string button2)
        {
            return Show(title, message, button1, button2);
        }

        public static MobileNativeAlert ShowThreeButtonAlert(string title, string message, string button1, string button2, string button3)
        {
            return Show(title, message, button1, button2, button3);
        }

        public static MobileNativeAlert Alert(string title, string message)
        {
            return Show(title, message, GlobalConst.kOk);
        }

        public static void ShowToast(string message, bool isLongToast)
        {
            if (!Application.isEditor)
            {
                new AndroidJavaClass(AlertClass).CallStatic("ShowToast", message, isLongToast);
            }
        }

        static MobileNativeAlert Show(string title, string message, params string[] buttons)
        {
            if (Application.isEditor)
            {
                return null;
            }
            MobileNativeAlert alert = new GameObject(MobileNativeRequestConstant.metRatingDialogGameObject).AddComponent<MobileNativeAlert>();
            DontDestroyOnLoad(alert.gameObject);
            new AndroidJavaClass(AlertClass).CallStatic("ShowAlert", title, message, string.Join("|", buttons), alert.name, nameof(OnNativeAlertCallback));
            return alert;
        }

        /// <summary>
        /// The native dialog's answer: the zero-based index of the pressed button, as text.
        /// </summary>
        public void OnNativeAlertCallback(string buttonIndex)
        {
            if (OnComplete != null)
            {
                OnComplete(Convert.ToInt32(buttonIndex));
            }
            Destroy(gameObject);
        }
    }
}

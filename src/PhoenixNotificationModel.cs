/*
 * Picks the reminder text and delay that PhoenixNotification uses for the weekly notification.
 * SetData reads the server notification JSON from DatabaseScript, falling back to a built-in
 * default, and writes it back. It parses the JSON with JsonUtility, shuffles the running
 * platform's message list, and keeps the first message and the time in the static ReminderMessage
 * and NotificationTime. SetData has to run before PhoenixNotification.SetWeeklyNotification, which
 * returns early while ReminderMessage is still empty.
 */
using AlneZo;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PhoenixNotificationModel : MonoBehaviour
{
    /// <summary>
    /// These time strings are passed as the argument to Int when a platform's NotificationTime is
    /// read.
    /// </summary>
    internal static string Android_NotificationTime = GlobalConst.kDefaultNotificationTime;
    internal static string iOS_NotificationTime = GlobalConst.kDefaultNotificationTime;


    private static List<string> Android_ReminderMessage;
    private static List<string> iOS_ReminderMessage;

    internal static string ReminderMessage = string.Empty;
    internal static int NotificationTime;
    
    static string DefaultString = GlobalConst.kNotificationDef;
    public static void SetData()
    {
        string modelData = DatabaseScript.GetDataWithoutKey(GlobalConst.KServerNotification, string.Empty);
        if (modelData == string.Empty)
        {
            modelData = DefaultString;
        }
        DatabaseScript.SetDataWithoutKey(GlobalConst.KServerNotification, modelData, true);
        RootNotificationObject data = JsonUtility.FromJson<RootNotificationObject>(modelData);

        // The list of the platform in use must hold a message.
        if ((Application.platform == RuntimePlatform.Android ? data.Android : data.iOS).ReminderMessage.Count != 0)
        {
            // Each call shuffles with a fresh random sequence: OrderBy gives every message a
            // random key and sorts by that key. For example, keys 7, 2 and 5 for [a, b, c] give
            // [b, c, a], and b becomes ReminderMessage. An empty list leaves the previous
            // ReminderMessage and NotificationTime untouched.
            System.Random rands = new System.Random();

            // Every platform other than Android, the editor included, reads the iOS section.
            if (Application.platform == RuntimePlatform.Android)
            {
                Android_ReminderMessage = data.Android.ReminderMessage = data.Android.ReminderMessage.OrderBy(c => rands.Next()).ToList();
                ReminderMessage = Android_ReminderMessage[0].String(Android_ReminderMessage[0]);
                NotificationTime = data.Android.NotificationTime.Int(Android_NotificationTime);
            }
            else
            {
                iOS_ReminderMessage = data.iOS.ReminderMessage = data.iOS.ReminderMessage.OrderBy(c => rands.Next()).ToList();
                ReminderMessage = data.iOS.ReminderMessage[0].String(iOS_ReminderMessage[0]);
                NotificationTime = data.iOS.NotificationTime.Int(iOS_NotificationTime);
            }
        }
    }

    [Serializable]
    public struct RootNotificationObject
    {
        public Data Android;
        public Data iOS;

        [Serializable]
        public struct Data
        {
            public List<string> ReminderMessage;
            public string NotificationTime;
        }
    }
}

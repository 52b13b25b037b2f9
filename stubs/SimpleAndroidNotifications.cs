// Stand-in for the Android local notification plugin (a device service, not rebuilt here): it keeps
// what is scheduled and prints one line per call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell
    }

    public static class NotificationManager
    {
        /// <summary>The scheduled notifications by id: their message and delay.</summary>
        internal static readonly Dictionary<int, (string message, TimeSpan delay)> scheduled = new Dictionary<int, (string, TimeSpan)>();
        static int lastId;

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            int id = ++lastId;
            scheduled[id] = (message, delay);
            Console.WriteLine("[notifications] SendWithAppIcon(" + delay + ", " + title + ", " + message + ") id " + id);
            return id;
        }

        public static void Cancel(int id)
        {
            scheduled.Remove(id);
            Console.WriteLine("[notifications] Cancel(" + id + ")");
        }
    }
}

/*
 * Schedules and cancels the game's repeating reminder notification; only the Android branches do
 * any work, through NotificationManager. SetWeeklyNotification takes the message and delay that
 * PhoenixNotificationModel.SetData picked, cancels any earlier reminder, then calls
 * SetNotifiction. SetNotifiction sends the notifications and saves their ids through
 * DatabaseScript under two keys. ClearWeeklyNotification reads the ids back from those same keys,
 * cancels them and blanks the keys, so scheduling and clearing must keep using the same keys.
 */
using System;
using Assets.SimpleAndroidNotifications;
using PhoenixLibrary;
using UnityEngine;

public class PhoenixNotification : Singleton<PhoenixNotification>
{
    public void RegisterNotification()
    {
    }

    // Use this for initialization
    void Start()
    {
        if (!Application.platform.Equals(RuntimePlatform.IPhonePlayer))
        {
            if (Application.platform == RuntimePlatform.OSXPlayer)
            {
            }
        }
    }

    /// <summary>
    /// Set weekly notification
    /// </summary>
    /// <param name="isClearAndSet">If true, clear all notification and set new otherwise clear notification</param>
    public void SetWeeklyNotification(bool isClearAndSet)
    {
        // With isClearAndSet true and no reminder message chosen, the method returns before
        // clearing, so a reminder already scheduled stays in place.
        if (isClearAndSet)
        {
            if (PhoenixNotificationModel.ReminderMessage == string.Empty)
            {
                return;
            }

            ClearWeeklyNotification();
            // NotificationTime is used as a whole number of seconds from now; for example 3600
            // puts the first reminder one hour out.
            double time = Convert.ToDouble(PhoenixNotificationModel.NotificationTime);
            SetNotifiction(PhoenixNotificationModel.ReminderMessage, time, true);
        }
        else
        {
            ClearWeeklyNotification();
        }
    }
    void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
        }
    }

    /// <summary>
    /// On Android this sends one notification after tim seconds. With isRepeat, its id is saved
    /// under KLocalNotiAndroidId, and a second notification is sent at the weekly interval with its
    /// id saved under KLocalNotiAndroidWeekId. Without isRepeat no id is saved, so
    /// ClearWeeklyNotification cannot cancel that notification. The iPhone and macOS player branch
    /// schedules nothing.
    /// </summary>
    public void SetNotifiction(string notificationMessage, double tim, bool isRepeat)
    {
        //Local Notification
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            int id = NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(tim), PhoenixGameInfoModel.GameName,
                notificationMessage, new Color(0, 0.6f, 1), NotificationIcon.Bell);
            if (isRepeat)
            {
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidId, id.ToString(), true);
                // KWeeklyNotificationValue, 604800 seconds, is 7 × 24 × 3600, so exactly one week from
                // now, whatever tim was.
                double time = Convert.ToDouble(GlobalConst.KWeeklyNotificationValue);
                id = NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(time), PhoenixGameInfoModel.GameName,
                    notificationMessage, new Color(0, 0.6f, 1), NotificationIcon.Bell);
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidWeekId, id.ToString(), true);
            }
        }
    }

    /// <summary>
    /// Stores the weekly interval constant under KServerWeeklyNotificationTime. GetData reads that
    /// value back and returns an empty string when nothing is stored.
    /// </summary>
    void SetData()
    {
        DatabaseScript.SetDataWithoutKey(GlobalConst.KServerWeeklyNotificationTime, GlobalConst.KWeeklyNotificationValue, true);
    }

    string GetData()
    {
        return DatabaseScript.GetDataWithoutKey(GlobalConst.KServerWeeklyNotificationTime, string.Empty);
    }

    public void ClearWeeklyNotification()
    {
        //Local Notification
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // An empty stored id means nothing is scheduled. The weekly id is only looked up when
            // the first id is present, because SetNotifiction writes both ids together.
            string id = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidId, string.Empty);
            if (id != string.Empty)
            {
                // Convert.ToInt32 throws FormatException if the stored id is not numeric text.
                NotificationManager.Cancel(Convert.ToInt32(id));
                // The key is blanked after cancelling, so a second clear finds it empty and skips
                // the cancel.
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidId, string.Empty, true);

                id = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidWeekId, string.Empty);
                if (id != string.Empty)
                {
                    NotificationManager.Cancel(Convert.ToInt32(id));
                    DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidWeekId, string.Empty, true);
                }
            }
        }
    }
}

// Stand-in for the Android runtime-permission plugin (a device service, not rebuilt here): the
// device's user grants what is asked, unless told to refuse; each request prints one line.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidPermission
{
    ACCESS_FINE_LOCATION,
    WRITE_EXTERNAL_STORAGE
}

public class UniAndroidPermission : MonoBehaviour
{
    internal static readonly HashSet<AndroidPermission> granted = new HashSet<AndroidPermission>();
    /// <summary>The user's answer to the next requests: refuse instead of allow.</summary>
    internal static bool userRefuses;

    public static bool IsPermitted(AndroidPermission permission)
    {
        return granted.Contains(permission);
    }

    public static void RequestPermission(AndroidPermission permission, Action onAllow = null, Action onDeny = null, Action onDenyAndNeverAskAgain = null)
    {
        Console.WriteLine("[permission] RequestPermission(" + permission + ") " + (userRefuses ? "denied" : "allowed"));
        if (userRefuses)
        {
            if (onDeny != null) onDeny();
            return;
        }
        granted.Add(permission);
        if (onAllow != null) onAllow();
    }
}

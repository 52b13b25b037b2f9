/*
 * Decides at startup whether Phoenix log messages are printed. SetData loads a JSON settings
 * object from DatabaseScript, or a built-in default, and sets two flags. PhoenixLog and
 * PhoenixError check those flags before writing to the Unity console. GetDeviceID supplies the
 * identifier that is matched against the settings' device list.
 */
using UnityEngine;

public class PhoenixLogger : MonoBehaviour
{
    /// <summary>
    /// Used when the database has no stored settings; both flags here are "false", so logging stays
    /// off.
    /// </summary>
    static string DefaultString = "{\"IsDeviceLog\":\"false\",\"IsFullLog\":\"false\",\"Devices\":[{\"Id\" : \"c7eb46b6316d7abf\"}]}";

    [System.Serializable]
    public struct RootTestingDeviceObject
    {
        public string IsDeviceLog;
        public string IsFullLog;
        public Data[] Devices;
        [System.Serializable]
        public struct Data
        {
            public string Id;
        }
    }

    public static RootTestingDeviceObject dataTesting;
    internal static bool IsDeviceLog;
    internal static bool IsFullLog;

    public static void SetData()
    {
        string tempString = DefaultString;
        string tempStringGot = DatabaseScript.GetDataWithoutKey("RootTestingDeviceObject", string.Empty);
        if (tempStringGot != string.Empty)
        {
            tempString = tempStringGot;
        }
        // The chosen JSON is written back through DatabaseScript, so the default is stored on
        // first use and later runs read that stored copy.
        DatabaseScript.SetDataWithoutKey("RootTestingDeviceObject", tempString, true);

        dataTesting = JsonUtility.FromJson<RootTestingDeviceObject>(tempString);
        var tempDeviceLog = false;
        IsDeviceLog = AlneZo.DefaultValues.Bool(dataTesting.IsDeviceLog);
        IsFullLog = AlneZo.DefaultValues.Bool(dataTesting.IsFullLog);
        // IsDeviceLog ends true only when device logging is on, full logging is off and this
        // device's ID is listed. With full logging on it is cleared, but PhoenixLog still prints
        // because IsFullLog is checked as well.
        if (!IsFullLog && IsDeviceLog)
        {
            for (int i = 0; i < dataTesting.Devices.Length; i++)
            {
                if (GetDeviceID() == dataTesting.Devices[i].Id)
                {
                    tempDeviceLog = true;
                    break;
                }
            }
        }
        IsDeviceLog = tempDeviceLog;
    }

    public static void PhoenixLog(string message)
    {
        if (IsFullLog || IsDeviceLog)
        {
            Debug.LogWarning("Phoenix : " + message);
        }
    }

    public static void PhoenixError(string message)
    {
        if (IsFullLog || IsDeviceLog)
        {
            Debug.LogError("Phoenix : " + message);
        }
    }

    /// <summary>
    /// In the editor and on non-Android devices a fixed string is returned. On Android the
    /// secure-settings android_id is read through JNI.
    /// </summary>
    public static string GetDeviceID()
    {
        if (!Application.isEditor)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass clsUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject objActivity = clsUnity.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject objResolver = objActivity.Call<AndroidJavaObject>("getContentResolver");
                AndroidJavaClass clsSecure = new AndroidJavaClass("android.provider.Settings$Secure");
                return clsSecure.CallStatic<string>("getString", objResolver, "android_id");
            }
            else
            {
                return "112233445566";
            }
        }
        else
        {
            return "test_device_id";
        }
    }
}

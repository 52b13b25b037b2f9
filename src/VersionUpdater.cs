using System;
using AlneZo;
using UnityEngine;

/// <summary>
/// Asks the player to update when the store has a newer version: a required update every time, a
/// soft one until the player has answered it.
/// </summary>
public class VersionUpdater : Singleton<VersionUpdater>
{
    public void CheckUpdateAvailable()
    {
        Version storeVersion, currentVersion;
        if (!Version.TryParse(VersionModel.VersionCode, out storeVersion) || !Version.TryParse(Application.version, out currentVersion) || storeVersion <= currentVersion)
        {
            return;
        }
        if (VersionModel.isHardUpdate)
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.VersionHard);
        }
        else if (DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KHardPopUpVersion) != VersionModel.VersionCode)
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.VersionSoft);
        }
    }
}

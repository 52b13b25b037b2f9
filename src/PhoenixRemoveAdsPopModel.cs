using System;
using AlneZo;
using UnityEngine;

/// <summary>
/// Whether the remove-ads pop-up is offered on the home screen, and after how many game overs.
/// </summary>
public class PhoenixRemoveAdsPopModel : MonoBehaviour
{
    internal static bool isRemovePopUpShow;
    internal static int GameOverCount = 3;

    static string DefaultString = "{\"Android\":{\"IsRemovePopUpShow\":\"true\",\"GameOverCount\":\"3\"},\"iOS\":{\"IsRemovePopUpShow\":\"true\",\"GameOverCount\":\"3\"}}";

    public static void SetData()
    {
        Data data = phoenixUtils.PlatformData<Data>("PhoenixRemoveAdsPop", DefaultString);
        isRemovePopUpShow = data.IsRemovePopUpShow.Bool();
        GameOverCount = data.GameOverCount.Int(GameOverCount.ToString());
    }

    [Serializable]
    public struct Data
    {
        public string IsRemovePopUpShow;
        public string GameOverCount;
    }
}

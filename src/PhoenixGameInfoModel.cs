/*
 * Holds the game's name, share text, page links and iOS app id in static fields. SetData reads the
 * running platform's block from the PhoenixGameInfo settings, with DefaultString as its default,
 * and copies each field through String.
 */
using System;
using AlneZo;
using UnityEngine;

/// <summary>
/// The game's name and its links and share text, from server data or the stored defaults.
/// </summary>
public class PhoenixGameInfoModel : MonoBehaviour
{
    /// <summary>Read by PhoenixPopupModel when it wakes, before SetData has run.</summary>
    internal static string GameName = "Color By Number";
    internal static string ShareMessage = string.Empty;
    internal static string HomePage = string.Empty;
    internal static string FbAppLink = string.Empty;
    internal static string Facebook_Page_Link = string.Empty;
    internal static string IosAppId = string.Empty;

    /// <summary>
    /// Both platform blocks hold the six keys of Data, spelled exactly as its fields.
    /// </summary>
    static string DefaultString = "{\"Android\":{\"GameName\":\"Color By Number\",\"ShareMessage\":\"Colour beautiful pictures by number with me!\",\"HomePage\":\"https://play.google.com/store/apps\",\"FbAppLink\":\"fb://page\",\"Facebook_Page_Link\":\"https://www.facebook.com\",\"IosAppId\":\"\"}," +
        "\"iOS\":{\"GameName\":\"Color By Number\",\"ShareMessage\":\"Colour beautiful pictures by number with me!\",\"HomePage\":\"https://apps.apple.com\",\"FbAppLink\":\"fb://page\",\"Facebook_Page_Link\":\"https://www.facebook.com\",\"IosAppId\":\"\"}}";

    public static void SetData()
    {
        Data data = phoenixUtils.PlatformData<Data>("PhoenixGameInfo", DefaultString);
        // Only GameName passes its current value to String; the others call it with no argument,
        // so their earlier values play no part.
        GameName = data.GameName.String(GameName);
        ShareMessage = data.ShareMessage.String();
        HomePage = data.HomePage.String();
        FbAppLink = data.FbAppLink.String();
        Facebook_Page_Link = data.Facebook_Page_Link.String();
        IosAppId = data.IosAppId.String();
    }

    [Serializable]
    public struct Data
    {
        public string GameName;
        public string ShareMessage;
        public string HomePage;
        public string FbAppLink;
        public string Facebook_Page_Link;
        public string IosAppId;
    }
}

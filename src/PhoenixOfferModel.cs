/*
 * Loads the coin-multiplier offer for the running platform. SetData takes the cached server JSON
 * from DatabaseScript, or the built-in default, saves it back and parses it into data. It then
 * copies the Android section on Android, or the iOS section on every other platform, into the
 * static fields. ValidOffer is set back to k1X whenever the chosen section leaves it empty.
 */
using System;
using AlneZo;
using UnityEngine;

public class PhoenixOfferModel : MonoBehaviour
{
    /// <summary>
    /// Holds both parsed sections after SetData; the fields below hold only the running platform's
    /// values.
    /// </summary>
    public static RootPhoenixOfferObject data;
    internal static string Message = string.Empty;
    internal static string ValidOffer = GlobalConst.k1X;
    internal static int Multiplycoin;
    internal static bool IsThisPlatformShow;

    static string DefaultString = GlobalConst.kOfferDef;


    public static void SetData()
    {
        string modelData = DatabaseScript.GetDataWithoutKey(GlobalConst.KServerOffer, string.Empty);
        if (modelData == string.Empty)
        {
            modelData = DefaultString;
        }
        DatabaseScript.SetDataWithoutKey(GlobalConst.KServerOffer, modelData, true);

        data = JsonUtility.FromJson<RootPhoenixOfferObject>(modelData);

        if (Application.platform == RuntimePlatform.Android)
        {
            Multiplycoin = data.Android.Multiplycoin.Int(GlobalConst.k1X);
            Message = data.Android.Message;
            ValidOffer = data.Android.ValidOffer;
            // Convert.ToBoolean accepts only "True" or "False", ignoring case, and throws
            // FormatException for any other text.
            IsThisPlatformShow = Convert.ToBoolean(data.Android.IsThisPlatformShow);
        }
        else
        {
            Multiplycoin = data.iOS.Multiplycoin.Int(GlobalConst.k1X);
            Message = data.iOS.Message;
            ValidOffer = data.iOS.ValidOffer;
            IsThisPlatformShow = Convert.ToBoolean(data.iOS.IsThisPlatformShow);
        }
        if (ValidOffer == string.Empty)
        {
            ValidOffer = GlobalConst.k1X;
        }
    }

    [Serializable]
    public struct RootPhoenixOfferObject
    {
        public Data Android;
        public Data iOS;

        [Serializable]
        public struct Data
        {
            public string Multiplycoin;
            public string Message;
            public string ValidOffer;
            public string IsThisPlatformShow;
        }
    }
}

using System;
using AlneZo;
using UnityEngine;

/// <summary>
/// How long after install or update the compulsory rating is asked for, and the skip of this run.
/// </summary>
public class PhoenixRatingModel : MonoBehaviour
{
    internal static int CompulsorySec = 86400;
    /// <summary>Set when the compulsory rating is put off; it lasts until the game restarts.</summary>
    internal static bool isThisTimeSkipRating;

    static string DefaultString = "{\"Android\":{\"CompulsorySec\":\"86400\"},\"iOS\":{\"CompulsorySec\":\"86400\"}}";

    public static void SetData()
    {
        Data data = phoenixUtils.PlatformData<Data>("PhoenixRating", DefaultString);
        CompulsorySec = data.CompulsorySec.Int(CompulsorySec.ToString());
    }

    [Serializable]
    public struct Data
    {
        public string CompulsorySec;
    }
}

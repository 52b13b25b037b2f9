/*
 * Holds the encrypted link parts and the JSON shape that PhoenixAPI uses. getLink decrypts the
 * base link and the project name with PhoenixSecurityKeys.toolKey and joins them.
 * getCrossPromoLink picks the Android or iOS value by Application.platform. SetDataUpdate raises
 * DataUpdated for whatever code listens for refreshed data.
 */
using System;
using AlneZo;
using PhoenixLibrary;
using UnityEngine;

public class PhoenixAPIModel: MonoBehaviour
{
    public static string ApiProjectOrignalName = "iT0rYoyS2jKEB5MxDffuZotCn/FTHTWli1nXT7/8rKqb4zt29OV8ix06Wcq5cfaTpbHGuShEauEnFa/uCD3Zqg==";
    public static string BaseLink ="LOVnWFk0ntQ4uRYWSvJwOVguTEXs5WRCLtw2SktdSUZpwOxe41txvP62nEfJ78FS7vnQX1pcLCXKxGZBBvhetw==";
    public static string ApiProjectName = "iT0rYoyS2jKEB5MxDffuZotCn/FTHTWli1nXT7/8rKqb4zt29OV8ix06Wcq5cfaTpbHGuShEauEnFa/uCD3Zqg==";
    public static string ApiCrossPromo_Android = "lA+QKKrVciO2W846CTvhrQ1qY/rP2aKX9r0MghIDU0Nlp6in8qL4Kljew8zJNF0eg0mGLHGFakacUzfPDAAO7pBqYIYzm8m34Au0pf1DvgSmtTNKoShT2RBr1Un0yN/ojIaiJTfIeQ6f+kIYHsgaW48tobr57y9Mp4PPFZKcJ5wUwCbvj5/KLGSIyA/YKSsL2WOpl1McYDLAQRUgePvU+WIKpQ7ZYKiZg1yMjilJUfqBgMQ4y1HsEfJt2dTshK63";
    public static string ApiCrossPromo_iOS = "lA+QKKrVciO2W846CTvhrQ1qY/rP2aKX9r0MghIDU0Nlp6in8qL4Kljew8zJNF0eg0mGLHGFakacUzfPDAAO7pBqYIYzm8m34Au0pf1DvgSmtTNKoShT2RBr1Un0yN/ojIaiJTfIeQ6f+kIYHsgaW48tobr57y9Mp4PPFZKcJ5wUwCbvj5/KLGSIyA/YKSsL2WOpl1McYDLAQRUgePvU+WIKpQ7ZYKiZg1yMjilJUfqBgMQ4y1HsEfJt2dTshK63";

    /// <summary>
    /// Starts with an empty handler, so raising the event needs no null check even when nothing is
    /// subscribed.
    /// </summary>
    public static event Action<bool> DataUpdated = delegate (bool a) { };

    /// <summary>
    /// The field names must match the JSON keys, because JsonUtility fills only matching
    /// serializable fields. A renamed field would stay at its default value.
    /// </summary>
    [Serializable]
    public struct RootObjectAPIJsonResponse
    {
        public bool status;
        public string message;
        public KeyValueDisc[] data;

        [Serializable]
        public struct KeyValueDisc
        {
            public string keyword;
            public string value;
        }
    }

    public static string getLink()
    {
        string BaseLinkDeCrypt = AlneZo.PhoenixSecurity.Decrypt(BaseLink, PhoenixLibrary.PhoenixSecurityKeys.toolKey);
        string ApiProjectNameDeCrypt = AlneZo.PhoenixSecurity.Decrypt(ApiProjectName, PhoenixLibrary.PhoenixSecurityKeys.toolKey);

        return BaseLinkDeCrypt + ApiProjectNameDeCrypt;
    }
    public static string getCrossPromoLink()
    {
        // Every platform other than Android, including the editor, gets the iOS link.
        if (Application.platform == RuntimePlatform.Android)
        {
            return AlneZo.PhoenixSecurity.Decrypt(ApiCrossPromo_Android, PhoenixLibrary.PhoenixSecurityKeys.toolKey);
        }
        else
        {
            return AlneZo.PhoenixSecurity.Decrypt(ApiCrossPromo_iOS, PhoenixLibrary.PhoenixSecurityKeys.toolKey);
        }
    }

    public static void SetDataUpdate(bool _update)
    {
        DataUpdated(_update);
    }
}

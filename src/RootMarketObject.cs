/*
 * Serializable wrapper holding an array of App entries as one object.
 */
using UnityEngine.Serialization;

[System.Serializable]
public struct RootMarketObject
{
    public App[] Apps;
}

using System;

/// <summary>
/// A library item saved on the device, by its name.
/// </summary>
[Serializable]
public class PItem
{
    public string itemName;
}

using System;
using System.Collections.Generic;

/// <summary>
/// The saved library items, the object JsonUtility reads them into.
/// </summary>
[Serializable]
public class PItems
{
    public List<PItem> items;
}

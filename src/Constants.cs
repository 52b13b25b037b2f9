public static class Constants
{
    /// <summary>The saved works ("My Work"): item names, comma-joined.</summary>
    public const string ITEM_1 = "ITEM_1";
    /// <summary>The downloaded library items, as PItems JSON.</summary>
    public const string Key_Pref = "LibraryItems";
    /// <summary>The paint charges left.</summary>
    public const string PAINT_COUNT = "PAINT_COUNT";
    /// <summary>Put before a picture's name, the key of its painted cells.</summary>
    public const string PROGRESS_PREFIX = "Progress_";
}

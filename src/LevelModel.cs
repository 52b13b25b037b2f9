/*
 * Builds the shared level catalogue from stored JSON, falling back to a built-in default string
 * when nothing is stored, and writes that JSON back to storage. Unity's JsonUtility parses it into
 * the serializable Level records, which hold raw strings. Start then converts each record into a
 * typed Levels entry and asks GameController to build its categories once the list is complete.
 * The static data and level fields are shared by every instance and by any code that reads them.
 * AddLevel is a separate path that appends a fixed, hard-coded set of entries; it does not clear
 * the list or touch storage.
 */
using System;
using System.Collections.Generic;
using AlneZo;
using UnityEngine;

/// <summary>
/// A MonoBehaviour, so Unity calls Start on each instance; nothing here runs until that happens.
/// </summary>
public class LevelModel : MonoBehaviour {
    /// <summary>
    /// Holds the root object from the most recent parse. It stays null until some instance's Start
    /// has run, and each later Start replaces it.
    /// </summary>
    public static RootLevelObject data;

    /// <summary>
    /// This shared catalogue is refilled by Start; AddLevel appends to it.
    /// </summary>
    public static List<Levels> level = new List<Levels>();

    /// <summary>
    /// Used only when storage returns an empty string. On a first run it is also what gets written
    /// back to storage.
    /// </summary>
    private static string DefaultString = StringConstants.DefaultLevelData;

    /// <summary>
    /// Start maps the JSON Type strings to these names with Enum.Parse without ignoring case, so
    /// each Type value must match a member name exactly in spelling and case. The underlying values
    /// follow declaration order, from Animal = 0 to Tree = 10, so reordering members changes those
    /// numbers.
    /// </summary>
    public enum LevelGameTypes {
        Animal,
        Cartoon,
        Character,
        Christmas,
        Cute,
        Fonts,
        Fruit,
        Halloween,
        Other,
        People,
        Tree
    }
    
    /// <summary>
    /// JsonUtility only fills nested classes marked Serializable and matches public fields by name.
    /// The JSON keys must therefore be exactly Index, Type, IsAds and IsNew. All four are kept as
    /// strings and converted in Start.
    /// </summary>
    [Serializable]
    public class Level {
        public string Index;
        public string Type;
        public string IsAds;
        public string IsNew;
    }

    /// <summary>
    /// Mirrors the top-level JSON shape, so the array key in the stored text must be named Level.
    /// </summary>
    [Serializable]
    public class RootLevelObject {
        public Level[] Level;
    }

    /// <summary>
    /// Runs once per instance. Because level is static, it is cleared first, so a second LevelModel
    /// or a scene reload does not append a second copy of every entry.
    /// </summary>
    void Start() {
        // Passing string.Empty as the default lets the following comparison tell a missing entry
        // apart from stored text.
        string jsonString = DatabaseScript.GetDataWithoutKey(StringConstants.LevelDataKey, string.Empty);
        if (jsonString == string.Empty) {
            jsonString = DefaultString;
        }
        // Save latest data.
        DatabaseScript.SetDataWithoutKey(StringConstants.LevelDataKey, jsonString, true);

        // Produces a new RootLevelObject each time instead of updating the previous one.
        data = JsonUtility.FromJson<RootLevelObject>(jsonString);

        level.Clear();
        // Builds one Levels entry per parsed record, in array order. Index, IsAds and IsNew go
        // through the Int and Bool calls, each given a default from StringConstants. Type goes
        // through Enum.Parse, which throws on a name not in LevelGameTypes; that stops the loop
        // partway and skips CreateCategory. For example, a Type of "Fruit" becomes
        // LevelGameTypes.Fruit, whose value is 6.
        for (int i = 0; i < data.Level.Length; i++) {
            level.Add(new Levels {
                Index = data.Level[i].Index.Int(StringConstants.DefaultIndex),
                Type = (LevelGameTypes)Enum.Parse(typeof(LevelGameTypes), data.Level[i].Type),
                IsAds = data.Level[i].IsAds.Bool(StringConstants.DefaultFlag),
                IsNew = data.Level[i].IsNew.Bool(StringConstants.DefaultFlag)
            });
        }
        // Runs only after the loop has finished, so CreateCategory sees the whole list.
        // GameController.instance has to be assigned before this Start runs.
        GameController.instance.CreateCategory();
    }

    /// <summary>
    /// Appends 109 entries: Animal 8, Cartoon 14, Character 5, Christmas 10, Cute 2, Fonts 35,
    /// Fruit 9, Halloween 8, People 9, Tree 5 and Other 4. Because the list is not cleared, every
    /// call adds another 109 on top of whatever Start loaded. The method does not set data, write
    /// to storage or call CreateCategory.
    /// </summary>
    public void AddLevel() {
        level.Add(new Levels { Index = 0, Type = LevelGameTypes.Animal, IsAds = false, IsNew = false });
        // This entry (Animal 1) and Cartoon 4 are the only ones here with IsAds set to true. Every
        // entry in this method has IsNew set to false.
        level.Add(new Levels { Index = 1, Type = LevelGameTypes.Animal, IsAds = true, IsNew = false });
        level.Add(new Levels { Index = 2, Type = LevelGameTypes.Animal, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 3, Type = LevelGameTypes.Animal, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 4, Type = LevelGameTypes.Animal, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 5, Type = LevelGameTypes.Animal, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 6, Type = LevelGameTypes.Animal, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 7, Type = LevelGameTypes.Animal, IsAds = false, IsNew = false });
        // Index starts again at 0 for each category, so an entry is identified only by Index and
        // Type together.
        level.Add(new Levels { Index = 0, Type = LevelGameTypes.Cartoon, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 1, Type = LevelGameTypes.Cartoon, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 2, Type = LevelGameTypes.Cartoon, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 3, Type = LevelGameTypes.Cartoon, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 4, Type = LevelGameTypes.Cartoon, IsAds = true, IsNew = false });
        level.Add(new Levels { Index = 5, Type = LevelGameTypes.Cartoon, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 6, Type = LevelGameTypes.Cartoon, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 7, Type = LevelGameTypes.Cartoon, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 8, Type = LevelGameTypes.Cartoon, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 9, Type = LevelGameTypes.Cartoon, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 10, Type = LevelGameTypes.Cartoon, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 11, Type = LevelGameTypes.Cartoon, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 12, Type = LevelGameTypes.Cartoon, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 13, Type = LevelGameTypes.Cartoon, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 0, Type = LevelGameTypes.Character, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 1, Type = LevelGameTypes.Character, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 2, Type = LevelGameTypes.Character, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 3, Type = LevelGameTypes.Character, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 4, Type = LevelGameTypes.Character, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 0, Type = LevelGameTypes.Christmas, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 1, Type = LevelGameTypes.Christmas, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 2, Type = LevelGameTypes.Christmas, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 3, Type = LevelGameTypes.Christmas, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 4, Type = LevelGameTypes.Christmas, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 5, Type = LevelGameTypes.Christmas, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 6, Type = LevelGameTypes.Christmas, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 7, Type = LevelGameTypes.Christmas, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 8, Type = LevelGameTypes.Christmas, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 9, Type = LevelGameTypes.Christmas, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 0, Type = LevelGameTypes.Cute, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 1, Type = LevelGameTypes.Cute, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 0, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 1, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 2, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 3, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 4, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 5, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 6, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 7, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 8, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 9, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 10, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 11, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 12, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 13, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 14, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 15, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 16, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 17, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 18, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 19, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 20, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 21, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 22, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 23, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 24, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 25, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 26, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 27, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 28, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 29, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 30, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 31, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 32, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 33, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 34, Type = LevelGameTypes.Fonts, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 0, Type = LevelGameTypes.Fruit, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 1, Type = LevelGameTypes.Fruit, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 2, Type = LevelGameTypes.Fruit, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 3, Type = LevelGameTypes.Fruit, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 4, Type = LevelGameTypes.Fruit, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 5, Type = LevelGameTypes.Fruit, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 6, Type = LevelGameTypes.Fruit, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 7, Type = LevelGameTypes.Fruit, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 8, Type = LevelGameTypes.Fruit, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 0, Type = LevelGameTypes.Halloween, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 1, Type = LevelGameTypes.Halloween, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 2, Type = LevelGameTypes.Halloween, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 3, Type = LevelGameTypes.Halloween, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 4, Type = LevelGameTypes.Halloween, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 5, Type = LevelGameTypes.Halloween, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 6, Type = LevelGameTypes.Halloween, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 7, Type = LevelGameTypes.Halloween, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 0, Type = LevelGameTypes.People, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 1, Type = LevelGameTypes.People, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 2, Type = LevelGameTypes.People, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 3, Type = LevelGameTypes.People, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 4, Type = LevelGameTypes.People, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 5, Type = LevelGameTypes.People, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 6, Type = LevelGameTypes.People, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 7, Type = LevelGameTypes.People, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 8, Type = LevelGameTypes.People, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 0, Type = LevelGameTypes.Tree, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 1, Type = LevelGameTypes.Tree, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 2, Type = LevelGameTypes.Tree, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 3, Type = LevelGameTypes.Tree, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 4, Type = LevelGameTypes.Tree, IsAds = false, IsNew = false });
        // Other is appended last here, although in the enum it comes before People and Tree, so
        // list order does not follow enum order.
        level.Add(new Levels { Index = 0, Type = LevelGameTypes.Other, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 1, Type = LevelGameTypes.Other, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 2, Type = LevelGameTypes.Other, IsAds = false, IsNew = false });
        level.Add(new Levels { Index = 3, Type = LevelGameTypes.Other, IsAds = false, IsNew = false });
    }
}

/// <summary>
/// The typed form of a catalogue entry that other code reads from LevelModel.level. It is a plain
/// class with auto-properties and no Serializable attribute, so JsonUtility never fills it
/// directly. Entries are reference objects: changing one through the list changes it for every
/// reader of that list.
/// </summary>
public class Levels {
    public int Index { get; set; }
    /// <summary>
    /// Uses the enum nested in LevelModel, so its values come either from Enum.Parse in Start or
    /// from the literals in AddLevel.
    /// </summary>
    public LevelModel.LevelGameTypes Type { get; set; }
    public bool IsAds { get; set; }
    public bool IsNew { get; set; }
}

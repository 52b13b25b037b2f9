/*
 * Drives the command host end to end: Program.Main reads lines from standard input that click
 * named objects, call component methods, print the scene with show, and stop at quit, returning 0.
 * Four cell clicks finish the picture and My Work then lists it, while calls on components absent
 * from the scene print an error and leave ads on.
 */
using System;
using System.IO;
using Xunit;

public class HostTests : GameTest
{
    [Fact]
    public void TheStartPaintsAPictureFromCommands()
    {
        Console.SetIn(new StringReader(string.Join("\n",
            "click Animal", "click Animal_0",
            "call PhoenixBoard OnCellClick 0 0", "call PhoenixBoard OnCellClick 1 0", "call PhoenixBoard OnCellClick 0 1", "call PhoenixBoard OnCellClick 1 1",
            "show", "click HomeButton", "click DrawerMyWork", "show", "call Nothing Here", "call PhoenixIAP AdblockDone False", "quit")));

        Assert.Equal(0, Program.Main(new string[0]));

        string output = Output();
        Assert.Contains("Ready.", output);
        Assert.Contains("CompletePanel\n", output);
        Assert.Contains("Title: My Work\n", output);
        Assert.Contains("LibraryItem(Clone) [picture Animal_0]", output.Substring(output.IndexOf("Title: My Work")));
        Assert.Contains("error: no Nothing in the scene", output);
        Assert.Contains("error: no PhoenixIAP in the scene", output);
        Assert.NotEqual("false", DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow, string.Empty));
    }
}

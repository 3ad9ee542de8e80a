/*
 * Runs the game's whole example session from Program.Main and checks two lines it printed, through
 * Host's captured console, and that Level2 ends loaded.
 */
using UnityEngine;
using Xunit;

public class ExampleTests : Host
{
    [Fact]
    public void Example_plays_a_session_from_the_menu_through_Level1_to_Level2()
    {
        Program.Main();
        Assert.Contains("> passenger boarded: car free True, drop point shown True", Printed);
        Assert.Contains("> complete panel shows: \"opl\" 1", Printed);
        Assert.Equal("Level2", Application.loadedLevelName);
    }
}

/*
 * Tests for the in-level UI scripts: ButtonsRaycasting together with GAMEStates, and Uiscript.
 * Each test builds its scene through a helper. Bar sets up a Level3 button bar and Ui sets up a
 * Level2 one. Each helper loads the level, attaches the component, wires its cameras and panels,
 * and leaves only cam1 and the visible bar on. The tests then drive the scene with clicks, escape
 * presses and counted frames. GAMEStates.ispauseActive and Uiscript.ispause are static, so tests
 * force them on before a click to show that the click clears them.
 */
using UnityEngine;
using Xunit;

public class LevelUiTests : Host
{
    GAMEStates states;

    /// <summary>
    /// The level defaults to Level3, and the GAMEStates tests rely on that level when they check
    /// the opl value. GAMEStates is added as a second component on the same object and read back
    /// into the states field, which every GAMEStates test uses afterwards.
    /// </summary>
    ButtonsRaycasting Bar(string level = "Level3")
    {
        Application.Load(level);
        var b = Add<ButtonsRaycasting>("ui", typeof(GAMEStates));
        b.uicam = Add<Camera>("uicam");
        (b.cam1, b.cam2, b.cam3) = (Go("cam1"), Go("cam2"), Go("cam3"));
        // Only cam1 stays on, so the camera-cycle assertions always start from cam1.
        b.cam2.SetActive(false);
        b.cam3.SetActive(false);
        states = b.GetComponent<GAMEStates>();
        (states.failed, states.pause, states.complete, states.butttons, states.loading) = (Go("failed"), Go("pausepanel"), Go("complete"), Go("bar"), Go("loading"));
        // Every panel except the button bar starts hidden. A panel that later reads as active was
        // therefore switched on by the component.
        foreach (GameObject g in new[] { states.failed, states.pause, states.complete, states.loading }) g.SetActive(false);
        return b;
    }

    [Fact]
    public void ButtonsRaycasting_cycles_cameras_pauses_and_loads_levels()
    {
        // The time scale is zeroed here so that the check after one frame shows the component
        // setting it back to 1.
        Time.timeScale = 0;
        ButtonsRaycasting b = Bar();
        PlayerLoop.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Ads_Manager.ADMOB_INT_REQUEST", Printed);
        // The first click on the camera button moves from cam1 to cam2, and the third click
        // returns to cam1 with the other two cameras off.
        GameObject camera = Button("camera", 0);
        Click(camera);
        Assert.True(b.cam2.activeSelf && !b.cam1.activeSelf);
        Click(camera);
        Click(camera);
        Assert.True(b.cam1.activeSelf && !b.cam2.activeSelf && !b.cam3.activeSelf);
        Click(Button("rate", 60));
        Assert.Contains("OpenURL market://details?id=com.example.parkinggame", Printed);
        Click(Button("pause", 120));
        Assert.True(states.pause.activeSelf && GAMEStates.ispauseActive);
        Click(Button("resume", 180));
        Assert.False(states.pause.activeSelf || GAMEStates.ispauseActive);
        Click(Button("next", 240));
        Assert.Equal("Level4", Application.loadedLevelName);
        // Restart and menu are each run on a fresh bar with the pause flag forced on. The click
        // shows loading and clears the flag at once, but the scene only changes one frame later.
        foreach (var (button, scene) in new[] { ("restart", "Level3"), ("menu", "MenuScene") })
        {
            Bar();
            GAMEStates.ispauseActive = true;
            Click(Button(button, 0));
            Assert.True(states.loading.activeSelf);
            Assert.False(GAMEStates.ispauseActive);
            PlayerLoop.Frame();
            Assert.Equal(scene, Application.loadedLevelName);
        }
    }

    [Fact]
    public void GAMEStates_pause_silences_the_game_and_escape_toggles_it()
    {
        Bar();
        // Escape with no result showing pauses the game: the pause panel appears, the bar hides,
        // and both time scale and listener volume become 0. A second press undoes all of it.
        Key("escape");
        Assert.True(states.pause.activeSelf);
        Assert.False(states.butttons.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Key("escape");
        Assert.False(states.pause.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        states.resetvalue();
        Assert.True(states.loading.activeSelf);
    }

    [Fact]
    public void GAMEStates_shows_the_result_120_frames_later_and_then_blocks_escape()
    {
        Bar();
        PlayerLoop.Frame();
        // Failing and then finishing in the same frame shows only the failed panel. opl also stays
        // 0, so the finish after a fail has no effect.
        states.isfailed();
        states.isfinish();
        Assert.False(states.butttons.activeSelf);
        // The panel is still hidden after 118 frames and appears on the 119th frame after the
        // call.
        PlayerLoop.Run(118);
        Assert.False(states.failed.activeSelf);
        PlayerLoop.Frame();
        Assert.True(states.failed.activeSelf);
        Assert.False(states.complete.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("opl"));
        // Once a result panel is up, escape no longer opens the pause panel.
        Key("escape");
        Assert.False(states.pause.activeSelf);
    }

    [Fact]
    public void GAMEStates_isfinish_raises_opl_to_this_level_only()
    {
        Bar();
        PlayerLoop.Frame();
        // Finishing Level3 stores 4 as opl.
        states.isfinish();
        Assert.Equal(4, PlayerPrefs.GetInt("opl"));
        PlayerLoop.Run(119);
        Assert.True(states.complete.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // With opl already 9, finishing Level3 leaves it at 9, so the value is not lowered here.
        PlayerPrefs.SetInt("opl", 9);
        Bar();
        PlayerLoop.Frame();
        states.isfinish();
        Assert.Equal(9, PlayerPrefs.GetInt("opl"));
        PlayerPrefs.SetInt("opl", 0);
        // On Level10, with isfinish called before any frame, opl stays 0.
        Bar("Level10").GetComponent<GAMEStates>().isfinish();
        Assert.Equal(0, PlayerPrefs.GetInt("opl"));
    }

    /// <summary>
    /// Builds Uiscript on an object that also has a Camera. Only cam1 is on, the pause menu is
    /// hidden, and buttons and lift stay active.
    /// </summary>
    Uiscript Ui()
    {
        Application.Load("Level2");
        var u = Add<Uiscript>("uicam", typeof(Camera));
        (u.pausemenu, u.buttons, u.loading, u.lift) = (Go("pausemenu"), Go("buttons"), Go("loading"), Go("lift"));
        (u.cam1, u.cam2, u.cam3) = (Go("cam1"), Go("cam2"), Go("cam3"));
        u.cam2.SetActive(false);
        u.cam3.SetActive(false);
        u.pausemenu.SetActive(false);
        return u;
    }

    [Fact]
    public void Uiscript_buttons_pause_and_load_by_collider_name()
    {
        Uiscript u = Ui();
        Click(Button("pause", 0));
        Assert.True(Uiscript.ispause && u.pausemenu.activeSelf);
        // While paused, the component hides the button bar again on the next frame even after
        // something else turns it on.
        u.buttons.SetActive(true);
        PlayerLoop.Frame();
        Assert.False(u.buttons.activeSelf);
        Click(Button("Resume", 60));
        Assert.True(!Uiscript.ispause && u.buttons.activeSelf && !u.pausemenu.activeSelf);
        Click(Button("camera", 120));
        Assert.True(u.cam2.activeSelf);
        Click(Button("rate1", 180));
        Assert.Contains("OpenURL market://details?id=com.example.carlifter", Printed);
        // Escape pauses exactly as the pause button does.
        Key("escape");
        Assert.True(Uiscript.ispause && u.pausemenu.activeSelf && !u.buttons.activeSelf);
        // Restart, back and Next lead to Level2, MainMenu and Level3. As with the other bar,
        // loading and the cleared flag show at once and the scene changes a frame later.
        foreach (var (button, scene) in new[] { ("Restart", "Level2"), ("back", "MainMenu"), ("Next", "Level3") })
        {
            u = Ui();
            Uiscript.ispause = true;
            Click(Button(button, 0));
            Assert.True(u.loading.activeSelf && !Uiscript.ispause);
            PlayerLoop.Frame();
            Assert.Equal(scene, Application.loadedLevelName);
        }
    }

    [Fact]
    public void Uiscript_lift_rises_799_steps_from_btup_when_down_and_lowers_from_btdown_when_up()
    {
        Uiscript u = Ui();
        GameObject up = Button("btup", 0), down = Button("btdown", 60);
        // The first pass presses btdown while the lift is down, which does nothing, then btup,
        // which raises it to 7.99. The second pass presses btup while the lift is up, then btdown,
        // which returns it to 0. After each move settles, both static flags are false.
        foreach (var (wrong, right, y) in new[] { (down, up, 7.99f), (up, down, 0) })
        {
            Click(wrong);
            PlayerLoop.Run(100);
            Click(right);
            PlayerLoop.Run(1000);
            Assert.Equal(y, u.lift.transform.position.y, 3);
            Assert.False(Uiscript.islift || Uiscript.nolift);
        }
    }
}

/*
 * Tests for the menu and level-select scripts. ManuSceneScript and ManuSceneScript1 are checked
 * for hover tint, store and quit actions, and the play button. LevelsScript and LevelsScript1 get
 * ten numbered buttons from LevelButtons, which start locked, so the tests can see which buttons a
 * script unlocks. Each scene is wired from named objects, run for a frame where start-up matters,
 * and then driven with hover, click and escape input.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Host
{
    /// <summary>
    /// Buttons are named 1 to 10. A black tint and a disabled collider mark a button as locked, so
    /// any button that later looks unlocked was changed by the script.
    /// </summary>
    static GameObject[] LevelButtons()
    {
        var levels = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            levels[i] = Button((i + 1).ToString(), i * 60, 100);
            levels[i].GetComponent<SpriteRenderer>().color = Color.black;
            levels[i].GetComponent<BoxCollider>().enabled = false;
        }
        return levels;
    }

    [Fact]
    public void ManuSceneScript_tints_quits_opens_the_store_and_plays_level1()
    {
        Add<ManuSceneScript>("menu").cam = Add<Camera>("cam");
        GameObject more = Button("more", 0), exit = Button("exit", 100), rate = Button("rate", 200), play = Button("play", 300);
        // Mouse with true gives a gray tint and Mouse with false gives white.
        Mouse(more, true);
        Assert.Equal(Color.gray, Tint(more));
        Mouse(more, false);
        Assert.Equal(Color.white, Tint(more));
        // The exit and rate actions are only printed. The assertions check that the printed log
        // contains the quit line and both store lines, without fixing their order.
        Click(exit);
        Click(rate);
        Assert.Contains("OpenURL market://search?q=pub:gartera+dev", Printed);
        Assert.Contains("Quit", Printed);
        Assert.Contains("OpenURL market://details?id=com.gartera.dev.carliftercitypolice", Printed);
        Click(play);
        Assert.Equal("Level1", Application.loadedLevelName);
        // After Level1 loads no live objects remain.
        Assert.Empty(PlayerLoop.objects);
    }

    [Fact]
    public void ManuSceneScript1_restores_time_asks_for_an_ad_and_plays_the_level_list()
    {
        // Zeroed first so the check after one frame shows the script restoring the time scale.
        Time.timeScale = 0;
        Add<ManuSceneScript1>("menu").cam = Add<Camera>("cam");
        GameObject more = Button("more", 0), rate = Button("rate", 100), play = Button("play", 200);
        PlayerLoop.Frame();
        Assert.Equal(1, Time.timeScale);
        // A single frame is enough for the interstitial caching call to be printed.
        Assert.Contains("Chartboost.cacheInterstitial", Printed);
        Mouse(rate, true);
        Assert.Equal(Color.gray, Tint(rate));
        Mouse(rate, false);
        Assert.Equal(Color.white, Tint(rate));
        // One click on more prints two store links.
        Click(more);
        Assert.Contains("OpenURL market://details?id=com.redcode.view.autotukrickshaw", Printed);
        Assert.Contains("OpenURL market://search?q=pub:RedCode+Games", Printed);
        Click(play);
        Assert.Equal("LevelsScene", Application.loadedLevelName);
    }

    [Fact]
    public void LevelsScript_unlocks_up_to_opl_remembers_the_pick_and_loads_it_by_number()
    {
        // With opl at 2, button index 2 is unlocked with a clear tint and an enabled collider.
        // Index 3 stays black with its collider off, so clicking it shows no loading.
        PlayerPrefs.SetInt("opl", 2);
        var s = Add<LevelsScript>("levels");
        s.cam = Add<Camera>("cam");
        s.levels = LevelButtons();
        s.loading = Go("loading");
        s.loading.SetActive(false);
        s.levelsd = Go("levelsd");
        s.dmanu = Go("dmanu");
        s.dmanu.SetActive(false);
        PlayerLoop.Frame();
        Assert.Equal(new Color(0, 0, 0, 0), Tint(s.levels[2]));
        Assert.True(s.levels[2].GetComponent<BoxCollider>().enabled);
        Assert.Equal(Color.black, Tint(s.levels[3]));
        Click(s.levels[3]);
        Assert.False(s.loading.activeSelf);
        // On an unlocked button, the true state tints black and the false state white, and loading
        // shows only after the false state.
        Mouse(s.levels[2], true);
        Assert.Equal(Color.black, Tint(s.levels[2]));
        Mouse(s.levels[2], false);
        Assert.Equal(Color.white, Tint(s.levels[2]));
        Assert.True(s.loading.activeSelf);
        // Back shows dmanu and hides levelsd.
        Click(Button("back", 0, -100));
        Assert.True(s.dmanu.activeSelf);
        Assert.False(s.levelsd.activeSelf);
        // loadnewlevel loads the remembered pick by its number. Button index 2 is level "3", and
        // the load lands one frame later.
        s.loadnewlevel();
        PlayerLoop.Frame();
        Assert.Equal("3", Application.loadedLevelName);
    }

    /// <summary>
    /// The camera is tagged MainCamera. bg and loading are children looked up by name, loading
    /// starts hidden, and one frame runs the script's start-up.
    /// </summary>
    LevelsScript1 LevelList()
    {
        Add<Camera>("cam").tag = "MainCamera";
        var s = Add<LevelsScript1>("levels");
        s.levels = LevelButtons();
        Go("bg").transform.parent = s.transform;
        Go("loading").transform.parent = s.transform;
        s.transform.FindChild("loading").gameObject.SetActive(false);
        PlayerLoop.Frame();
        return s;
    }

    [Fact]
    public void LevelsScript1_loads_the_picked_level_and_shows_loading()
    {
        LevelsScript1 s = LevelList();
        // With no opl stored, only the first button is unlocked.
        Assert.True(s.levels[0].GetComponent<BoxCollider>().enabled);
        Assert.False(s.levels[1].GetComponent<BoxCollider>().enabled);
        // The true state and then the false state on the first button hide bg, show loading and
        // load Level1, which is level index 2.
        Mouse(s.levels[0], true);
        Assert.Equal(Color.gray, Tint(s.levels[0]));
        Mouse(s.levels[0], false);
        Assert.Equal(Color.white, Tint(s.levels[0]));
        Assert.False(s.transform.FindChild("bg").gameObject.activeSelf);
        Assert.True(s.transform.FindChild("loading").gameObject.activeSelf);
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LevelsScript1_back_and_escape_go_to_the_menu()
    {
        LevelList();
        Click(Button("back", 0, -100));
        Assert.Equal("MenuScene", Application.loadedLevelName);
        // The levels scene is reloaded so the escape check starts from a fresh list.
        Application.Load("LevelsScene");
        LevelList();
        Key("escape");
        Assert.Equal("MenuScene", Application.loadedLevelName);
    }
}

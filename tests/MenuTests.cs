/*
 * Exercises the menu scene, build 10, through the handlers its buttons call, and checks unlocked
 * levels, panel changes, saved sound settings, control modes and opened links. Level n loads build
 * n + 1, and a saved currentLevel of n unlocks levels 1 to n + 1, up to the eighth.
 */
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's level map, panels, sound, controls and links.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// A level counts as unlocked when its button is interactable.
    /// </summary>
    static bool Unlocked(int level) { return Get<Button>("Level" + level).interactable; }

    [Fact]
    public void SavedProgressUnlocksLevelsAndALevelLoads()
    {
        Saved("currentLevel", 2);
        Start(10);
        Frames(1);
        Assert.True(Unlocked(1) && Unlocked(3));
        Assert.False(Unlocked(4));
        // Selecting locked level 5 leaves the menu loaded; selecting level 3 marks it with the
        // current3 sprite and loads build 4 on the next frame.
        Do("click Canvas GUIlevelManager selectLevel 5");
        Frames(1);
        Assert.Equal(10, Application.loadedLevel);
        Do("click Canvas GUIlevelManager selectLevel 3");
        Assert.Equal("current3", Get<Image>("Level3").sprite.name);
        Frames(1);
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void UnlockedLevelsAreHeldToOneToEight()
    {
        Start(10);
        Frames(1);
        Assert.True(Unlocked(1) && !Unlocked(2));
        // 20 is past the last level; all eight levels must unlock and no error may be logged.
        Saved("currentLevel", 20);
        Start(10);
        Frames(1);
        Assert.True(Enumerable.Range(1, 8).All(Unlocked));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void MenuPanelsGoAndComeBack()
    {
        Start(10);
        Frames(1);
        Do("click Canvas GUIEvents MenuStartButton_Click");
        Assert.True(Active("LevelMap") && !Active("MainPanel"));
        Do("click Canvas GUIEvents MenuBackButton_Click");
        Assert.True(Active("MainPanel") && !Active("LevelMap"));
        Do("click Canvas GUIEvents MenuSettings_click");
        Assert.True(Active("settingsPanel"));
        Do("click Canvas GUIEvents MenuQuitNo_click");
        Assert.True(Active("MainPanel") && !Active("settingsPanel"));
        // With level index 2 chosen on the map, Play loads build 3.
        Do("set Canvas GUIlevelManager selectedLevelIndex 2");
        Do("click Canvas GUIEvents MapPlay_click");
        Frames(1);
        Assert.Equal(3, Application.loadedLevel);
        Start(10);
        // Quitting restores the system sleep timeout and asks the engine to quit.
        Do("click Canvas GUIEvents MenuQuitYes_click");
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void SoundAndMusicSwitchesAreSavedAndFollowed()
    {
        Start(10);
        Frames(1);
        Assert.True(Active("soundOn") && !Active("soundOff") && Active("musicOn") && Get<AudioSource>("musicSource").isPlaying);
        // The click source is stopped between checks so that each check sees only a new click.
        AudioSource click = PlaySound.Click.clickSource;
        Do("click Canvas GUIEvents Sound_click");
        Assert.True(click.isPlaying);
        click.Stop();
        // Turning sound off saves SFX as 0, read here with a default of 1, and silences later
        // clicks.
        Do("click Canvas GUIEvents MenuSound_click false");
        Assert.True(Active("soundOff") && !Active("soundOn"));
        Assert.Equal(0, PlayerPrefs.GetInt("SFX", 1));
        click.Stop();
        Do("click Canvas GUIEvents Sound_click");
        Assert.False(click.isPlaying);
        Do("click Canvas GUIEvents MenuMusic_click false");
        Assert.False(Get<AudioSource>("musicSource").isPlaying);
        Do("click Canvas GUIEvents MenuMusic_click true");
        Assert.True(Get<AudioSource>("musicSource").isPlaying);

        // The SFX setting carries into levels: GameStart stays silent while SFX is 0, and after
        // LevelControl switches sound back on, the next start of build 2 plays it.
        Start(2);
        Do("activate GameStart");
        Assert.False(Get<AudioSource>("GameStart").isPlaying);
        Do("click LevelControl LevelControl MenuSound_click true");
        Assert.Equal(1, PlayerPrefs.GetInt("SFX"));
        Start(2);
        Do("activate GameStart");
        Assert.True(Get<AudioSource>("GameStart").isPlaying);
    }

    [Fact]
    public void ControlsFollowTheGamepad()
    {
        Start(10);
        // Touch-only shows the joystick. Joystick-only without a gamepad shows a warning for about
        // 2 s and keeps touch controls.
        Do("click Canvas GUIEvents SetTouchOnly");
        Frames(1);
        Assert.True(Get<SpriteRenderer>("JoystickBase").enabled);
        Do("click Canvas GUIEvents SetJSOnly");
        Assert.True(Active("connectionWarning"));
        Run(2.1f);
        Assert.False(Active("connectionWarning"));
        Assert.True(PlayerControlsSwitch.instance.isTouchControls);
        // The demo also refuses to start without a gamepad and shows the first-time warning
        // instead.
        Do("click Canvas GUIEvents StartDemoGamePlay");
        Assert.True(Active("firstTimeConnectionWarning"));
        Run(2.1f);
        Assert.False(Active("firstTimeConnectionWarning") || Active("DemoPlay"));

        // With a gamepad connected, joystick-only is accepted, the knob is hidden, and the demo
        // opens the look-down tutorial.
        Do("gamepad Pad");
        Do("click Canvas GUIEvents SetJSOnly");
        Frames(1);
        Assert.False(PlayerControlsSwitch.instance.isTouchControls);
        Assert.False(Get<SpriteRenderer>("JoystickKnob").enabled);
        Do("click Canvas GUIEvents StartDemoGamePlay");
        Assert.True(Active("tutPanel") && VRInput.instance.checkforTut);
        Assert.Equal("Look Down to Start Walking", VRInput.instance.guideText.text);
    }

    [Fact]
    public void LinksOpenAndTheMenuLoads()
    {
        Start(10);
        Frames(1);
        // Links are recorded in the order they are opened; Share writes a log line instead of
        // opening a link.
        Do("click Canvas GUIEvents OpenFacebookPageUrl");
        Do("click Canvas GUIEvents ContactUS_EMAIL");
        Do("click Canvas GUIEvents More_Click");
        Do("click Canvas GUIEvents Share_Click");
        Assert.Equal(new[] { "https://www.facebook.com/samplestudiopage", "mailto:support@studio.example",
            "https://play.google.com/store/apps/dev?id=0000000000000000000" }, EngineHost.OpenedUrls);
        Assert.Contains(EngineHost.Logs, l => l.StartsWith("[Share] ") && l.Contains(": https://play.google.com/store/apps/details?id="));
        Do("click Canvas GUIEvents CASVR_Link_Click");
        Assert.EndsWith("com.example.zombie.war.game.vr", EngineHost.OpenedUrls.Last());
        // Waits up to 20 seconds of wall-clock time, not simulated time, for the ping object to
        // remove itself; the next assert fails if that time runs out.
        Stopwatch wait = Stopwatch.StartNew();
        while (Obj("PingURL") != null && wait.Elapsed.TotalSeconds < 20) Frames(1);
        Assert.Null(Obj("PingURL"));
        Assert.Contains(EngineHost.Logs, l => l.StartsWith("Pinged http://bit.ly/sample-link"));

        Play();
        // Leaving a level for the menu records level1 as the previous level and hides both the
        // native ad and the banner.
        Do("click HangarCanvas GUIEvents Load_VR_Menu");
        Frames(1);
        Assert.Equal(10, Application.loadedLevel);
        Assert.Equal("level1", MenuGUIManager.PrevlevelName);
        Assert.True(Logged("[Ads] large native ad hidden") && !AdsManager.Instance.bannerShown);
        // SpecialLevel leaves the menu loaded.
        Do("click Canvas GUIEvents SpecialLevel");
        Frames(1);
        Assert.Equal(10, Application.loadedLevel);
    }
}

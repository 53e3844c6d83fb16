/*
 * Drives the early scenes and the revive flow: the splash loader, ad setup and banner, the 360 ad
 * route saved under GoToAdScene, ad listener events, ad errors and the video offered on death. Ad
 * callbacks are faked by sending events to AdListenerManager and are checked through log lines,
 * active objects and the loaded level. Start takes a scene index and Play enters gameplay.
 */
using System;
using AirpushSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Splash, ads, the VR ad route and the revive video.</summary>
public class StartupTests : GameTest
{
    [Fact]
    public void SplashShowsProgressThenLoadsTheAdScene()
    {
        Start(0);
        Slider slider = Get<SplashManager>("Splash").loadingSlider;
        Frames(2);
        // The slider reads 0.3 after two frames; after timeScale is halved, two more frames reach
        // only 0.5, by which time level 1 is loaded, the splash is destroyed and timeScale is 1
        // again.
        Assert.Equal(0.3f, slider.value, 3);
        Time.timeScale = 0.5f;
        Frames(2);
        Assert.Equal(0.5f, slider.value, 3);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Null(Obj("Splash"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AdsAreSetUpBeforeInitialize()
    {
        Start(1);
        Frames(1);
        // Test mode and the logger must be turned off before initialization, so the three log
        // lines are compared by position.
        int testMode = EngineHost.Logs.IndexOf("[Ads] test mode off");
        int logger = EngineHost.Logs.IndexOf("[Ads] logger off");
        int init = EngineHost.Logs.IndexOf("[Ads] initialized: publisher YOUR_HEYZAP_PUBLISHER_ID, banner at top");
        Assert.True(testMode >= 0 && testMode < logger && logger < init);
    }

    [Fact]
    public void BannerShowsUnlessTheAdRouteIsSet()
    {
        Start(1);
        Assert.True(Logged("[Ads] banner shown"));
        // With GoToAdScene saved, the banner is not shown.
        Saved("GoToAdScene", "true");
        Start(1);
        Assert.False(Logged("[Ads] banner shown"));
    }

    [Fact]
    public void The360AdPlaysThenTheGameStarts()
    {
        Saved("GoToAdScene", "true");
        Start(1);
        int started = 0;
        Get<AdListenerManager>("AdListenerManager").OnAdStarted += () => started++;
        Frames(2);
        Assert.Equal(1, started);
        Assert.Equal(AdsManagerUtil.AdType.AD_VAST_3D, AdsManagerUtil.CurrentAdType);
        Assert.NotNull(Get<Vast3DManager>("VideoPlayer360(Clone)"));
        Assert.False(Active("Loader"));
        // The 360 ad must start once and hide the loader; 5.5 s later level 10 is loaded and
        // GoToAdScene is deleted, so the route is taken only once.
        Run(5.5f);
        Assert.Equal(10, Application.loadedLevel);
        Assert.False(PlayerPrefs.HasKey("GoToAdScene"));
    }

    [Fact]
    public void EndcardAndBannerClicksAreEnabledOnLoad()
    {
        Start(1);
        Frames(1);
        Do("send AdListenerManager onEndcardLoaded AD_VAST_3D");
        Assert.True(Get<Vast3DManager>("VideoPlayer360(Clone)").clickEnabled);
        Do("send AdListenerManager onAdReceived AD_PROGRESS_BANNER");
        Do("send AdListenerManager onAdLoaded AD_PROGRESS_BANNER");
        OverlayAdManager banner = Get<OverlayAdManager>("ProgressBanner(Clone)");
        Assert.True(banner.gameObject.activeSelf && banner.shown && banner.clickEnabled);
        Do("send AdListenerManager onAdReceived AD_VAST_2D");
        Assert.True(Get<VideoPlaybackBehaviour>("VideoPlayback").externalVideo);
    }

    [Fact]
    public void AnUnknownAdTypeHidesTheLoaderAndStartsNothing()
    {
        Start(1);
        Frames(1);
        int started = 0;
        Get<AdListenerManager>("AdListenerManager").OnAdStarted += () => started++;
        Do("activate Loader");
        Do("send AdListenerManager onAdReceived AD_UNKNOWN");
        Assert.False(Active("Loader"));
        Assert.Equal(0, started);
        // The unknown type is reported as exactly one error.
        Assert.Single(EngineHost.Errors);
    }

    [Fact]
    public void AnAdErrorSwitchesNetworksOrStartsTheGame()
    {
        Start(1);
        Frames(1);
        Do("activate Loader");
        // With no network switch set, the error text is shown, the loader is hidden and level 10
        // loads on the next frame.
        Do("send AdListenerManager onError timeout");
        Assert.Equal("ON_ERROR:timeout", Get<Text>("ErrorText").text);
        Assert.False(Active("Loader"));
        Frames(1);
        Assert.Equal(10, Application.loadedLevel);

        Start(1);
        // With VSAdsAtFirst, an error moves from VSAds to ImmersvAds, or to GVRAds when Start is
        // given true.
        Do("set SwitchAds SwitchAds VSAdsAtFirst true");
        Do("send AdListenerManager onError timeout");
        Assert.True(Active("ImmersvAds") && !Active("VSAds"));

        Start(1, true);
        Do("set SwitchAds SwitchAds VSAdsAtFirst true");
        Do("send AdListenerManager onError timeout");
        Assert.True(Active("GVRAds") && !Active("VSAds"));
    }

    [Fact]
    public void AWatchedVideoRevivesThePlayer()
    {
        Play();
        Player.ApplyDamage(5000);
        // Death pauses time and locks input while the video dialog is open.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(InputControl.instance.lockControls);
        Do("click HangarCanvas GUIEvents WatchVideo");
        Frames(1);
        Do("video finished");
        // A finished video restores full health and resumes after a 4 s delay; 4.6 s of running
        // unlocks both the level and the input.
        Assert.Equal(Player.maximumHitPoints, Player.hitPoints);
        Assert.Equal(GameStatus.Delay, Status);
        Assert.Equal("Resuming after 4 seconds", LevelControl.instance.delayStatusText.text);
        Run(4.6f);
        Assert.Equal(GameStatus.Playing, Status);
        Assert.False(LevelControl.instance.locked || InputControl.instance.lockControls);
    }

    [Fact]
    public void ASkippedOrFailedVideoOrACrossKillsThePlayer()
    {
        foreach (string end in new[] { "skipped", "failed", "cross" })
        {
            Play();
            Player.ApplyDamage(5000);
            if (end == "cross") Do("click HangarCanvas GUIEvents CrossVideoDialog");
            else
            {
                Do("click HangarCanvas GUIEvents WatchVideo");
                Frames(1);
                Do("video " + end);
            }
            // Each ending kills the player and fails the level, and 3.2 s later reviveCounter is
            // 0.
            Assert.True(Player.dead);
            Assert.Equal(GameStatus.Failed, Status);
            Run(3.2f);
            Assert.Equal(0, FPSPlayer.reviveCounter);
        }
    }

    [Fact]
    public void MediaFinishedRecordsTheViewAndTurnsShowingOff()
    {
        Play();
        Player.ApplyDamage(5000);
        // Media finished records DoneWatching; saving it means the next Play finds VideoAd with
        // show off.
        Do("send LevelControl onMediaFinished true");
        Assert.True(PlayerPrefs.HasKey("DoneWatching"));
        Assert.Equal(GameStatus.Delay, Status);
        PlayerPrefs.Save();
        Play();
        Assert.False(VideoAd.instance.show);
    }
}

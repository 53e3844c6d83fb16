/*
 * Takes a level through its stages by calling, as Do commands, the same handlers that the scene's
 * animations and buttons call. After each step it checks cameras, game status, time scale, saved
 * prefs and the HUD. Some tests call Start or Play again to run a second case after the first, and
 * singletons such as LevelControl.instance are read afresh after each reload.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A level's intro, start, briefing, status, pause, HUD and hangar.</summary>
public class LevelTests : GameTest
{
    [Fact]
    public void TheIntroRunsToTheLevelStart()
    {
        Start(2);
        Frames(1);
        // GotActive is called twice, and each call moves the intro one stage on: first to the chat
        // camera and the approaching helicopter, then to releasing the soldier from its parent
        // with gravity and collider switched on.
        Do("click Intro StartScenceManager GotActive true");
        Assert.True(Active("ChatCam") && !Active("StartCam") && Active("heli_approach"));
        Do("click Intro StartScenceManager GotActive true");
        Assert.Null(Obj("Soldier").transform.parent);
        Assert.True(Get<Rigidbody>("Soldier").useGravity && Get<CapsuleCollider>("Soldier").enabled);
        // 2.1 s later the blast camera shows the fired helicopter, and the soldier is falling with
        // a negative y velocity.
        Run(2.1f);
        Assert.True(Active("BlastCam") && !Active("ChatCam") && Active("heli_fired"));
        Assert.True(Get<Rigidbody>("Soldier").velocity.y < 0);
        // The explosion detaches the top rotor, gives the back rotor a rigidbody and hides the
        // rotor blur.
        Do("click Intro StartScenceManager HeliExplosion");
        Assert.True(Active("explosion") && Obj("TopHelix").transform.parent == null && Get<Rigidbody>("BackHelix") != null);
        Assert.False(Active("TopRotorBlur"));
        // A fade-in appears about 2 s after the explosion, and within 6 s more the intro gives way
        // to GameStart.
        Run(2.1f);
        Assert.NotNull(Obj("FadeIn(Clone)"));
        Run(6f);
        Assert.True(!Active("Intro") && Active("GameStart"));
    }

    [Fact]
    public void SkipEndsTheIntroAndTheStandUp()
    {
        Start(2);
        Frames(1);
        // Skip passes both the intro and the stand-up and goes straight to Playing.
        Do("click HangarCanvas GUIEvents Skip");
        Assert.True(!Active("Intro") && !Active("GameStart") && Active("GamePlay"));
        Assert.Equal(GameStatus.Playing, Status);
    }

    [Fact]
    public void TheLevelStartBeginsPlay()
    {
        Start(2);
        Frames(1);
        // Locking controls first lets the test see standupEnded release them.
        InputControl.instance.lockControls = true;
        Do("activate GameStart");
        Assert.True(Get<AudioSource>("GameStart").isPlaying);
        Do("click GameStart GameStartManger eyeSimulationEnded");
        Assert.True(!Get<Animator>("GameStart").enabled && Get<Animator>("AccessControl").enabled);
        Do("click GameStart GameStartManger standupEnded");
        Assert.Equal(GameStatus.Playing, Status);
        // Starting play also sets the main camera's far clip plane to 750.
        Assert.Equal(750f, Get<Camera>("MainCamera").farClipPlane);
        Assert.True(Active("GamePlay") && !Active("StartMenu") && !Active("GameStart"));
        Assert.False(InputControl.instance.lockControls);

        Start(2);
        Frames(1);
        Do("activate GameStart");
        // This time the lock comes after activation, so the check shows that sniperShowEnded
        // clears it by itself.
        InputControl.instance.lockControls = true;
        Do("click GameStart GameStartManger sniperShowEnded");
        Assert.Equal(GameStatus.Playing, Status);
        Assert.False(InputControl.instance.lockControls || Active("GameStart"));
        // Reads the object's own active flag rather than activeInHierarchy, so a parent that is
        // inactive does not affect the check.
        Assert.True(Obj("StartMenu").activeSelf);
    }

    [Fact]
    public void TheRadioCountsUpThenTheBriefingAndTheSniperCamera()
    {
        Play();
        // The radio locks controls and leaves the status at defaultStatus. Within 1 s it tunes to
        // 110.00 MHz with the slider full at 1, then closes and shows both objectives.
        Do("activate Radio");
        Assert.True(InputControl.instance.lockControls);
        Assert.Equal(GameStatus.defaultStatus, Status);
        Run(1);
        Assert.Equal("110.00 MHz", Get<Text>("Frequency").text);
        Assert.Equal(1f, Get<Slider>("FrequencySlider").value);
        Assert.True(!Active("Radio") && Active("find_the_enemy") && Active("clear_the_area"));
        Assert.True(Get<Camera>("SniperCamera").enabled && !Get<Animator>("SniperCamera").bools.ContainsKey("sniperShow"));
        // The sniperShow flag is set only after about 28 s from the radio's start.
        Run(27);
        Assert.True(Get<Animator>("SniperCamera").bools["sniperShow"]);
        Do("click GHQ GHQCommunication UnLockControls");
        Assert.False(InputControl.instance.lockControls);
    }

    [Fact]
    public void PauseRestartFailAndClear()
    {
        Play();
        Assert.True(PlaySound.Click.musicSource.isPlaying);
        // Pause stops the music source.
        Do("click LevelControl LevelControl GameStatusChange Pause");
        Assert.False(PlaySound.Click.musicSource.isPlaying);
        LevelControl before = LevelControl.instance;
        // Restart reloads build 2, and after one frame LevelControl.instance is a different
        // object.
        Do("click LevelControl LevelControl GameStatusChange Restart");
        Frames(1);
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotSame(before, LevelControl.instance);

        Play();
        // Failing records the selected weapon 5 at once. The player stays for 3 s, by 3.2 s the
        // hangar replaces it with GoToAdScene saved, and build 1 is loaded by 3.8 s.
        Do("click Weapons PlayerWeapons SelectWeapon 5 true");
        Do("click LevelControl LevelControl GameStatusChange Failed");
        Assert.Equal(5, PlayerProfile.instance.lastWeaponIndex);
        Run(3f);
        Assert.True(Active("Player"));
        Run(0.2f);
        Assert.True(Active("Hangar") && !Active("Player"));
        Assert.Equal("true", PlayerPrefs.GetString("GoToAdScene"));
        Run(0.6f);
        Assert.Equal(1, Application.loadedLevel);

        // Clearing build 5 saves currentLevel 4, the build index minus one. Clearing build 3
        // afterwards must leave it at 4 rather than lower it.
        Play(5);
        Do("click LevelControl LevelControl GameStatusChange Clear");
        Assert.Equal(4, PlayerPrefs.GetInt("currentLevel"));
        Run(3.2f);
        Play(3);
        Do("click LevelControl LevelControl GameStatusChange Clear");
        Assert.Equal(4, PlayerPrefs.GetInt("currentLevel"));
    }

    [Fact]
    public void StatusChangesAreRefused()
    {
        Play();
        // GameStatusChange returns false for the status already set, while the control is locked,
        // and for Failed once the mission is complete; in each case the status stays Playing.
        Assert.False(LevelControl.instance.GameStatusChange(GameStatus.Playing));
        LevelControl.instance.locked = true;
        Assert.False(LevelControl.instance.GameStatusChange(GameStatus.Pause));
        LevelControl.instance.locked = false;
        MissionCompletionHandler.instance.complete = true;
        Assert.False(LevelControl.instance.GameStatusChange(GameStatus.Failed));
        Assert.Equal(GameStatus.Playing, Status);
        MissionCompletionHandler.instance.complete = false;
        Assert.True(LevelControl.instance.GameStatusChange(GameStatus.Pause));
    }

    [Fact]
    public void PauseViewFreezesAndResumeRestoresTheGazeModule()
    {
        Play();
        // The interstitial count is taken before pausing so that the pause can be shown to add
        // exactly one.
        int interstitials = Heyzap.HZInterstitialAd.shown;
        GvrPointerInputModule1 gaze = Get<GvrPointerInputModule1>("VREventSystem");
        // Two frames after Escape the game is paused: time scale 0, VR mode off, banner shown, and
        // the gaze input module removed from VREventSystem.
        Do("press Escape");
        Frames(2);
        Assert.Equal(GameStatus.Pause, Status);
        Assert.True(Active("pauseDialog") && LevelControl.instance.PauseCamera.enabled);
        Assert.False(GvrViewer.Instance.VRModeEnabled);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(interstitials + 1, Heyzap.HZInterstitialAd.shown);
        Assert.True(AdsManager.Instance.bannerShown);
        Assert.Null(Get<GvrPointerInputModule1>("VREventSystem"));
        Do("click LevelControl LevelControl ShowCoinsPanel true");
        Do("click LevelControl LevelControl ShowSettingPanel true");
        Assert.True(Active("PauseCoinsDialog") && Active("SettingsPanel"));

        Do("activate CoinsDialog");
        Do("click Shop ShopLockManager BundleSwitch true");
        // Each Escape is expected to close one layer: first the coins dialog, then, after Resume,
        // the bundle, and after another Resume the pause itself.
        Do("press Escape");
        Frames(1);
        Assert.True(!Active("CoinsDialog") && Active("Bundle") && Active("pauseDialog"));
        Frames(1);
        Do("click HangarCanvas GUIEvents Resume");
        Do("press Escape");
        Frames(1);
        Assert.False(Active("Bundle"));
        Frames(1);
        Do("click HangarCanvas GUIEvents Resume");
        Do("press Escape");
        Frames(1);
        Assert.Equal(GameStatus.Playing, Status);
        Frames(1);
        Assert.False(Active("pauseDialog"));
        // Resuming adds a new gaze module, not the old one, with a click time of 1.5.
        Assert.NotSame(gaze, Get<GvrPointerInputModule1>("VREventSystem"));
        Assert.Equal(1.5f, Get<GvrPointerInputModule1>("VREventSystem").clickTime);
        Assert.True(Time.timeScale > 0 && GvrViewer.Instance.VRModeEnabled);
        Assert.False(AdsManager.Instance.bannerShown);
        // While paused again, a fatal 5000 damage must leave the time scale at 0.
        Do("press Escape");
        Frames(2);
        Player.ApplyDamage(5000);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void LowHealthAtStartOpensRecovery()
    {
        // Saved cash of 500. The recovery purchase takes 200 of it, leaving 300, and adds 1000 hit
        // points to the remaining 50, giving 1050.
        Saved("GameCash", 500f);
        Start(2);
        Frames(1);
        // Low health when the stand-up ends opens the recovery offer instead of play, with time
        // frozen until the purchase.
        Player.hitPoints = 50;
        Do("click GameStart GameStartManger standupEnded");
        Frames(1);
        Assert.True(Active("HealthRecovery"));
        Assert.Equal(GameStatus.defaultStatus, Status);
        Assert.Equal(0f, Time.timeScale);
        Do("click Shop ShopProducts HealthRecoveryPurchased");
        Assert.Equal(1050f, Player.hitPoints);
        Assert.False(Active("HealthRecovery"));
        Assert.Equal(GameStatus.Playing, Status);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(300f, GameScores.instance.cash);
    }

    [Fact]
    public void TheHudFollowsThePlayer()
    {
        Play();
        // Weapon 5 is checked through the AK47 component, given 12 rounds, and the HUD should show
        // 12/90 within 0.1 s.
        Do("click Weapons PlayerWeapons SelectWeapon 5 true");
        Get<WeaponBehavior>("AK47").bulletsLeft = 12;
        GameReferences.instance.fpsRigidBodyWalker.crouched = true;
        CameraClimber.canClimb = true;
        InputControl.instance.isPickable = true;
        DrinkPickup.canPlaceBomb = true;
        GUIUpdatePlayMode hud = GUIUpdatePlayMode.instance;
        hud.enableBombTimer = true;
        // Two minutes and fifteen seconds show as 02:15, and two seconds later as 02:13.
        hud.countDown.minutClock.value = 2;
        hud.countDown.secondClock.value = 15;
        // Twenty barrel bullets show on the silencer counter; after the toggle the button takes
        // the normal colour.
        PlayerProfile.instance.barrelBullets = 20;
        Do("click HangarCanvas GUIEvents SilencerStatusToggle");
        Run(0.1f);
        Assert.Equal("12/90", hud.txt_ammo.text);
        Assert.Equal(0.4f, hud.sldr_reload.value, 3);
        Assert.Equal("gun5", hud.currentWeapon.sprite.name);
        Assert.True(Active("btn_stand") && !Active("btn_crouch") && Active("btn_climb") && Active("btn_taptopick") && Active("btnBomb"));
        Assert.Equal("02:15", hud.txt_Timer.text);
        Assert.Equal("20", Obj("SilencerCount").GetComponent<Text>().text);
        Assert.Equal(hud.btn_Silencer_Normal, Get<Image>("btn_Silencer").color);
        Assert.Equal(PlayerControlsSwitch.instance.isTouchControls, Get<Image>("TouchLeft").enabled);

        // With no barrel bullets the silencer button is hidden and given the disabled colour;
        // weapon 1 shows no ammo text and cannot zoom.
        PlayerProfile.instance.barrelBullets = 0;
        Do("click Weapons PlayerWeapons SelectWeapon 1 true");
        Run(0.1f);
        Assert.False(PlayerProfile.instance.BarrelBulletsStatusProp || Active("btn_Silencer"));
        Assert.Equal(hud.btn_Silencer_Disabled, Get<Image>("btn_Silencer").color);
        Assert.Equal("", hud.txt_ammo.text);
        Assert.False(hud.btn_zoom.interactable);
        Do("click HangarCanvas GUIEvents ClimbNow");
        Do("click HangarCanvas GUIEvents placeBomb");
        Assert.True(CameraClimber.climbNow && GUIEvents.instance.place);
        Run(2);
        Assert.Equal("02:13", hud.txt_Timer.text);
    }

    [Fact]
    public void HealthSpritesArmourAndOverlay()
    {
        Play();
        HealthScript health = HealthScript.instance;
        Run(0.1f);
        Assert.True(Active("armor"));
        // At the start the armour reads 900% with the armor3 sprite. At 50 hit points it is hidden
        // and the indicator shows health4.
        Assert.Equal("900%", health.armorText.text);
        Assert.Equal("armor3", health.armor.sprite.name);
        Player.hitPoints = 50;
        Run(0.1f);
        Assert.False(Active("armor"));
        Assert.Equal("health4", health.currentIndicator.sprite.name);
        // At 1 hit point the overlay fades in partly, with alpha between 0.01 and 0.5; at 0 it is
        // cleared and health5 is shown.
        Player.hitPoints = 1;
        Run(0.1f);
        Assert.Equal("health4", health.currentIndicator.sprite.name);
        Assert.InRange(Get<GUITexture>("HealthOverlay").color.a, 0.01f, 0.5f);
        Player.hitPoints = 0;
        Run(0.1f);
        Assert.Equal("health5", health.currentIndicator.sprite.name);
        Assert.Equal(0f, Get<GUITexture>("HealthOverlay").color.a);
    }

    [Fact]
    public void MarkersShowNearOrOnTheMap()
    {
        Play();
        Frames(1);
        // The enemy marker shows during play, while the target marker is on only with the map
        // open; a left click closes the map and hides it within two frames.
        Assert.True(Get<SpriteRenderer>("EnemyMarker").enabled);
        Assert.False(Get<ParticleRenderer>("TargetMarker").enabled);
        Do("click HangarCanvas GUIEvents ShowMap true");
        Frames(1);
        Assert.True(Get<ParticleRenderer>("TargetMarker").enabled);
        Do("press Mouse0");
        Frames(2);
        Assert.False(IndicatorDistance.isShowingMap || Get<ParticleRenderer>("TargetMarker").enabled);
    }

    [Fact]
    public void HangarAndPlayModeSwitch()
    {
        Play();
        // The gaze module is switched off first, so the return to play mode can be seen switching
        // it back on.
        Get<GvrPointerInputModule1>("VREventSystem").enabled = false;
        Do("click HangarCanvas GUIEvents HangarRoomButton");
        Assert.True(Active("Hangar") && !Active("Player") && Get<Canvas>("HangarCanvas").enabled);
        Assert.False(PlaySound.audioEffect.isPlaying);
        Run(3);
        // After 3 s in the hangar the knife is shown enlarged to 1.3 with a 0.03 outline, while
        // AK47 stays at scale 1.
        Assert.Equal(1.3f, Obj("KnifeModel").transform.localScale.x, 1);
        Assert.Equal(1f, Obj("AK47Model").transform.localScale.x, 3);
        Assert.Equal(0.03f, (float)Get<Renderer>("KnifeModel").materials[0].properties["_Outline"], 3);
        Do("click HangarCanvas GUIEvents ScifiRoom_OR_PlayMode false");
        Assert.True(!Active("Hangar") && Active("Player") && PlaySound.audioEffect.isPlaying);
        Assert.True(Get<GvrPointerInputModule1>("VREventSystem").enabled);

        // reviveCounter is set to 1 before both Restart and GotoMenu to show that each resets it
        // to 0.
        FPSPlayer.reviveCounter = 1;
        Do("press Escape");
        Frames(2);
        Do("click HangarCanvas GUIEvents Restart");
        Assert.Equal(0, FPSPlayer.reviveCounter);
        Frames(1);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1f, Time.timeScale);
        FPSPlayer.reviveCounter = 1;
        // Going to the menu loads build 10 and saves autoReloadLevel as the string false.
        Do("click HangarCanvas GUIEvents GotoMenu true");
        Frames(1);
        Assert.Equal(10, Application.loadedLevel);
        Assert.Equal(0, FPSPlayer.reviveCounter);
        Assert.Equal("false", PlayerPrefs.GetString("autoReloadLevel"));
    }
}

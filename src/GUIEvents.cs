/*
 * Receives UI button events and routes them to other managers. The handlers cover pause and
 * resume, restart and menu loads, control-scheme choice, the hangar room, the map, external links
 * and a rewarded-video revive. The static instance is set in Start. Play mode and the hangar room
 * are switched together by ScifiRoom_OR_PlayMode, which shows one of hangar or player and hides
 * the other. Most handlers play the shared click sound first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class GUIEvents : MonoBehaviour
{
    public static int index = 0;
    public static GUIEvents instance;
    [HideInInspector]
    public bool place;
    public static bool GamepadOn = true;
    GameObject Hangar, Player;
    Canvas HangarCanvas;

    private float farClipPlane = 750;

    // Use this for initialization
    void Start()
    {
        instance = this;

        if (GameReferences.instance)
        {
            // The player root is the parent of the FPS player object, so toggling it hides or
            // shows the whole player rig.
            Player = GameReferences.instance.fpsPlayer.transform.parent.gameObject;
            Hangar = GameReferences.instance.HangarObj;
        }



        InitHangarStatus();

        EnableCameras();
    }

    void InitHangarStatus()
        {
        // The canvas is fetched only when both hangar and player were found. ScifiRoom_OR_PlayMode
        // relies on Hangar, Player and HangarCanvas being set here.
        if (Hangar && Player)
        {
            HangarCanvas = GetComponent<Canvas>();
            HangarCanvas.enabled = false;
            ScifiRoom_OR_PlayMode(false);
        }
    }

    public void Pause()
    {
        PlaySound.Click.PlayButtonSound();    
    }

    public void EnableCameras()
    {
        if (Camera.main)
        {
            Camera.main.farClipPlane = farClipPlane;
        }
    }

    /// <summary>
    /// Passing true enters the room: it shows the canvas and hangar, hides the player and pauses
    /// effects music. Passing false does the reverse and also re-enables clicks through
    /// VRUIUpdates.
    /// </summary>
    public void ScifiRoom_OR_PlayMode(bool room)
    {
        IndicatorDistance.isShowingMap = room;
        HangarCanvas.enabled = room;
        Hangar.SetActive(room);
        Player.SetActive(!room);

        if (room)
        {
            PlaySound.PauseEffectsMusic();
        }
        else
        {
            PlaySound.CheckEffectsMusic();
        }

        if (!room)
        {
            VRUIUpdates.instance.enableClickFtn();
        }

    }

    public void Skip()
    {
        StartScenceManager.instance.StartNow();
        LevelRestartManager.instance.SkipStandupAnim();
    }

    public void SetTouchOnly()
    {
        PlayerControlsSwitch.instance.isTouchControls = true;

        GamepadOn = false;
        // index records the chosen scheme: 2 for touch here, 1 in SetJSOnly.
        index = 2;
    }

    public void SetJSOnly()
    {
        if (PlayerControlsSwitch.instance.jsConnectionStatus)
        {
            PlayerControlsSwitch.instance.isTouchControls = false;
            GamepadOn = true;          
        }
        else
        {
            PlayerControlsSwitch.instance.ShowConnectionWarning(true);
            // With no joystick connected the warning is shown and hidden 2 s later. index is still
            // set to 1.
            PlayerControlsSwitch.instance.Invoke("HideConnectionWarning", 2);
        }
            index = 1;
    }

    public void Load_VR_Menu()
    {
        AdsManager.Instance.hideBanner();
        AdsManager.Instance.hideLargeNativeAd();
		LevelController.instance.LoadEnvPlusLevel(10);
		MenuGUIManager.PrevlevelName = Application.loadedLevelName;
    }

    public void Resume()
    {
        PlaySound.Click.PlayButtonSound();
		// Passing the negation of the pause camera's enabled state toggles the pause dialog each
		// time.
		LevelControl.instance.ShowPauseDialog2D (!LevelControl.instance.PauseCamera.enabled);
    }

    public void Restart()
    {
        FPSPlayer.reviveCounter = 0;
        instructionManager.showInstruction = false;
        PlaySound.Click.PlayButtonSound();
        instance.ScifiRoom_OR_PlayMode(true);

        // Restart and GotoMenu both enter room mode and create a "ClearEnv" object before loading.
        // Restart reloads the current level index, while GotoMenu loads index 10 and stores
        // "autoReloadLevel" as "false".
        new GameObject("ClearEnv").AddComponent<ClearEnv>();
        LevelController.instance.LoadEnvPlusLevel(Application.loadedLevel);
        AdsManager.Instance.hideBanner();
        GvrViewer.Instance.VRModeEnabled = true;
    }

    public void GotoMenu(bool menu)
    {
        PlayerPrefs.SetString("autoReloadLevel", "false");
        PlayerPrefs.Save();

        FPSPlayer.reviveCounter = 0;
        PlaySound.Click.PlayButtonSound();
        instance.ScifiRoom_OR_PlayMode(true);
		new GameObject("ClearEnv").AddComponent<ClearEnv>();
		LevelController.instance.LoadEnvPlusLevel(10);
		AdsManager.Instance.hideBanner();
    }

    public void OpenFacebookPageUrl()
    {
        Application.OpenURL("https://www.facebook.com/samplestudiopage");
        PlaySound.Click.PlayButtonSound();
    }

    public void ContactUS_EMAIL()
    {
        Application.OpenURL("mailto:support@studio.example");
        PlaySound.Click.PlayButtonSound();
    }

    public void SpecialLevel()
    {
        LevelController.instance.LoadEnvPlusLevel(10);
    }


    public void StartDemoGamePlay()
    {
        if (PlayerControlsSwitch.instance.jsConnectionStatus)
        {
            MenuTutorial.instance.StartDemoPlay();
        }
        else
        {
            PlayerControlsSwitch.instance._1stTimeShowConnectionWarning(true);
            PlayerControlsSwitch.instance.Invoke("_1stTimeHideConnectionWarning", 2);
        }
        PlaySound.Click.PlayButtonSound();
    }

    public void _1stTimeStartDemoGamePlay()
    {
        if (PlayerControlsSwitch.instance.jsConnectionStatus)
        {
             MenuTutorial.instance.StartDemoPlay();
        }
        else
        {
            PlayerControlsSwitch.instance._1stTimeShowConnectionWarning(true);
            PlayerControlsSwitch.instance.Invoke("_1stTimeHideConnectionWarning", 2);
        }
    }



    public void ShowMap(bool show)
    {
        PlaySound.Click.PlayButtonSound();
        IndicatorDistance.isShowingMap = show;
        if (LevelControl.instance)
            LevelControl.instance.MapButton_Click(show);
        else
        {
            print("show map : " + show);
        }
    }

    public void ClimbNow()
    {
        CameraClimber.climbNow = true;
    }

    public void RemovesAds_Click()
    {
        PlaySound.Click.PlayButtonSound();
    }

    public void BuyCash()
    {
        PlaySound.Click.PlayButtonSound();
    }

    public void PurchaseBundle()
    {
        PlaySound.Click.PlayButtonSound();
    }

    public void RestorePurchases()
    {
        PlaySound.Click.PlayButtonSound();
    }

    public void SilencerStatusToggle()
    {
        PlayerProfile.instance.BarrelBulletsStatusProp = !PlayerProfile.instance.BarrelBulletsStatusProp;
    }

	public void WatchVideoDialog()
	{       
		LevelControl.instance.VideoDialog (true);
		LevelControl.instance.videoDialogStatusText.text =string.Empty;
	}

	public void WatchVideo()
	{
		PlaySound.Click.PlayButtonSound ();
		bool placeBOOL = true;
        // In the Windows editor the video is treated as watched at once, so the revive flow can be
        // tested without an ad.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        { WatchVideoCompleted(); }
		else if (placeBOOL)
		{            
			StartCoroutine (CheckVideoStatus ());
		}
		else
		{
			StartCoroutine (CheckVideoStatus1 ());
		}
	}

	IEnumerator CheckVideoStatus1()
	{
		yield return new WaitForSeconds(0);
	}

	IEnumerator CheckVideoStatus()
	{
		LevelControl.instance.videoDialogStatusText.text = "Please wait checking video availability...";
		yield return new WaitForSeconds(0);
		VideoAd.instance.PlayUnityVideoAd();
	}

	public void WatchVideoCompleted()
	{
		LevelControl.instance.VideoDialog(false);
		// The revive refills the player's hit points and puts the game into a locked Delay state.
		// AddDelay then resumes it.
		FPSPlayer p = InputControl.instance.gameObject.GetComponent<FPSPlayer>();
		p.hitPoints = p.maximumHitPoints;
		LevelControl.instance.GameStatusChange(GameStatus.Delay);
		LevelControl.instance.locked = true;
		StartCoroutine("AddDelay");
	}

	IEnumerator AddDelay()
	{
		float initTime = Time.time;
		float delayTime = 4;
		float displayTime = 0;
		LevelControl.instance.delayStatusText.gameObject.SetActive(true);
		// The text counts down whole seconds from 4 and is refreshed every 0.5 s. The loop ends
		// once the elapsed time rounded up reaches 4, about 3.5 to 4 s in.
		while(delayTime > displayTime)
		{                   
			LevelControl.instance.delayStatusText.text = "Resuming after " + (delayTime - displayTime) + " seconds";
			displayTime = Mathf.Ceil(Time.time - initTime);
			yield return new WaitForSeconds(0.5f);
		}
		// Play resumes only if the mission is not complete and the player is not dead. Otherwise
		// the game stays locked in Delay.
		if(!MissionCompletionHandler.instance.complete && !InputControl.instance.gameObject.GetComponent<FPSPlayer>().dead)
		{
			LevelControl.instance.locked = false;
			LevelControl.instance.GameStatusChange(GameStatus.Playing);
		}
		LevelControl.instance.delayStatusText.gameObject.SetActive(false);
	}

	public void WatchVideoCanceled()
	{
		LevelControl.instance.VideoDialog(false);

		FPSPlayer p = InputControl.instance.gameObject.GetComponent<FPSPlayer>();
		// Declining the video applies damage one point above the player's current hit points.
		p.ApplyDamage(p.hitPoints+1);
	}

    public void CrossVideoDialog()
    {
        LevelControl.instance.VideoDialog(false);
        FPSPlayer p = InputControl.instance.gameObject.GetComponent<FPSPlayer>();
        p.ApplyDamage(p.hitPoints + 1);
    }

    public void More_Click()
    {
        PlaySound.Click.PlayButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void CASVR_Link_Click()
    {
        PlaySound.Click.PlayButtonSound();

        PingURL.instance.PingAndDestroy("http://bit.ly/sample-link");

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zombie.war.game.vr");
    }

    public void Share_Click()
    {
        PlaySound.Click.PlayButtonSound();

        SocialNetworks.ShareURL("Commando Adventure Shooting VR", "https://play.google.com/store/apps/details?id=com.example.vr.commando.adventure.shooting");
    }


    public void HangarRoomButton()
    {
        ScifiRoom_OR_PlayMode(true);
    }

    public void MenuStartButton_Click()
    {
        PlaySound.Click.PlayButtonSound();
        MenuGUIManager.instance.MenuStartButton_Click();
    }

    public void MenuBackButton_Click()
    {
        PlaySound.Click.PlayButtonSound();
        MenuGUIManager.instance.MenuBackButton_Click();
    }

    public void MapPlay_click()
    {
        PlaySound.Click.PlayButtonSound();
        MenuGUIManager.instance.MapLoadLevel();
    }

    public void MenuQuitYes_click()
    {
        PlaySound.Click.PlayButtonSound();

        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        Application.Quit();
    }
    
    public void placeBomb()
    {
        place = true;
    }

    public void MenuQuitNo_click()
    {
        PlaySound.Click.PlayButtonSound();
        MenuGUIManager.instance.MenuBackButton_Click();
    }

    public void MenuSettings_click()
    {
        MenuGUIManager.instance.MenuSettingsButton_Click();
    }

    public void Sound_click()
    {
        PlaySound.Click.PlayButtonSound();
    }

    public void MenuSound_click(bool status)
    {
        PlaySound.Click.PlayButtonSound();
        MenuGUIManager.instance.MenuSound_click(status);
    }

    public void MenuMusic_click(bool status)
    {
        PlaySound.Click.PlayButtonSound();
        MenuGUIManager.instance.MenuMusic_click(status);
    }

    public void ShowMedAd()
    {
        // Interstitial ads are shown only in scenes whose name does not contain "menu".
        if (!Application.loadedLevelName.Contains("menu"))
        {
            Heyzap.HZInterstitialAd.Show();
        }
    }
}

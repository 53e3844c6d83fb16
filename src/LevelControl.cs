/*
 * Runs a level's game status and the pause, time scale, ad and VR pointer handling around it.
 * Status changes in this class go through GameStatusChange, which refuses repeats or locked
 * states, sets music, runs the dialog step and saves progress. Clear and Failed lead, 3.1 seconds
 * later, to a saved flag and a load of scene 1. Escape or joystick button 11 steps through
 * statuses and closes open dialogs one at a time. The flat pause view destroys the VR pointer
 * module and rebuilds it on resume from settings kept on a hidden copy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelControl : MonoBehaviour {

    /// <summary>
    /// Update reads this to decide what Escape does. In this class it changes only through
    /// GameStatusChange, which ignores a request for the status already held.
    /// </summary>
    public GameStatus currentGameStatus;
    public GameObject playDialog,joystick, pauseDialog, clearDialog, failedDialog, pleasewaitDialog, videoDialog;
    public Text videoDialogStatusText;
    public Text delayStatusText;

    public GameObject Radar;
    public GameObject Map;
    public GameObject CoinsDialog;
    public GameObject PauseCoinsDialog;
    public GameObject SettingsPanel;
    public GameObject HealthRecoveryDialog;
    public GameObject musicOn;
    public GameObject musicOff;
    public GameObject soundOn;
    public GameObject soundOff;
    public Camera PauseCamera;

    /// <summary>
    /// Time scale in effect before the last pause, restored on resume. It is only overwritten while
    /// the scale is above zero, so a second pause cannot store 0.
    /// </summary>
    private float pausedTimeScale;
    public static LevelControl instance;

    /// <summary>
    /// When true, GameStatusChange refuses every status change.
    /// </summary>
    public bool locked = false;

    /// <summary>
    /// Google cardboard VFC
    /// </summary>
    public GameObject VrEventSystemPrefab;

    /// <summary>
    /// Live pointer input module on the VREventSystem object. It is destroyed on pause and replaced
    /// on resume, so this reference changes.
    /// </summary>
    GvrPointerInputModule1 VrEventSystem;

	/// <summary>
	/// Disabled, inactive module on its own object that only holds the live module's settings, so
	/// they survive the destroy-and-rebuild cycle.
	/// </summary>
	GvrPointerInputModule1 VrEventSystemCopy;

    private void Awake()
    {
        instance = this;
        joystick = GameReferences.instance.joystickObj;
        PauseCamera = GameObject.FindGameObjectWithTag("PauseCamera").GetComponent<Camera>();

        // GameObject.Find only returns active objects, so VREventSystem must be active when this
        // Awake runs.
        VrEventSystem = GameObject.Find("VREventSystem").GetComponent<GvrPointerInputModule1>();

        // From here on this field refers to the scene's VREventSystem object, replacing any
        // Inspector value.
        VrEventSystemPrefab = VrEventSystem.gameObject ;
        VrEventSystemPrefab.SetActive(false);

        VrEventSystemCopy = new GameObject("VREventSystem Clone").AddComponent<GvrPointerInputModule1>();
        VrEventSystemCopy.enabled = false;
        VrEventSystemCopy.gameObject.SetActive(false);


        VrEventSystemPrefab.SetActive(true);

        // Captures the live module's settings into the copy; Start and every resume copy them back
        // from it.
        VrEventSystemCopy.vrModeOnly = VrEventSystem.vrModeOnly;
        VrEventSystemCopy.placeCursor = VrEventSystem.placeCursor;
        VrEventSystemCopy.showCursor = VrEventSystem.showCursor;
        VrEventSystemCopy.cursor = VrEventSystem.cursor;
        VrEventSystemCopy.scaleCursorSize = VrEventSystem.scaleCursorSize;
        VrEventSystemCopy.clickTime = VrEventSystem.clickTime;//creating copy here
    }

    // Use this for initialization
    void Start () {        
        // Seeds the resume value with the scale the scene starts with.
        this.pausedTimeScale = Time.timeScale;

        Radar = GameReferences.instance.radarObj;
        joystick = GameReferences.instance.joystickObj;
        Map = GameReferences.instance.mapObj;


        // A value of 1 means enabled for both settings, and each pair of on/off icons shows one of
        // them.
        bool soundStatus = MyAudioSettings.soundEffects == 1;
        soundOff.SetActive(!soundStatus);
        soundOn.SetActive(soundStatus);

        soundStatus = MyAudioSettings.background == 1;
        musicOff.SetActive(!soundStatus);
        musicOn.SetActive(soundStatus);

        // The level starts in VR with the flat pause camera hidden.
        GvrViewer.Instance.VRModeEnabled = true;
        PauseCamera.enabled = false;
        PauseCamera.gameObject.SetActive(false);

        // The object is made inactive while settings are reapplied and cursorTime is zeroed, then
        // reactivated. Resuming from the pause view uses the same sequence.
        VrEventSystemPrefab.SetActive(false);
        VrEventSystem.vrModeOnly = VrEventSystemCopy.vrModeOnly;
        VrEventSystem.placeCursor = VrEventSystemCopy.placeCursor;
        VrEventSystem.showCursor = VrEventSystemCopy.showCursor;
        VrEventSystem.cursor = VrEventSystemCopy.cursor;
        VrEventSystem.scaleCursorSize = VrEventSystemCopy.scaleCursorSize;
        VrEventSystem.clickTime = VrEventSystemCopy.clickTime;//Reapplying all values
		VrEventSystem.cursorTime = 0;
        VrEventSystemPrefab.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {
        // Toggles the flat pause view against the camera's current state. Escape is read on
        // release here and on press below, while joystick button 11 is read as a press in both
        // places, so one press of the button also reaches the status checks below in the same
        // frame.
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonDown ("joystick button 11")) {
            ShowPauseDialog2D(!PauseCamera.enabled);
        }

        if (currentGameStatus == GameStatus.Playing || currentGameStatus == GameStatus.Pause)
        {
            // With no pause or health recovery dialog up, Escape pauses. With the pause dialog up,
            // Escape closes the coins dialog first, then the shop bundle, and only after that
            // resumes play.
            if (!pauseDialog.activeInHierarchy && !HealthRecoveryDialog.activeInHierarchy)
            {
                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown ("joystick button 11"))
                {
                    GameStatusChange(GameStatus.Pause);
                }
            }
            else
            {
                if (pauseDialog.activeInHierarchy)
                {
                    if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown ("joystick button 11"))
                    {
                        if (CoinsDialog.activeInHierarchy)
                        {
                            CoinsDialog.SetActive(false);
                        }
                        else if (ShopLockManager.instance.BundleObj.activeInHierarchy)
                        {
                            ShopLockManager.instance.BundleSwitch(false);
                        }
                        else
                        {
                            GameStatusChange(GameStatus.Playing);
                        }
                    }
                }
            }
        }
        else
        {
            // In other statuses Escape closes the coins dialog, or else closes the health recovery
            // dialog and asks to resume. GameStatusChange may refuse that, for example when
            // locked.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown ("joystick button 11"))
            {
                if (CoinsDialog.activeInHierarchy)
                {
                    CoinsDialog.SetActive(false);
                }
                else if (HealthRecoveryDialog.activeInHierarchy)
                {
                    HealthRecoveryDialog.SetActive(false);
                    GameStatusChange(GameStatus.Playing);
                }
            }
        }


        // While the map is shown, a mouse click or Escape clears the shared flag, so indicators
        // return to distance-based visibility.
        if (IndicatorDistance.isShowingMap)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown ("joystick button 11"))
            {
                IndicatorDistance.isShowingMap = false;
                MapButton_Click(false);
            }
        }

    }
    
    /// <summary>
    /// Formats seconds as zero-padded minutes and seconds, dropping fractions. For example, 125.7
    /// gives 2 and 5, so "02:05", and 6000 gives "100:00" since minutes are not capped. Zero or
    /// negative gives "00:00".
    /// </summary>
    public string GetTimeString(float levelTimer){
		if (levelTimer <= 0) {
				return "00:00";
		} else {
				float minutes = Mathf.Floor (levelTimer / 60);
				float seconds = Mathf.Floor (levelTimer % 60);
				return ((minutes < 10) ? "0" : "") + minutes + ":" + ((seconds < 10) ? "0" : "") + seconds;
		}
	}
    
    //vr
    public void ShowPauseDialog2D(bool show)
    {
        // Showing the pause view turns VR off and enables the flat pause camera; hiding it
        // reverses both.
        GvrViewer.Instance.VRModeEnabled = !show;
        PauseCamera.enabled = show;
        PauseCamera.gameObject.SetActive(show);

        if (show)
        {
            // Ad calls are wrapped so a failure there cannot stop the pause; their exceptions are
            // discarded.
            try
            {
                GUIEvents.instance.ShowMedAd();
                AdsManager.Instance.showBanner();
            }
            catch { }

            PauseTimeScaleToggle(true);
            // Destroys only the input module component, not its GameObject, which stays for the
            // rebuild on resume.
            Destroy (VrEventSystem, 0);
        }
        else
        {
            PauseTimeScaleToggle(false);
            // The object is inactive while the new module is added, so Unity holds back that
            // module's Awake and OnEnable until the copied settings are in place and the object is
            // reactivated.
            VrEventSystemPrefab.SetActive(false);
            VrEventSystem = VrEventSystemPrefab.AddComponent<GvrPointerInputModule1>();
            VrEventSystem.vrModeOnly = VrEventSystemCopy.vrModeOnly;
            VrEventSystem.placeCursor = VrEventSystemCopy.placeCursor;
            VrEventSystem.showCursor = VrEventSystemCopy.showCursor;
            VrEventSystem.cursor = VrEventSystemCopy.cursor;
            VrEventSystem.scaleCursorSize = VrEventSystemCopy.scaleCursorSize;
            VrEventSystem.clickTime = VrEventSystemCopy.clickTime;//Reapplying all values
			VrEventSystem.cursorTime = 0;
            VrEventSystemPrefab.SetActive(true);

            AdsManager.Instance.hideBanner();
        }
  
    }

    /// <summary>
    /// Showing locks input, moves to defaultStatus and freezes time. Hiding unlocks and restores
    /// time but leaves the status at defaultStatus.
    /// </summary>
    public void VideoDialog(bool show)
    {        
        if (show)
        {
            InputControl.instance.lockControls = true;
            GameStatusChange(GameStatus.defaultStatus);
            PauseTimeScaleToggle(true);
        }
        else
        {
            InputControl.instance.lockControls = false;
            PauseTimeScaleToggle(false);
        }
    }

    public void ShowCoinsPanel(bool show)
    {
        PauseCoinsDialog.SetActive(show);
    }

    public void ShowSettingPanel(bool show)
    {
        SettingsPanel.SetActive(show);
    }

    public void MapButton_Click(bool show)
    {
    }



    public void MenuButton_Click(bool level)
    {        
        // Clears the revive count, then the coroutine saves the ad-scene flag and loads scene 1
        // after half a second.
        FPSPlayer.reviveCounter = 0;
        StartCoroutine(UpdateAdsStatusAds());
    }

    /// <summary>
    /// Returns false and changes nothing when the request repeats the current status, the
    /// controller is locked, or the mission is complete.
    /// </summary>
    public bool GameStatusChange(GameStatus gs)
    {
        if (gs == currentGameStatus || locked || MissionCompletionHandler.instance.complete)
        {
            Debug.DebugBreak();
            return false;
        }
        // Each case stores the status before acting, so code reached from it sees the new value.
        switch (gs)
        {
            case GameStatus.defaultStatus:
                {                    
                    currentGameStatus = GameStatus.defaultStatus;
                    PlaySound.BgMusicCheck();
                    ChangeDialogStatus();                    
                    break;
                }
            case GameStatus.Delay:
                {                    
                    currentGameStatus = GameStatus.Delay;
                    PlaySound.BgMusicCheck();
                    ChangeDialogStatus();                    
                    break;
                }
            case GameStatus.Playing:
                {                        
                        currentGameStatus = GameStatus.Playing;                    
                        PlaySound.BgMusicCheck();
                        ChangeDialogStatus();      
                    
                    break;
                }
            case GameStatus.Pause:
                {
                    currentGameStatus = GameStatus.Pause;
                    PlaySound.PauseBgMusic();
                    ChangeDialogStatus();
                    break;
                }
            case GameStatus.Restart:
                {
                    currentGameStatus = GameStatus.Restart;
                    PlaySound.PauseBgMusic();
                    // The reload runs before the dialog step, and ChangeDialogStatus takes no
                    // action for Restart.
                    LevelLoader(Application.loadedLevel);
                    ChangeDialogStatus();
                    break;
                }
            case GameStatus.Failed:
                {
                    currentGameStatus = GameStatus.Failed;
                    // The current weapon is kept only when both singletons exist.
                    if (PlayerProfile.instance && GameReferences.instance) {
                        PlayerProfile.instance.lastWeaponIndex = GameReferences.instance.playerWeapons.currentWeapon;
                    }
                    PlaySound.PauseBgMusic();
                    GameScores.instance.UpdateFailed();
                    // The dialog step runs 3.1 seconds later through Invoke, which uses scaled
                    // time and finds the method by its name. Renaming ChangeDialogStatus therefore
                    // breaks this call.
                    Invoke("ChangeDialogStatus", 3.1f);
                    break;
                }
            case GameStatus.Clear:
                {
                    currentGameStatus = GameStatus.Clear;
                    PlaySound.PauseBgMusic();
                    GameScores.instance.UpdateComplete();
                    Invoke("ChangeDialogStatus", 3.1f);
                    break;
                }
            default:
                print("Nothing Changed in GameStatus");
                break;
        }
        // Both helpers act only for Clear or Failed, and every accepted change returns true.
        UpdateScoreOnGUI();
        UpdatePrefs();
        return true;
    }

    private void UpdateScoreOnGUI()
    {
        switch (currentGameStatus)
        {
            case GameStatus.Clear:
                {
                    PlayerProfile.instance.UpdatePrefs();                    
                    break;
                }
            case GameStatus.Failed:
                {
                    PlayerProfile.instance.UpdatePrefs();
                    break;
                }
            default:
                break;
        }
    }

    private void UpdatePrefs()
    {
        // The scene index minus one is saved as the level number. Clearing scene 5 gives 4, which
        // is stored only if the key is missing or holds less than 4.
        int currentLevel = Application.loadedLevel-1;
        switch (currentGameStatus)
        {
            case GameStatus.Clear:
                {
                    if (!PlayerPrefs.HasKey("currentLevel"))
                    {
                        PlayerPrefs.SetInt("currentLevel",currentLevel);                        
                    }
                    else if (currentLevel > PlayerPrefs.GetInt("currentLevel"))
                    {
                        PlayerPrefs.SetInt("currentLevel",currentLevel);                        
                    }
                    break;
                }
            case GameStatus.Failed:
                {
                    break;
                }
            default:
                break;
        }
    }

    void LevelLoader(int levelIndex)
    {
        print("level loader" + levelIndex);
        // Time is unfrozen before loading and checked again afterwards, in case the calls in
        // between lowered it.
        Time.timeScale = 1;
        if (GHQCommunication.instance) {
            GHQCommunication.instance.PauseGHQ(true);
        }
        if (LevelController.instance)
        {
            LevelController.instance.LoadEnvPlusLevel(levelIndex);
        }
        if (Time.timeScale < 1) {
            Time.timeScale = 1;
        }
    }

    IEnumerator UpdateAdsStatusAds()
    {
        // A zero-second wait only moves the rest of the coroutine to a later frame.
        yield return new WaitForSeconds(0f);

        print("showing admob");
        // WaitForSeconds runs on scaled time, so the scale is set to 1 before the half-second
        // wait; at a scale of 0 that wait would never end.
        Time.timeScale = 1;
        // The flag is written to disk before scene 1 is loaded, so it can be read after the load.
        PlayerPrefs.SetString("GoToAdScene","true");
        PlayerPrefs.Save();
        yield return new WaitForSeconds(0.5f);        
        LevelLoader(1);
        
    }

    IEnumerator UpdateAdsStatus()
    {
        // Outside defaultStatus and Playing, the loop yields 11 times (i from 0 to 10), about 11
        // frames, before the ad calls. In those two statuses it does not wait.
        int delayCounter = 10;
        if (currentGameStatus == GameStatus.defaultStatus || currentGameStatus == GameStatus.Playing)
        {
            delayCounter = -1;
        }
        else
        {
						for (int i = 0; i <= delayCounter; i++) {
								yield return new WaitForSeconds (0f);
						}
        }
        MyLogger.log += "|Calling Ads : Status "+ currentGameStatus.ToString()+"|\n";

        print("|Calling Ads : Status " + currentGameStatus.ToString() + "|");
        switch (currentGameStatus)
        {
            // Only Playing and defaultStatus act, hiding the banner and the interstitial; the
            // other cases only log.
            case GameStatus.Playing:
            case GameStatus.defaultStatus:
                {
                    AdsManager.Instance.hideBanner();
                    AdMobCustom.instance.HideInterstitial();                    
                    break;
                }
            case GameStatus.Clear:
                {
                    try
                    {
                        print("admob in try");                       
                    }
                    catch
                    {
                    }
                    break;
                }
            case GameStatus.Failed:
                {
                    try
                    {
                        print("admob in try2");
                    }
                    catch
                    {
                    }
                    break;
                }
            case GameStatus.Pause:
                {
                    break;
                }
            default:
                break;
        }
    }

    void ChangeDialogStatus() {
            VRChangeDialogStatus();
    }

    //for vr///////////////////////////////////
    private void VRChangeDialogStatus()
    {
        // Only Clear and Failed act. Both switch to the scifi room mode and go through
        // MenuButton_Click, which ends in a load of scene 1.
        switch (currentGameStatus)
        {
            case GameStatus.defaultStatus:
                {
                    break;
                }
            case GameStatus.Playing:
                {
                    break;
                }
            case GameStatus.Delay:
                {
                    break;
                }
            case GameStatus.Pause:
                {
                    break;
                }
            case GameStatus.Restart:
                {
                    break;
                }
            case GameStatus.Clear:
                {
                    GUIEvents.instance.ScifiRoom_OR_PlayMode(true); MenuButton_Click(false);
                    break;
                }
            case GameStatus.Failed:
                {
                    GUIEvents.instance.ScifiRoom_OR_PlayMode(true);MenuButton_Click(false);
                    break;
                }
            default:
                print("Nothing Changed in Dialog");
                break;
        }
    }

    //for vr///////////////////////////////////
    public void PauseTimeScaleToggle(bool pause)
    {
		// GHQCommunication is paused or resumed along with time when it exists.
		if (GHQCommunication.instance) {
						GHQCommunication.instance.PauseGHQ(pause);
				}

        // Pausing stores the current scale and sets 0 only while time is running, so a repeated
        // pause keeps the stored value. From 0.5, a pause stores 0.5 and sets 0, a second pause
        // changes nothing, and resume restores 0.5.
        if (Time.timeScale > 0 && pause)
        {
            if (Time.timeScale > 0) {
                pausedTimeScale = Time.timeScale;            
            }            
			Time.timeScale = 0;
        }
        else if (!pause)
        {
            // A stored value of 0 or less falls back to normal speed.
            if (pausedTimeScale > 0)
            {
                Time.timeScale = pausedTimeScale;
            }
            else
            {
                Time.timeScale = 1;
            }
        }
    }

    /// <summary>
    /// pauseStatus is true when the application is being paused. The game is then paused unless the
    /// health recovery or coins dialog is open, and never in the Windows editor.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            if (!HealthRecoveryDialog.activeInHierarchy && !CoinsDialog.activeInHierarchy)
            {
                if (Application.platform != RuntimePlatform.WindowsEditor)
                {
                    GameStatusChange(GameStatus.Pause);
                }
            }
        }
    }

    /// <summary>
    /// Start reads 1 as on. The field is first set to the opposite of the chosen state, 0 for on,
    /// and then replaced by whatever ToggleSaveSoundEffectsSettings returns from that value.
    /// </summary>
    public void MenuSound_click(bool status)
    {
        soundOff.SetActive(!status);
        soundOn.SetActive(status);
        if (status)
        {
            MyAudioSettings.soundEffects = 0;
            MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
        }
        else
        {
            MyAudioSettings.soundEffects = 1;
            MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
        }
    }

    /// <summary>
    /// Follows the same pattern for background music, then calls BgMusicCheck to apply the result.
    /// </summary>
    public void MenuMusic_click(bool status)
    {
        musicOff.SetActive(!status);
        musicOn.SetActive(status);
        if (status)
        {
            MyAudioSettings.background = 0;
            MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
        }
        else
        {
            MyAudioSettings.background = 1;
            MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
        }
        PlaySound.BgMusicCheck();
    }
}

/*
 * Shows a cached ad on start; ad-destroyed and error events from the listener then load the game
 * or pass to another ad source through SwitchAds.
 */
using UnityEngine;
using AirpushSDK;

using UnityEngine.SceneManagement;
public class Demo : MonoBehaviour
{
    public AdListenerManager m_AdListener;
    public CallAdManager manager;
		bool once;

		public SwitchAds adSwitchScript;
    void Start()
    {
		// timeScale is global, so this undoes any pause left by an earlier scene.
		Time.timeScale = 1;
		once = true;
        manager.call_ShowCachedAd();
    }
    void OnEnable()
    {
        m_AdListener.OnAdDestroyed += LoadNextLevel;
        m_AdListener.OnAdStarted += AdStarted;
        m_AdListener.OnErrorOccurred += AdError;
    }
    void OnDisable()
    {
        m_AdListener.OnAdDestroyed -= LoadNextLevel;
        m_AdListener.OnAdStarted -= AdStarted;
        m_AdListener.OnErrorOccurred -= AdError;
    }
    void LoadNextLevel()
    {
		adSwitchScript.loadGame();
    }
    void AdStarted()
    {

    }
    void AdError()
    {
		// With VSAdsAtFirst set, an error tries VSToGVRAds instead of loading the game.
		if(adSwitchScript.VSAdsAtFirst)
		{
			adSwitchScript.VSToGVRAds();
		}
		else
		{
			LoadNextLevel();
		}
        Debug.Log("error occured");
    }
}

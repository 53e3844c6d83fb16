/*
 * Requests a cached ad on start and continues to the game when the ad is destroyed; an ad error
 * either switches ads via VStoImmersv or loads the game, depending on SwitchAds.VSAdsAtFirst.
 */
using UnityEngine;
using AirpushSDK;

using UnityEngine.SceneManagement;

public class DemoAdShow : MonoBehaviour
{
    public AdListenerManager m_AdListener;
    public CallAdManager manager;
		bool once;
		
		GameObject env,env1,hanagr;

		public GameObject menuParent,adParent;

		public SwitchAds adSwitchScript;


		void Awake()
		{
			Time.timeScale = 1;
		
			// In the editor loadGame is called from Awake, before Start requests any ad.
			if(Application.isEditor)
			LoadNextLevel();
		}


    void Start()
    {
		once = true;
		 manager.call_ShowCachedAd();
    }
    void OnEnable()
    {
        // Subscriptions here are undone in OnDisable, so an inactive object stops receiving ad
        // callbacks.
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
        Debug.Log("error occured");
		 if(adSwitchScript.VSAdsAtFirst)
		{
			adSwitchScript.VStoImmersv();
		}
		else
		{
			adSwitchScript.loadGame();
		}
    }

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			{
			}
	}
}

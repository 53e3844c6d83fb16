/*
 * Tracks the state of video ads and reports completion or cancellation to GUIEvents.instance.
 * OnEnable publishes the component as a static instance, and Start restores from player
 * preferences whether a video was already watched. Module callbacks set the cached, loaded and
 * watched flags, while PlayUnityVideoAd shows a Unity Ads video and routes its result to the same
 * GUI events.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class VideoAd : MonoBehaviour {
	public static VideoAd instance;
	public bool show = true,videoRequested, cached, loaded, watched, watching, failed;
    void OnEnable()
    {
        instance = this;
        
    }
	// Use this for initialization
	void Start () {
		// A saved DoneWatching key means a completed view was recorded earlier in onMediaFinished,
		// so Start turns showing off.
		watched = PlayerPrefs.HasKey ("DoneWatching");
		if(watched || (PlayerPrefs.HasKey ("Restarting") && watched))
		{		
			PlayerPrefs.DeleteKey ("Restarting");
			videoRequested = true;
			show = false;
		}
	}
	public void ShowVideo()
	{

		if(cached && show)
		{
            
		}
		videoRequested = true;
	}
	
    void onModuleClosed(string obj)
    {
        watched = true;
    }
    void onModuleCached(string obj)
    {
        cached = true;

        // A request made before the video was cached is marked as watching once caching finishes.
        if (videoRequested && show)
            watching = true;
    }

    void onModuleFailed(string placement, string error, bool cached)
    {
        if(!cached)
        {
        }
    }
    void onModuleLoaded(string obj)
    {
        loaded = true;
    }

    void onMediaFinished(bool viewCompleted)
    {
        if (viewCompleted)
        {
            GUIEvents.instance.WatchVideoCompleted();
            // Stores the loaded scene index under the key that Start checks on the next run.
            PlayerPrefs.SetInt("DoneWatching", Application.loadedLevel);
        }
        else
        {
            GUIEvents.instance.WatchVideoCanceled();
        }
    }

    public bool PlayUnityVideoAd()
    {
        if (Advertisement.IsReady())
        {
            bool resultBool = true;

            ShowOptions options = new ShowOptions();
            // Unity Ads calls this with the outcome, and Skipped is handled exactly like Failed.
            options.resultCallback = result =>
            {
                switch (result)
                {
                    case ShowResult.Finished:
                        resultBool = true;
                        watched = true;
                        GUIEvents.instance.WatchVideoCompleted();
                        break;
                    case ShowResult.Failed:
                        resultBool = false;
                        failed = true;
                        GUIEvents.instance.WatchVideoCanceled();
                        break;
                    case ShowResult.Skipped:
                        resultBool = false;
                        failed = true;
                        GUIEvents.instance.WatchVideoCanceled();
                        break;

                }
            };

            Advertisement.Show(null, options);
            return resultBool;
        }
        return false;
    }
}

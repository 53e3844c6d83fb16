/*
 * Requests the banner on Awake unless the GoToAdScene preference string equals "true".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BannerCaller : MonoBehaviour
{
    
    void Awake()
    {
       if( !PlayerPrefs.GetString("GoToAdScene").Equals("true"))
        {
            print("inside banner");
            AdsManager.Instance.showBanner();
			
        }

    }
}

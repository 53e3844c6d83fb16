/*
 * Requests a VAST 3D ad through the assigned CallAdManager once, when the scene starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DemoAdCall : MonoBehaviour {
    public CallAdManager m_adManager;

    void Start() {

        m_adManager.call_Vast3D();

        Debug.Log("Called222222222222222222222222222");
    }

    IEnumerator waitTime()
    {
        yield return null;
        Debug.Log("Called");
    }

}

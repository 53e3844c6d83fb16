/*
 * Turns ad lifecycle callbacks into spawned ad objects and three public events. Each callback
 * carries either a message or an ad-type name. onAdReceived parses the type into the shared
 * AdsManagerUtil.CurrentAdType. It then spawns the matching prefab at its reference transform,
 * keeps that prefab's manager component, subscribes HandleAdDestroy and raises OnAdStarted.
 * onAdLoaded and onEndcardLoaded act on the stored managers, so they depend on an earlier
 * onAdReceived for the same type. Errors hide the loader and raise OnErrorOccurred, and a spawned
 * ad's destroy event surfaces as OnAdDestroyed.
 */
using System;
using UnityEngine;

namespace AirpushSDK
{
    public class AdListenerManager : MonoBehaviour
    {
        public event Action OnAdDestroyed, OnErrorOccurred, OnAdStarted;
        public Transform m_Vast2DRef;
        public GameObject m_VideoPlayer2D;
        public Transform m_Vast3DRef;
        public GameObject m_VideoPlayer360;
        public GameObject m_OverlayRef;
        public GameObject m_Overlay;
        public ErrorMessageHandler m_MessageHandler;
        public GameObject m_Loader;

        Vast2DManager m_Vast2DManager;
        Vast3DManager m_Vast3DManager;
        OverlayAdManager m_OverlayManager;
        VideoPlaybackBehaviour videoPlayer;

        void OnEnable()
        {
            // m_Overlay serves as the template for the banner clone in onAdReceived, so clones
            // start inactive until that method calls SetActive(true).
            m_Overlay.SetActive(false);
        }

        void onError(String iMessage)
        {
            Debug.Log("ON_ERROR:" + iMessage);
            m_MessageHandler.SetErrorMessage("ON_ERROR:" + iMessage);
            if (m_Loader != null)
            {
                m_Loader.SetActive(false);
            }
            if (OnErrorOccurred != null)
            {
                OnErrorOccurred.Invoke();
            }
        }

        void onAdLoading(String adtype)
        {

        }

        void onAdReceived(String adtype)
        {
            if (m_Loader != null)
            {
                m_Loader.SetActive(false);
            }
            // Enum.Parse throws when adtype matches no AdType name. The spawn and OnAdStarted are
            // then skipped, although the loader is already hidden.
            AdsManagerUtil.CurrentAdType = (AdsManagerUtil.AdType)Enum.Parse(typeof(AdsManagerUtil.AdType), adtype);
            switch (AdsManagerUtil.CurrentAdType)
            {
                case AdsManagerUtil.AdType.AD_VAST_2D:
                    // The ad is placed at the reference's world position and rotation with no
                    // parent.
                    GameObject vast2DAdObj = Instantiate(m_VideoPlayer2D, m_Vast2DRef.transform.position, m_Vast2DRef.transform.rotation);
                    videoPlayer = vast2DAdObj.GetComponentInChildren<VideoPlaybackBehaviour>();
                    m_Vast2DManager = vast2DAdObj.GetComponent<Vast2DManager>();
                    vast2DAdObj.SetActive(true);
                    videoPlayer.SetVideoURLState(true); //For External video.
                    // Each spawned ad reports its destruction through HandleAdDestroy. The stored
                    // manager is replaced by the next ad of this type.
                    m_Vast2DManager.OnVast2DDestoryed += HandleAdDestroy;
                    break;
                case AdsManagerUtil.AdType.AD_VAST_3D:
                    GameObject vast3DAdObj = Instantiate(m_VideoPlayer360, m_Vast3DRef.transform.position, m_Vast3DRef.transform.rotation);
                    videoPlayer = vast3DAdObj.GetComponentInChildren<VideoPlaybackBehaviour>();
                    m_Vast3DManager = vast3DAdObj.GetComponent<Vast3DManager>();
                    vast3DAdObj.SetActive(true);
                    videoPlayer.SetVideoURLState(true); //For External video.
                    m_Vast3DManager.OnVast3DDestoryed += HandleAdDestroy;
                    break;
                case AdsManagerUtil.AdType.AD_PROGRESS_BANNER:
                    GameObject overlayObj = Instantiate(m_Overlay, m_OverlayRef.transform.position, m_OverlayRef.transform.rotation);
                    overlayObj.SetActive(true);
                    m_OverlayManager = overlayObj.GetComponent<OverlayAdManager>();
                    m_OverlayManager.ShowOverlayAd();
                    m_OverlayManager.OnOverlayDestroyed += HandleAdDestroy;
                    break;
                default:
                    break;
            }
            // This is raised even for a type that reaches the default case, where nothing is
            // spawned.
            if (OnAdStarted != null)
            {
                OnAdStarted.Invoke();
            }
        }

        void onAdClicked(String adtype)
        {

        }

        void onAdClosed(String adtype)
        {

        }

        void onAdCached(String adtype)
        {

        }

        void onAdLoaded(String adtype)
        {
            // The type comes from the value stored by onAdReceived, not from adtype. For
            // AD_PROGRESS_BANNER, m_OverlayManager must already be set.
            switch (AdsManagerUtil.CurrentAdType)
            {
                case AdsManagerUtil.AdType.AD_VAST_2D:
                    break;
                case AdsManagerUtil.AdType.AD_VAST_3D:
                    break;
                case AdsManagerUtil.AdType.AD_PROGRESS_BANNER:
                    m_OverlayManager.EnableOverlayAdClick(true);
                    break;
                default:
                    break;
            }
        }

        void onEndcardLoaded(String adtype)
        {
            Debug.Log("Endcardloaded");
            // Unlike onAdLoaded, this re-parses adtype. For 2D or 3D it requires that an ad of
            // that type was received earlier, so its manager is set.
            AdsManagerUtil.CurrentAdType = (AdsManagerUtil.AdType)Enum.Parse(typeof(AdsManagerUtil.AdType), adtype);
            switch (AdsManagerUtil.CurrentAdType)
            {
                case AdsManagerUtil.AdType.AD_VAST_2D:
                    m_Vast2DManager.EnableEndcardClick(true);
                    break;
                case AdsManagerUtil.AdType.AD_VAST_3D:
                    m_Vast3DManager.EnableEndcardClick(true);
                    break;
                case AdsManagerUtil.AdType.AD_PROGRESS_BANNER:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Relays any spawned ad's destroy event outward, and raises nothing when no listener is
        /// attached.
        /// </summary>
        private void HandleAdDestroy()
        {
            if (OnAdDestroyed != null)
            {
                OnAdDestroyed.Invoke();
            }
        }
    }
}

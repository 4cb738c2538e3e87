/*
 * Unity singleton component that forwards ad requests to a native Android bridge class and
 * receives the results through its IGWADSDKCallback methods. Each request method builds the bridge
 * class, gets its singleton through GetInstance and calls a Java method by name. The three show
 * methods store one success and one fail Action. A show failure later runs the fail action, and
 * closing the ad runs the success action. Banner events go to an optional listener set with
 * SetBannerListener.
 */
using System;
using UnityEngine;

namespace com.norriria.gameworks.plugin
{
    /// <summary>
    /// Blocks a second GWADSDK on the same GameObject; copies on other objects are removed by Awake
    /// instead.
    /// </summary>
    [DisallowMultipleComponent]
    public class GWADSDK : MonoBehaviour, IGWADSDKCallback
    {
        /// <summary>
        /// Set by Awake or OnEnable, and cleared in OnDestroy only by the instance it points to.
        /// </summary>
        private static GWADSDK s_instance;
        /// <summary>
        /// Becomes true only after the native initialize call has returned, and nothing in this
        /// class sets it back to false.
        /// </summary>
        private bool m_bInitialized;
        /// <summary>
        /// Fully qualified Java class name, constructed again by every bridge call.
        /// </summary>
        public const string MGR_CLASS_NAME = "com.norriria.gameworks_adsdk.gwadsdkunitybridge.UnityBridge";
        /// <summary>
        /// Shared by all three show methods; each new show call overwrites it.
        /// </summary>
        private Action successAction = null;
        private Action failAction = null;

        /// <summary>
        /// Lazily creates the singleton object. Awake runs inside AddComponent and sets s_instance,
        /// so the new component is returned.
        /// </summary>
        public static GWADSDK Instance
        {
            get
            {
                if (s_instance == null)
                {
                    GameObject obj = new GameObject("GWADUnityMgr");
                    return obj.AddComponent<GWADSDK>();
                }

                return s_instance;
            }
        }

        public static bool Initialized
        {
            // Goes through Instance, so reading this property creates the singleton object if none
            // exists yet.
            get { return Instance.m_bInitialized; }
        }
        private void Awake()
        {
            // A second copy destroys itself so that only one object receives the native callbacks.
            if (s_instance != null)
            {
                Destroy(gameObject);
            }
            else
            {
                s_instance = this;
                // Keeps the object, and the callbacks stored on it, alive across scene loads.
                DontDestroyOnLoad(gameObject);
            }
        }

        private void OnEnable()
        {
            // Only fills an empty reference and does not check for duplicates; an instance that is
            // already registered stays the singleton.
            if (s_instance == null) s_instance = this;
        }

        private void OnDestroy()
        {
            // A duplicate destroyed in Awake reaches here too, and this check stops it from
            // clearing the real instance's reference.
            if (s_instance != this) return;

            s_instance = null;
        }
        /// <summary>
        /// Every call looks the bridge singleton up again through GetInstance and releases both Java
        /// references when it returns, so none is kept between calls.
        /// </summary>
        public void Initialize()
        {
            using AndroidJavaObject aj = new AndroidJavaObject(MGR_CLASS_NAME);
            using AndroidJavaObject ao = aj.CallStatic<AndroidJavaObject>("GetInstance");
            ao.Call("initialize");
            m_bInitialized = true;
        }

        public void EnableDebugOutput()
        {
            using AndroidJavaObject aj = new AndroidJavaObject(MGR_CLASS_NAME);
            using AndroidJavaObject ao = aj.CallStatic<AndroidJavaObject>("GetInstance");
            ao.Call("enableDebugOutput");
        }

        /// <summary>
        /// Only one pair of callbacks is stored; starting another ad before this one finishes
        /// replaces them.
        /// </summary>
        public void ShowInterstitialAd(Action successCallback, Action failCallback)
        {
            // The callbacks are stored before the native call, so they are in place whenever the
            // native side reports a result.
            successAction = successCallback;
            failAction = failCallback;
            using AndroidJavaObject aj = new AndroidJavaObject(MGR_CLASS_NAME);
            using AndroidJavaObject ao = aj.CallStatic<AndroidJavaObject>("GetInstance");
            ao.Call("showInterstitialAd");
        }

        /// <summary>
        /// Works the same as ShowInterstitialAd and shares the stored callbacks; only the Java
        /// method name differs.
        /// </summary>
        public void ShowInterstitialAdWithTimeInterval(Action successCallback, Action failCallback)
        {
            successAction = successCallback;
            failAction = failCallback;
            using AndroidJavaObject aj = new AndroidJavaObject(MGR_CLASS_NAME);
            using AndroidJavaObject ao = aj.CallStatic<AndroidJavaObject>("GetInstance");
            ao.Call("showInterstitialAdWithTimeInterval");
        }

        public void ShowVideoAd(Action successCallback, Action failCallback)
        {
            successAction = successCallback;
            failAction = failCallback;

            using AndroidJavaObject aj = new AndroidJavaObject(MGR_CLASS_NAME);
            using AndroidJavaObject ao = aj.CallStatic<AndroidJavaObject>("GetInstance");
            ao.Call("showVideoAd");
        }

        public void ShowTestPanel()
        {
            using AndroidJavaObject aj = new AndroidJavaObject(MGR_CLASS_NAME);
            using AndroidJavaObject ao = aj.CallStatic<AndroidJavaObject>("GetInstance");
            ao.Call("showTestPanel");
        }

        /// <summary>
        /// The native side receives these as plain ints through setBannerLayoutGravity.
        /// </summary>
        public enum GWADBannerGravity
        {
            /// <summary>
            /// Values are passed straight to the native side; TOP = 48 matches Gravity.TOP, as the
            /// trailing note says.
            /// </summary>
            TOP = 48, // 对应 Gravity.TOP
            BOTTOM = 87,
        }

        /// <summary>
        /// Null by default; banner events are dropped until a listener is set.
        /// </summary>
        IGWADSDKBannerCallback bannerListener = null;

        public void SetBannerListener(IGWADSDKBannerCallback listener)
        {
            bannerListener = listener;
        }

        public void SetBannerLayoutGravity(GWADBannerGravity gravity)
        {
            using AndroidJavaObject aj = new AndroidJavaObject(MGR_CLASS_NAME);
            using AndroidJavaObject ao = aj.CallStatic<AndroidJavaObject>("GetInstance");
            // The enum is cast to its underlying int value, e.g. TOP is sent as 48.
            ao.Call("setBannerLayoutGravity", (int)gravity);
        }

        public void ShowBannerAd()
        {
            using AndroidJavaObject aj = new AndroidJavaObject(MGR_CLASS_NAME);
            using AndroidJavaObject ao = aj.CallStatic<AndroidJavaObject>("GetInstance");
            ao.Call("showBannerAd");
        }

        public void HideBannerAd()
        {
            using AndroidJavaObject aj = new AndroidJavaObject(MGR_CLASS_NAME);
            using AndroidJavaObject ao = aj.CallStatic<AndroidJavaObject>("GetInstance");
            ao.Call("hideBannerAd");
        }

        public void onShowSuccessCallback(string pStr)
        {
        }

        /// <summary>
        /// The stored action is not cleared after it runs, so a second failure report calls it
        /// again.
        /// </summary>
        public void onShowFailedCallback(string pStr)
        {
            Debug.Log("onShowFailedCallback");

            if (failAction != null)
            {
                failAction();
            }
            else
            {
                Debug.Log("onShowFailedCallback - failAction is null");
            }
        }

        public void onADCompleteCallback(string pStr)
        {
            Debug.Log("onADCompleteCallback");
        }

        public void onADClickCallback(string pStr)
        {
            Debug.Log("onADClickCallback");
        }

        /// <summary>
        /// Closing the ad is what counts as success here; onShowSuccessCallback and
        /// onADCompleteCallback do not call back.
        /// </summary>
        public void onADCloseCallback(string pStr)
        {
            Debug.Log("onADCloseCallback");


            // successAction stays stored after it runs; the next show call replaces it.
            if (successAction != null)
            {
                successAction();
            }
            else
            {
                Debug.Log("onADCloseCallback - failAction is null");
            }
        }

        public void onBannerLoadedCallback(string pStr)
        {
        }

        public void onBannerShowCallback(string pStr)
        {
            // With no listener set, the event is ignored without logging.
            if (bannerListener != null)
            {
                bannerListener.onBannerShow(pStr);
            }
        }

        public void onBannerCloseCallback(string pStr)
        {
            if (bannerListener != null)
            {
                bannerListener.onBannerClose(pStr);
            }
        }

        public void onBannerErrorCallback(string pStr)
        {
            if (bannerListener != null)
            {
                bannerListener.onBannerError(pStr);
            }
        }
    }
}

/*
 * Declares two callback contracts for a native ad SDK, each method taking one string. The first
 * covers ad show, completion, click and close plus banner load, show, close and error. The second
 * carries only banner show, close and error.
 */
namespace com.norriria.gameworks.plugin
{
    /// <summary>
    /// The native ad SDK's messages to the "GWADUnityMgr" object.
    /// </summary>
    public interface IGWADSDKCallback
    {
        void onShowSuccessCallback(string pStr);

        void onShowFailedCallback(string pStr);

        void onADCompleteCallback(string pStr);

        void onADClickCallback(string pStr);

        void onADCloseCallback(string pStr);

        void onBannerLoadedCallback(string pStr);

        void onBannerShowCallback(string pStr);

        void onBannerCloseCallback(string pStr);

        void onBannerErrorCallback(string pStr);
    }

    public interface IGWADSDKBannerCallback
    {
        void onBannerShow(string pStr);

        void onBannerClose(string pStr);

        void onBannerError(string pStr);
    }
}

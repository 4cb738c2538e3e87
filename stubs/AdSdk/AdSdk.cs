// Stand-in for the device's ad SDK behind the game's Android bridge (the UnityBridge class). It
// shows no ad: asked to show one, it answers on the next frame with the messages a device's SDK
// sends to the game's objects (UnityPlayer.UnitySendMessage): the game is paused, the ad is shown
// (a video also completes) and closed, and the game lives again.
using UnityEngine;

namespace AdSdk
{
    public static class UnityBridge
    {
        public const string ClassName = "com.norriria.gameworks_adsdk.gwadsdkunitybridge.UnityBridge";

        // The object that takes the ad's callbacks, and the one holding the game's ad template.
        private const string CallbackObject = "GWADUnityMgr";
        private const string TemplateObject = "GameAdManager";

        internal static void Call(string method)
        {
            bool video = method == "showVideoAd";
            if (!video && method != "showInterstitialAd" && method != "showInterstitialAdWithTimeInterval")
            {
                return;
            }
            Engine.AfterFrames(1, () =>
            {
                Send(TemplateObject, "SEND_GAME_PAUSE");
                Send(CallbackObject, "onShowSuccessCallback");
                if (video)
                {
                    Send(CallbackObject, "onADCompleteCallback");
                }
                Send(CallbackObject, "onADCloseCallback");
                Send(TemplateObject, "SEND_GAME_LIVE");
            });
        }

        private static void Send(string objectName, string method)
        {
            Engine.Log("ad sdk: " + objectName + "." + method);
            Engine.SendMessage(objectName, method, "");
        }
    }
}

using System;
using UnityEngine;
using com.norriria.gameworks;
using com.norriria.gameworks.plugin;

/// <summary>
/// Reward videos and interstitials for the game, handed on to the ad template of the platform:
/// the GWADSDK bridge on Android, the PC stub elsewhere.
/// </summary>
public class GameAdManager : SingletonMono<GameAdManager>
{
    /// <summary>
    /// Returns from the results between two interstitials.
    /// </summary>
    public static int InstCounter = 3;

    private GameworksAdTemplate template;

    private GameworksAdTemplate Template
    {
        get
        {
            if (template == null)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    template = gameObject.AddComponent<GameworksGWADSDKAndroid>();
                }
                else
                {
                    template = gameObject.AddComponent<GameworksAdPCStub>();
                }
                template.Init();
            }
            return template;
        }
    }

    public void ShowVideo(Action onComplete, Action onFail)
    {
        CustomDebug.log("[GameAdManager] ShowVideo");
        Template.ShowRewardAd(onComplete, onFail);
    }

    public bool getRewardOK()
    {
        return Template.IsVideoAdAvaliable();
    }

    public void ShowInterstitial()
    {
        CustomDebug.log("[GameAdManager] ShowInterstitial");
        Template.ShowInterstitialWithTimeInterval(null, null);
    }
}

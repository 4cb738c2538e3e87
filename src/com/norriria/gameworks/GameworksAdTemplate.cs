using System;
using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// 广告抽象模板: the ad network behind GameAdManager (the GWADSDK bridge on Android, the PC
    /// stub elsewhere).
    /// </summary>
    public abstract class GameworksAdTemplate : MonoBehaviour
    {
        public abstract void Init();

        public abstract void RequestBanner();

        public abstract void RequestInterstitial();

        public abstract void RequestReward();

        public abstract void ShowRewardAd(Action successCallback, Action failCallback);

        public abstract void ShowBanner();

        public abstract void HideBanner();

        public abstract void ShowInterstitial(Action successCallback, Action failCallback);

        public abstract void ShowInterstitialWithTimeInterval(Action successCallback, Action failCallback);

        public abstract void SetBannerListener(IGameworksAdBannerListener adBannerListener);

        public abstract void SetBannerLayout(GameworksAdBannerGravity gravity, int width, int height);

        public abstract bool IsVideoAdAvaliable();
    }

    public enum GameworksAdBannerGravity
    {
        TOP,
        BOTTOM,
    }

    /// <summary>
    /// Receives the banner's state; no ad template calls it yet.
    /// </summary>
    public interface IGameworksAdBannerListener
    {
    }
}

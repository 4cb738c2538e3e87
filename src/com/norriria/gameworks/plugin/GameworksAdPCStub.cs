/*
 * Stands in for a real ad backend on desktop builds. Every request, banner and listener method
 * does nothing, and each show call for interstitial or rewarded ads reports success at once by
 * calling its success callback synchronously, so game flow that waits on an ad continues
 * immediately.
 */
using System;
using UnityEngine;

namespace com.norriria.gameworks.plugin
{
    [DisallowMultipleComponent]
	public  class GameworksAdPCStub : GameworksAdTemplate
    {
		public override void Init()
		{
			Debug.LogWarning("[GameworksAdPCStub::Init] Init GameworksAdPCStub");
		}

        public override void RequestBanner()
        {
        }

        public override void RequestInterstitial()
        {
        }

        public override void RequestReward()
        {
        }

        /// <summary>
        /// The fail callback is never called; a null success callback is skipped, so the call then
        /// has no effect at all.
        /// </summary>
        public override void ShowRewardAd(Action successCallback, Action failCallback)
        {
            if (successCallback != null)
            {
                successCallback();
            }
        }

        public override void ShowBanner()
        {
        }

        public override void HideBanner()
        {
        }

        public override void ShowInterstitial(Action successCallback, Action failCallback)
        {
            if (successCallback != null)
            {
                successCallback();
            }
        }

        public override void ShowInterstitialWithTimeInterval(Action successCallback, Action failCallback)
        {
            if (successCallback != null)
            {
                successCallback();
            }
        }

        public override void SetBannerListener(IGameworksAdBannerListener adBannerListener)
        {
        }

        public override void SetBannerLayout(GameworksAdBannerGravity gravity, int width, int height)
        {
        }

        /// <summary>
        /// Reports a video ad as ready every time, so a caller that checks this first goes straight
        /// on to ShowRewardAd.
        /// </summary>
        public override bool IsVideoAdAvaliable()
        {
            return true;
        }
    }
}

/*
 * Routes the ad template's calls to the GWADSDK singleton. Init starts it once; banner show, hide
 * and placement are forwarded; interstitial and rewarded-video requests pass their success and
 * fail callbacks straight through to it. Two extra public methods switch the game's pause state on
 * and off through GameworksSystem.
 */
using System;
using UnityEngine;

namespace com.norriria.gameworks.plugin
{
    [DisallowMultipleComponent]
	public class GameworksGWADSDKAndroid : GameworksAdTemplate
	{
		/// <summary>
		/// Set as soon as Init first runs, before the SDK call, so later Init calls return early
		/// even if that initialization has not finished.
		/// </summary>
		private bool m_bInitialized;

        public override void Init()
        {
            InitAndroid();
        }

        public void SEND_GAME_PAUSE()
        {
            GameworksSystem.SetGamePauseActive(true);
        }

        public void SEND_GAME_LIVE()
        {
            GameworksSystem.SetGamePauseActive(false);
        }

        public override void SetBannerLayout(GameworksAdBannerGravity gravity, int width, int height)
        {
            // Any gravity other than TOP, including values outside the enum, maps to BOTTOM, so
            // BOTTOM is the fallback placement.
            GWADSDK.GWADBannerGravity aGravity = GWADSDK.GWADBannerGravity.BOTTOM;
            if (gravity == GameworksAdBannerGravity.BOTTOM)
                aGravity = GWADSDK.GWADBannerGravity.BOTTOM;
            else if (gravity == GameworksAdBannerGravity.TOP)
                aGravity = GWADSDK.GWADBannerGravity.TOP;
            else
                aGravity = GWADSDK.GWADBannerGravity.BOTTOM;

            GWADSDK.Instance.SetBannerLayoutGravity(aGravity);
        }



        public override void SetBannerListener(IGameworksAdBannerListener adBannerListener)
        {
        }

        public override void RequestInterstitial()
        {
        }

        public override void RequestBanner()
        {
        }

        public override void RequestReward()
        {
        }

        public override void ShowBanner()
        {
            GWADSDK.Instance.ShowBannerAd();
        }

        public override void HideBanner()
        {
            GWADSDK.Instance.HideBannerAd();
        }

        public override void ShowInterstitial(Action successCallback, Action failCallback)
        {
            // Callbacks are handed over unchanged; when and whether they run is decided by the
            // SDK, not here.
            GWADSDK.Instance.ShowInterstitialAd(successCallback, failCallback);
        }

        public override void ShowInterstitialWithTimeInterval(Action successCallback, Action failCallback)
        {
            GWADSDK.Instance.ShowInterstitialAdWithTimeInterval(successCallback, failCallback);
        }

        public override void ShowRewardAd(Action successCallback, Action failCallback)
        {
            GWADSDK.Instance.ShowVideoAd(successCallback, failCallback);
        }

        private void InitAndroid()
		{
			if (m_bInitialized) return;
			m_bInitialized = true;	// just set as initializing

            GWADSDK.Instance.Initialize();
        }

        public override bool IsVideoAdAvaliable()
        {
            return true;
        }
    }
}

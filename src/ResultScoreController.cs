/*
 * Runs the result screen as a chain of timed steps. Awake hides the home button and both Fukidashi
 * objects, then shifts both boards to local x 232. SetAndShowScore stores the results and slides
 * the boards back to x 0. Each later step adds a one-shot listener to the next controller's
 * myEvent and removes it when called, so the steps go in order: timing board, coin board, then
 * either the reward-ad offer or the CoinX3NoAd banner, and finally the home button. Results leave
 * through goHomeEvent, playAdEvent and noAdx3CoinEvent, and the static count paces interstitial
 * ads across home presses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using static UnityEngine.UI.Button;
using UnityEngine.Advertisements;


public class ResultScoreController : MonoBehaviour
{
    // UIObject
    private TimingBoardController timingBoardController;
    private CoinBoardController coinBoardController;
    private Button ButtonHome;
    private FukidashiController fukidashiController;
    private Image FukidashiNoAdx3Coin;

    // Data
    private List<string> hitTimingList;
    private int coinNum;
    private bool isWin;

    // Event
    public UnityEvent goHomeEvent = new UnityEvent();
    public UnityEvent playAdEvent = new UnityEvent();
    public UnityEvent noAdx3CoinEvent = new UnityEvent();


    private void Awake()
    {
        // UIObject
        timingBoardController = gameObject.transform.Find("TimingBoard").GetComponent<TimingBoardController>();
        coinBoardController = gameObject.transform.Find("CoinBoard").GetComponent<CoinBoardController>();
        ButtonHome = gameObject.transform.Find("ButtonHome").GetComponent<Button>();
        fukidashiController = gameObject.transform.Find("FukidashiAd").GetComponent<FukidashiController>();
        FukidashiNoAdx3Coin = gameObject.transform.Find("FukidashiNoAdx3Coin").GetComponent<Image>();
        FukidashiNoAdx3Coin.gameObject.SetActive(false);
        ButtonHome.gameObject.SetActive(false);
        fukidashiController.gameObject.SetActive(false);
        var timingBoardPos = timingBoardController.gameObject.transform.localPosition;
        // Only x changes and y and z are kept, so SetAndShowScore can slide each board back to 0
        // along x alone.
        timingBoardController.gameObject.transform.localPosition = new Vector3(232, timingBoardPos.y, timingBoardPos.z);
        var coinBoardPos = coinBoardController.gameObject.transform.localPosition;
        coinBoardController.gameObject.transform.localPosition = new Vector3(232, coinBoardPos.y, coinBoardPos.z);
    }

    public void SetAndShowScore(List<string> hTimingList, int cNum, bool iWin)
    {
        // Data
        this.hitTimingList = hTimingList;
        this.coinNum = cNum;
        this.isWin = iWin;

        // アニメーション
        timingBoardController.gameObject.transform.DOLocalMoveX(0, 0.3f).SetDelay(0);
        // The coin board starts 0.15s later and ends at 0.45s, after the timing board ends at
        // 0.3s, so OnShow runs once both boards are in place.
        coinBoardController.gameObject.transform.DOLocalMoveX(0, 0.3f).SetDelay(0.15f).OnComplete(OnShow);
    }

    private void OnShow()
    {
        // The listener is added before SetTiming, so it is already attached if the board raises
        // myEvent during that call.
        timingBoardController.myEvent.AddListener(OnSetTiming);
        timingBoardController.SetTiming(hitTimingList, isWin);
    }

    private void OnSetTiming()
    {
        CustomDebug.log("[ResultScoreController] OnSetTiming");
        // Removing the listener here keeps a later invocation of myEvent from restarting the coin
        // step.
        timingBoardController.myEvent.RemoveListener(OnSetTiming);
        coinBoardController.myEvent.AddListener(OnSetCoin);
        // The second argument is 0 here, while PlayAdCoinPlus passes coinNum in that place.
        coinBoardController.ShowCoin(coinNum, 0);
    }

    private void OnSetCoin()
    {
        CustomDebug.log("[ResultScoreController] OnSetCoin");
        coinBoardController.myEvent.RemoveListener(OnSetCoin);

        // SE
        SoundManager.Instance.PlaySE(SoundData.SE_UI_RESULT_COIN_DECIDE);

        // When CoinX3NoAd is anything but 1, the home button appears at once, with an optional ad
        // offer. When it is exactly 1, the banner plays first and the button comes after it.
        if (GameManager.Instance.ShopData.CoinX3NoAd != 1)
        {
            ButtonHome.gameObject.SetActive(true);
            var groupButtonHome = ButtonHome.gameObject.GetComponent<CanvasGroup>();
            groupButtonHome.alpha = 0;
            // Exactly one branch adds this listener, here or in OnHideNoAdx3Coin, and GoHome
            // removes it.
            ButtonHome.onClick.AddListener(GoHome);

            // フキダシ
            if (GameAdManager.Instance.getRewardOK() && coinNum > 0)
            {
                fukidashiController.gameObject.SetActive(true);
                var group = fukidashiController.gameObject.GetComponent<CanvasGroup>();
                group.alpha = 0;
                group.DOFade(1, 0.25f).SetDelay(0.15f);
                var localPos = fukidashiController.gameObject.transform.localPosition;
                // The offer starts 10 units lower and rises back to its layout y over 0.25s while
                // it fades in.
                fukidashiController.gameObject.transform.localPosition = new Vector3(localPos.x, localPos.y - 10, localPos.z); ;
                fukidashiController.gameObject.transform.DOLocalMoveY(localPos.y, 0.25f).SetDelay(0);
                fukidashiController.myEvent.AddListener(PlayAd);
                fukidashiController.ShowFukidashi();
            }
            else
            {
                var localPos = ButtonHome.gameObject.transform.localPosition;
                ButtonHome.gameObject.transform.localPosition = new Vector3(0, localPos.y, localPos.z);
            }
            groupButtonHome.DOFade(1, 0.25f);
        }
        else
        {
            FukidashiNoAdx3Coin.gameObject.SetActive(true);
            var groupFukidashi = FukidashiNoAdx3Coin.gameObject.GetComponent<CanvasGroup>();
            groupFukidashi.alpha = 0;
            groupFukidashi.DOFade(1, 0.25f).SetDelay(0.15f);
            var localPos = FukidashiNoAdx3Coin.gameObject.transform.localPosition;
            FukidashiNoAdx3Coin.gameObject.transform.localPosition = new Vector3(localPos.x, localPos.y - 10, localPos.z); ;
            // The banner fades in from 0.15s to 0.4s and rises from 0.3s to 0.55s, and
            // OnShowNoAdx3Coin runs after the rise.
            FukidashiNoAdx3Coin.gameObject.transform.DOLocalMoveY(localPos.y, 0.25f).SetDelay(0.3f).OnComplete(OnShowNoAdx3Coin);
        }
    }

    private void OnShowNoAdx3Coin()
    {
        noAdx3CoinEvent.Invoke();

        var localPos = FukidashiNoAdx3Coin.gameObject.transform.localPosition;
        // The banner holds for 0.75s, then drifts up 5 units and fades out over 0.25s. The fade's
        // completion brings in the home button.
        FukidashiNoAdx3Coin.gameObject.transform.DOLocalMoveY(localPos.y + 5, 0.25f).SetDelay(0.75f);
        FukidashiNoAdx3Coin.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.25f).SetDelay(0.75f).OnComplete(OnHideNoAdx3Coin);
    }

    private void OnHideNoAdx3Coin()
    {
        ButtonHome.gameObject.SetActive(true);
        var groupButtonHome = ButtonHome.gameObject.GetComponent<CanvasGroup>();
        groupButtonHome.alpha = 0;
        ButtonHome.onClick.AddListener(GoHome);

        var localPos = ButtonHome.gameObject.transform.localPosition;
        ButtonHome.gameObject.transform.localPosition = new Vector3(0, localPos.y, localPos.z);
        groupButtonHome.DOFade(1, 0.25f).SetDelay(0.2f);
    }

    // 広告再生
    private void PlayAd()
    {
        CustomDebug.log("[ResultScoreController] PlayAd");
        // PlayAd is detached while the video is pending, so further myEvent invocations do
        // nothing. The failure callback adds it back so the offer can be used again.
        fukidashiController.myEvent.RemoveListener(PlayAd);
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);

        // 広告再生時にAnalyticsイベント発行
        GameManager.Instance.AnalyticsAdCoin();

        GameAdManager.Instance.ShowVideo(() =>
        {
            CustomDebug.log("[ResultScoreController] 広告最後まで完了");
            fukidashiController.HideFukidashi();
            var localPos = ButtonHome.gameObject.transform.localPosition;
            // After a completed video the offer is hidden, so the home button moves to x 0, as in
            // the no-offer layout.
            ButtonHome.gameObject.transform.localPosition = new Vector3(0, localPos.y, localPos.z);
            playAdEvent.Invoke();
        },() => {
            CustomDebug.log("[ResultScoreRevengeController] 広告再生失敗");
            fukidashiController.myEvent.AddListener(PlayAd);
        }
        );
   }

    //広告開始。
    public void OnUnityAdsDidStart(string placementId)
    {
        CustomDebug.log("[ResultScoreController] OnUnityAdsDidStart");
    }

    //広告準備完了。
    public void OnUnityAdsReady(string placementId)
    {
        CustomDebug.log("[ResultScoreController] OnUnityAdsReady");
    }

    //広告エラー。
    public void OnUnityAdsDidError(string message)
    {
        CustomDebug.log("[ResultScoreController] OnUnityAdsDidError");
    }

    public void PlayAdCoinPlus(int plusCoinNum)
    {
        // The extra coins go to the coin board along with the stored coinNum.
        coinBoardController.ShowCoin(plusCoinNum, coinNum);
    }

    private void GoHome()
    {
        ButtonHome.onClick.RemoveListener(GoHome);
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_DECIDE);
        // This also detaches PlayAd when the offer was shown but never used.
        fukidashiController.myEvent.RemoveListener(PlayAd);

        goHomeEvent.Invoke();
        // count is static, so it is shared by every instance. With InstCounter 3, the first two
        // presses show nothing, and the third shows an interstitial and resets count to 0.
        count++;
        if (GameAdManager.InstCounter==count)
        {
            //インステ再生
            GameAdManager.Instance.ShowInterstitial();
            count = 0;
        }
    }

    public static int count = 0;
}

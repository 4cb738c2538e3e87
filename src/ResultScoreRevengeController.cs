/*
 * Runs the result screen as one chain of animations, each step starting when the previous board
 * reports that it has finished. Awake looks up the child boards by name, hides the badge, buttons
 * and balloons, and stores each board's local position before pushing it off to the side.
 * SetAndShowScore slides the boards back in one after another. It then fills in the timing board,
 * max combo, UFO damage, bat damage, score, an optional high-score badge and the coin total, in
 * that order. OnSetCoin then chooses between the ad balloon path and the no-ad tripled-coin
 * balloon path, and either path ends by showing the home button.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using com.norriria.gameworks;

public class ResultScoreRevengeController : MonoBehaviour
{
    /// <summary>
    /// Each board raises its own myEvent when its count-up is done. The methods below use that
    /// event to advance the chain.
    /// </summary>
    private TimingBoardRevengeController timingBoard; // ボールカウンター
    private CoinBoardController MaxCombo; //獲得コインボート（MaxCombo...）
    private CoinBoardController UfoDamage;
    private CoinBoardController BatDamage;
    private ScoreRevengeController ScoreBoard;//獲得スコアボード
    private Image HighScore;//NEW RECORD
    private Image Line;
    private CoinBoardController coinBoardController;
    private Button ButtonHome;

    private FukidashiController fukidashiController;
    private Image FukidashiNoAdx3Coin; //ふきだし（広告非表示中３倍コイン）

    /// <summary>
    /// These hold the resting local positions captured in Awake. SetAndShowScore tweens each
    /// board's x back to its stored value, except the coin board, which it tweens to x = 0.
    /// </summary>
    private Vector3 tPos;
    private Vector3 mPos;
    private Vector3 uPos;
    private Vector3 bPos;
    private Vector3 sPos;
    private Vector3 lPos;
    private Vector3 cPos;

    /// <summary>
    /// goHomeEvent fires on a home button click. playAdEvent fires after a reward video completes.
    /// noAdx3CoinEvent fires once the tripled-coin balloon has finished appearing.
    /// </summary>
    public UnityEvent goHomeEvent = new UnityEvent();
    public UnityEvent playAdEvent = new UnityEvent();
    public UnityEvent noAdx3CoinEvent = new UnityEvent();

    private RevengeScoreData scoreData; // スコアデータ
    /// <summary>
    /// When this is true, OnSetScore shows the animated high-score badge before the coin count.
    /// </summary>
    private bool isUpdateScore; //スコアの更新有無
    /// <summary>
    /// Each Find must match a child name exactly, or GetComponent is called on null and Awake stops
    /// with an exception.
    /// </summary>
    private void Awake()
    {
        timingBoard = gameObject.transform.Find("TimingBoard").GetComponent<TimingBoardRevengeController>();
        MaxCombo = gameObject.transform.Find("MaxCombo").GetComponent<CoinBoardController>();
        UfoDamage = gameObject.transform.Find("UfoDamage").GetComponent<CoinBoardController>();
        BatDamage = gameObject.transform.Find("BatDamage").GetComponent<CoinBoardController>();
        ScoreBoard = gameObject.transform.Find("ScoreBoard").GetComponent<ScoreRevengeController>();
        HighScore = gameObject.transform.Find("HighScore").GetComponent<Image>();
        Line = gameObject.transform.Find("LineCoin").GetComponent<Image>();
        coinBoardController = gameObject.transform.Find("CoinBoard").GetComponent<CoinBoardController>();
        ButtonHome = gameObject.transform.Find("ButtonHome").GetComponent<Button>();
        fukidashiController = gameObject.transform.Find("FukidashiAd").GetComponent<FukidashiController>();
        FukidashiNoAdx3Coin = gameObject.transform.Find("FukidashiNoAdx3Coin").GetComponent<Image>();
        // These objects stay hidden until OnSetScore or OnSetCoin decides which of them to reveal.
        FukidashiNoAdx3Coin.gameObject.SetActive(false);

        HighScore.gameObject.SetActive(false);
        ButtonHome.gameObject.SetActive(false);
        fukidashiController.gameObject.SetActive(false);

        // Each board keeps its y and z but gets a fixed off-side x, such as 256 here.
        // SetAndShowScore later slides it back from there.
        tPos = timingBoard.gameObject.transform.localPosition;
        timingBoard.gameObject.transform.localPosition = new Vector3(256, tPos.y, tPos.z);

        mPos = MaxCombo.gameObject.transform.localPosition;
        MaxCombo.gameObject.transform.localPosition = new Vector3(305, mPos.y, mPos.z);

        uPos = UfoDamage.gameObject.transform.localPosition;
        UfoDamage.gameObject.transform.localPosition = new Vector3(305, uPos.y, uPos.z);

        bPos = BatDamage.gameObject.transform.localPosition;
        BatDamage.gameObject.transform.localPosition = new Vector3(305, bPos.y, bPos.z);

        sPos = ScoreBoard.gameObject.transform.localPosition;
        ScoreBoard.gameObject.transform.localPosition = new Vector3(242, sPos.y, sPos.z);

        lPos = Line.gameObject.transform.localPosition;
        Line.gameObject.transform.localPosition = new Vector3(256, lPos.y, lPos.z);

        cPos = coinBoardController.gameObject.transform.localPosition;
        coinBoardController.gameObject.transform.localPosition = new Vector3(232, cPos.y, cPos.z);
    }

    /// <summary>
    /// This must run after Awake, because it relies on the stored positions and the found children.
    /// The two arguments are kept for the whole chain to use.
    /// </summary>
    public void SetAndShowScore(RevengeScoreData rScoreData, bool isUpdate)
    {
        CustomDebug.log("[ResultScoreRevengeController] SetAndShowScore / scoreData = " + rScoreData);

        scoreData = rScoreData;
        isUpdateScore = isUpdate;

        // Every slide lasts 0.3 s and each starts 0.1 s after the one before. The coin board
        // starts at 0.7 s and lands at 1.0 s.
        timingBoard.gameObject.transform.DOLocalMoveX(tPos.x, 0.3f).SetDelay(0.1f);
        MaxCombo.gameObject.transform.DOLocalMoveX(mPos.x, 0.3f).SetDelay(0.2f);
        UfoDamage.gameObject.transform.DOLocalMoveX(uPos.x, 0.3f).SetDelay(0.3f);
        BatDamage.gameObject.transform.DOLocalMoveX(bPos.x, 0.3f).SetDelay(0.4f);
        ScoreBoard.gameObject.transform.DOLocalMoveX(sPos.x, 0.3f).SetDelay(0.5f);
        Line.gameObject.transform.DOLocalMoveX(lPos.x, 0.3f).SetDelay(0.6f);
        // Only the last slide has a completion callback, so the number sequence begins once every
        // board is in place.
        coinBoardController.gameObject.transform.DOLocalMoveX(0, 0.3f).SetDelay(0.7f).OnComplete(delegate ()
        {
            OnShow();
        });
    }

    private void OnShow()
    {
        CustomDebug.log("[ResultScoreRevengeController] OnShow");

        // Clearing the event first leaves exactly one listener, so a board that fires again cannot
        // start the chain twice.
        timingBoard.myEvent.RemoveAllListeners();
        timingBoard.myEvent.AddListener(OnSetTiming);
        timingBoard.SetTiming(
            scoreData.AllBall,
            scoreData.Special,
            scoreData.Perfect,
            scoreData.Great,
            scoreData.Good,
            scoreData.Bad);
    }

    private void OnSetTiming()
    {
        CustomDebug.log("[ResultScoreRevengeController] OnSetTiming");

        // The listener is removed once it has run, so the timing board's event cannot advance the
        // chain again.
        timingBoard.myEvent.RemoveAllListeners();
        StartCoroutine(SetMaxCombo());
    }

    private IEnumerator SetMaxCombo()
    {
        // Each board waits a 0.3 s pause before it starts counting, which separates the count-ups
        // on screen.
        yield return new WaitForSeconds(0.3f);

        MaxCombo.myEvent.RemoveAllListeners();
        MaxCombo.myEvent.AddListener(OnSetMaxCombo);
        MaxCombo.ShowCoin(scoreData.MaxCombo, 0);
    }

    private void OnSetMaxCombo()
    {
        CustomDebug.log("[ResultScoreRevengeController] OnSetMaxCombo");

        MaxCombo.myEvent.RemoveAllListeners();
        StartCoroutine(SetUfoDamage());
    }

    private IEnumerator SetUfoDamage()
    {
        yield return new WaitForSeconds(0.3f);

        UfoDamage.myEvent.RemoveAllListeners();
        UfoDamage.myEvent.AddListener(OnSetUfoDamage);
        UfoDamage.ShowCoin(scoreData.UfoDamage, 0);
    }

    private void OnSetUfoDamage()
    {
        CustomDebug.log("[ResultScoreRevengeController] OnSetUfoDamage");

        UfoDamage.myEvent.RemoveAllListeners();
        StartCoroutine(SetBatDamage());
    }

    private IEnumerator SetBatDamage()
    {
        yield return new WaitForSeconds(0.3f);

        BatDamage.myEvent.RemoveAllListeners();
        BatDamage.myEvent.AddListener(OnSetBatDamage);
        BatDamage.ShowCoin(scoreData.BatDamage, 0);
    }

    private void OnSetBatDamage()
    {
        CustomDebug.log("[ResultScoreRevengeController] OnSetBatDamage");

        BatDamage.myEvent.RemoveAllListeners();
        StartCoroutine(SetScore());
    }


    private IEnumerator SetScore()
    {
        yield return new WaitForSeconds(0.3f);

        ScoreBoard.myEvent.RemoveAllListeners();
        ScoreBoard.myEvent.AddListener(OnSetScore);
        ScoreBoard.ShowScore(scoreData.Score);
    }

    private void OnSetScore()
    {
        // Without a new record, the chain goes straight to the coin count.
        if (isUpdateScore == true)
        {
            HighScore.gameObject.SetActive(true);

            // The badge starts fully transparent at double size, fades in over 0.2 s and springs
            // down to normal scale with OutBack over 0.5 s. The coin count waits for the scale
            // tween to finish.
            Color alpha = HighScore.color;
            alpha.a = 0f;
            HighScore.color = alpha;
            HighScore.DOFade(1, 0.2f);

            RectTransform scRect = HighScore.gameObject.GetComponent<RectTransform>();
            scRect.localScale = new Vector3(2f, 2f, 0f);
            scRect.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(delegate ()
            {
                ShowCoin();
            });
            // The sound plays at the start of the badge animation, not when it ends.
            SoundManager.Instance.PlaySE(SoundData.SE_UI_RESULT_HIGHSCORE);
        }
        else
        {
            ShowCoin();
        }
    }

    private void ShowCoin()
    {
        // This is the same clear-then-add pattern, so OnSetCoin is the only handler for this coin
        // count.
        coinBoardController.myEvent.RemoveAllListeners();
        coinBoardController.myEvent.AddListener(OnSetCoin);
        coinBoardController.ShowCoin(scoreData.Coin, 0);
    }

    // コイン獲得演出終了
    private void OnSetCoin()
    {
        CustomDebug.log("[ResultScoreRevengeController] OnSetCoin");
        // OnSetCoin removes itself, so a later completion of the coin board, for example after
        // PlayAdCoinPlus, does not run this branch again.
        coinBoardController.myEvent.RemoveListener(OnSetCoin);

        SoundManager.Instance.PlaySE(SoundData.SE_UI_RESULT_COIN_DECIDE);

        //コインX3広告非表示
        if (SingletonMonoBehaviour<GameManager>.Instance.ShopData.CoinX3NoAd != 1)
        {
            // HOMEボタンを表示

            ButtonHome.gameObject.SetActive(true);
            // This path runs when the shop flag CoinX3NoAd is anything other than 1. The button is
            // switched on but made invisible, and each sub-branch below fades it in.
            CanvasGroup buttonHomeGroup = ButtonHome.gameObject.GetComponent<CanvasGroup>();
            buttonHomeGroup.alpha = 0f;

            // GoHome removes this listener on its first click, so a single click cannot trigger it
            // twice.
            ButtonHome.onClick.AddListener(GoHome);

            // 動画再生可能な場合は広告ふきだしを表示する
            if (GameAdManager.Instance.getRewardOK() == true && scoreData.Coin > 0)
            {
                // ふきだし表示
                fukidashiController.gameObject.SetActive(true);
                // The ad balloon appears only when a reward video is ready and at least one coin
                // was earned. A result of 0 coins takes the else branch.
                CanvasGroup ButtonHomeGroup = ButtonHome.gameObject.GetComponent<CanvasGroup>();
                ButtonHomeGroup.alpha = 0f;
                ButtonHomeGroup.DOFade(1, 0.25f).SetDelay(0.15f);
                Vector3 pos = fukidashiController.gameObject.transform.localPosition;
                // The balloon starts 10 units lower and rises back to its stored y over 0.25 s.
                fukidashiController.gameObject.transform.localPosition = new Vector3(pos.x, pos.y - 10, pos.z);
                fukidashiController.gameObject.transform.DOLocalMoveY(pos.y, 0.25f).SetDelay(0f);

                // A tap on the balloon raises its myEvent, which starts PlayAd.
                fukidashiController.myEvent.AddListener(PlayAd);
                fukidashiController.ShowFukidashi(false);
                buttonHomeGroup.DOFade(1, 0.25f).SetDelay(0f);
            }
            else
            {
                // HOMEボタンフェードイン
                CanvasGroup ButtonHomeGroup = ButtonHome.gameObject.GetComponent<CanvasGroup>();
                // With no balloon showing, the button is moved to x = 0 before its 0.25 s fade-in.
                Vector3 buttonPos = ButtonHome.gameObject.transform.localPosition;
                ButtonHome.gameObject.transform.localPosition = new Vector3(0, buttonPos.y, buttonPos.z);
                ButtonHomeGroup.DOFade(1, 0.25f).SetDelay(0f);
            }
        }
        else
        {
            //　コイン3倍ふきだしを表示
            FukidashiNoAdx3Coin.gameObject.SetActive(true);
            // This path runs when CoinX3NoAd is 1. The balloon fades in after 0.15 s and rises 10
            // units after 0.3 s, and the rise's completion runs OnShowNoAdx3Coin.
            CanvasGroup NoAdFukidashiGroup = FukidashiNoAdx3Coin.gameObject.GetComponent<CanvasGroup>();
            NoAdFukidashiGroup.alpha = 0f;
            NoAdFukidashiGroup.DOFade(1, 0.25f).SetDelay(0.15f);
            Vector3 pos = FukidashiNoAdx3Coin.gameObject.transform.localPosition;
            FukidashiNoAdx3Coin.gameObject.transform.localPosition = new Vector3(pos.x, pos.y - 10, pos.z);
            FukidashiNoAdx3Coin.gameObject.transform.DOLocalMoveY(pos.y, 0.25f).SetDelay(0.3f).OnComplete(delegate ()
            {
                OnShowNoAdx3Coin();
            });
        }
    }

    //コイン３倍ふきだしが表示されたとき
    private void OnShowNoAdx3Coin()
    {
        // Listeners are told first, and after that the balloon stays on screen for 0.75 s.
        noAdx3CoinEvent.Invoke();

        Vector3 noAdPos = FukidashiNoAdx3Coin.gameObject.transform.localPosition;
        // The balloon drifts up 5 units and fades to 0 at the same moment, and the end of the fade
        // brings in the home button.
        FukidashiNoAdx3Coin.gameObject.transform.DOLocalMoveY(noAdPos.y + 5f, 0.25f).SetDelay(0.75f);
        CanvasGroup NoAdFukidashiGroup = FukidashiNoAdx3Coin.gameObject.GetComponent<CanvasGroup>();
        NoAdFukidashiGroup.DOFade(0, 0.25f).SetDelay(0.75f).OnComplete(delegate ()
        {
            OnHideNoAdx3Coin();
        });
    }

    // コイン３倍ふきだしフェードアウト時
    private void OnHideNoAdx3Coin()
    {
        // The home button appears only after the balloon is gone. It gets the same hidden start,
        // GoHome listener and x = 0 placement as the path with no ad, plus a 0.2 s delay.
        ButtonHome.gameObject.SetActive(true);
        CanvasGroup buttonHomeGroup = ButtonHome.gameObject.GetComponent<CanvasGroup>();
        buttonHomeGroup.alpha = 0f;
        ButtonHome.onClick.AddListener(GoHome);

        Vector3 buttonPos = ButtonHome.gameObject.transform.localPosition;
        ButtonHome.gameObject.transform.localPosition = new Vector3(0, buttonPos.y, buttonPos.z);
        buttonHomeGroup.DOFade(1, 0.25f).SetDelay(0.2f);
    }

    private void PlayAd()
    {
        CustomDebug.log("[ResultScoreController] PlayAd");
        // PlayAd is detached right away, so further balloon taps do nothing while the video is
        // pending.
        fukidashiController.myEvent.RemoveListener(PlayAd);

        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);

        // アナリティクス
        GameManager.Instance.AnalyticsAdCoin();

        // The first delegate runs when the video completes. It hides the balloon, moves the home
        // button to x = 0 and raises playAdEvent. The second delegate runs when playback fails and
        // re-attaches PlayAd so the player can try again.
        GameAdManager.Instance.ShowVideo(
            delegate ()
            {
                CustomDebug.log("[ResultScoreController] 広告最後まで完了");
                fukidashiController.HideFukidashi();
                Vector3 buttonPos = ButtonHome.gameObject.transform.localPosition;
                ButtonHome.gameObject.transform.localPosition = new Vector3(0, buttonPos.y, buttonPos.z);
                playAdEvent.Invoke();
            },
            delegate ()
            {
                CustomDebug.log("[ResultScoreRevengeController] 広告再生失敗");
                fukidashiController.myEvent.AddListener(PlayAd);
            }
        );
    }

    /// <summary>
    /// ASDKイベント
    /// 動画再生開始時
    /// </summary>
    /// <param name="placementId"></param>
    public void OnUnityAdsDidStart(string placementId)
    {
        // This handler and the two ad handlers below only write a log line and change no state.
        CustomDebug.log("[ResultScoreRevengeController] OnUnityAdsDidStart");
    }

    /// <summary>
    /// ASDKイベント
    /// 動画再生準備完了時
    /// </summary>
    /// <param name="placementId"></param>
    public void OnUnityAdsReady(string placementId)
    {
        CustomDebug.log("[ResultScoreRevengeController] OnUnityAdsReady");
    }

    /// <summary>
    /// ASDKイベント
    /// エラー時
    /// </summary>
    /// <param name="message"></param>
    public void OnUnityAdsDidError(string message)
    {
        CustomDebug.log("[ResultScoreRevengeController] OnUnityAdsDidError");
    }

    /// <summary>
    /// scoreData is read here, so this must only be called after SetAndShowScore has stored it.
    /// </summary>
    public void PlayAdCoinPlus(int plusCoinNum)
    {
        coinBoardController.ShowCoin(plusCoinNum, scoreData.Coin);
    }

    private void GoHome()
    {
        // Both listeners are removed before goHomeEvent fires, so neither the button nor the
        // balloon reacts again after leaving.
        ButtonHome.onClick.RemoveListener(GoHome);
        fukidashiController.myEvent.RemoveListener(PlayAd);

        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_DECIDE);

        goHomeEvent.Invoke();
    }
}

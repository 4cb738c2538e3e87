/*
 * Manages the game's popup windows and the dark backdrop behind them. Awake finds each window
 * under this object's transform by child name, Start hides them all, and public Open methods show
 * one with DOTween fade and scale animations and an open sound. Each cycle runs the same way: Open
 * clears and re-registers the window's UnityEvent listeners, fills in its content and animates it
 * in; Close clears those listeners and animates it out; and the tween's completion callback
 * deactivates the objects and, on most paths, raises one of this class's events. Listeners of
 * EventOnGetClick and EventOnSetName read currentMissionNum and currentNickName, the ranking,
 * name-entry and loading views can keep the backdrop up between them through an isStillBlack flag,
 * and Update turns the Android back key into the quit flow.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using DG.Tweening;

/// <summary>
/// ウィンドウ画面コントローラ
/// </summary>
public class WindowUiController : MonoBehaviour
{
	/// <summary>
	/// ボタン押した時のイベント
	/// </summary>
	public UnityEvent EventOnGetClick = new UnityEvent();
	
	
	/// <summary>
	/// 閉じた時のイベント
	/// </summary>
	public UnityEvent EventOnClose = new UnityEvent();
	
	/// <summary>
	/// はい押した時のイベント
	/// </summary>
	public UnityEvent EventOnYes = new UnityEvent();
	
	
	/// <summary>
	/// 名前とか決めた時のイベント
	/// </summary>
	public UnityEvent EventOnSetName = new UnityEvent();
	
	/// <summary>
	/// 名前を変える時のイベント
	/// </summary>
	public UnityEvent EventOnRename = new UnityEvent();
	
	
	
	
	
	/// <summary>
	/// 背景の暗幕
	/// </summary>
	Image BlackAlpha;
	
	/// <summary>
	/// ミッションウィンドウ
	/// </summary>
	WindowMissionController WindowMission;
	
	
	/// <summary>
	/// 設定ウィンドウ
	/// </summary>
	WindowSettingController WindowSetting;
	
	/// <summary>
	/// レビューのお願いウィンドウ
	/// </summary>
	WindowRategameController WindowRategame;
	
	/// <summary>
	/// おめでとうウィンドウ
	/// </summary>
	WindowRategameController WindowCongratulations;
	
	
	/// <summary>
	/// ゲームをやり直すウィンドウ
	/// </summary>
	WindowNoticeController WindowRestart;
	
	/// <summary>
	/// ゲームを終了するウィンドウ
	/// </summary>
	WindowNoticeController WindowQuit;
	
	
	
	/// <summary>
	/// ありがとうウィンドウ
	/// </summary>
	WIndowThankyouShopController WindowThankyouShop;
	
	
	/// <summary>
	/// ランキングウィンドウ
	/// </summary>
	WindowRanking WindowRanking;
	
	/// <summary>
	/// ランキングの名前設定ウィンドウ
	/// </summary>
	WindowRankingSetName WindowRankingSetName;
	
	
	/// <summary>
	/// ローディング
	/// </summary>
	SimpleAnimation loadingAnimation;

	/// <summary>
	/// エラーウィンドウ
	/// </summary>
	WindowError WindowError;
	
	
	
	
	/// <summary>
	/// いまミッションウィンドウで開いているミッションのナンバー
	/// </summary>
	public int currentMissionNum;
	
	
	/// <summary>
	/// いまランキングウィンドウで扱ってるユーザーの名前
	/// </summary>
	public string currentNickName;




	
	/// <summary>
	/// いまゲームを終了しようとしてるかどうか
	/// </summary>
	bool isQuitShow = false;
	
	
	
	
	//
	//--------------------------------------------------
	//
	
	//----------------------------------
	//Launch初期化
	
	void Awake()
	{
		// Awake runs before Start, so every window reference below is already resolved when Start
		// hides them and when any Open method is first called.
		CustomDebug.log("[WindowUiController] Awake");
		
		// Transform.Find with a plain name searches only direct children, so each window must be
		// an immediate child with exactly this name; if one is missing, Find returns null and the
		// chained GetComponent call throws, stopping the rest of Awake.
		BlackAlpha = gameObject.transform.Find("BlackAlpha").GetComponent<Image>();
		
		WindowMission = gameObject.transform.Find("WindowMission").GetComponent<WindowMissionController>();
		
		WindowSetting = gameObject.transform.Find("WindowSetting").GetComponent<WindowSettingController>();
		
		// The review window and the congratulations window use the same component type and are
		// told apart only by the child object each one was found on.
		WindowRategame = gameObject.transform.Find("WindowRateGame").GetComponent<WindowRategameController>();
		WindowCongratulations = gameObject.transform.Find("WindowCongratulations").GetComponent<WindowRategameController>();
		
		// Restart and quit both use the notice component, and each exposes EventClose and
		// EventYes, which the matching Open methods wire to different handlers.
		WindowRestart = gameObject.transform.Find("WindowRestart").GetComponent<WindowNoticeController>();
		WindowQuit = gameObject.transform.Find("WindowQuit").GetComponent<WindowNoticeController>();
		
		WindowThankyouShop = gameObject.transform.Find("WindowThankyouShop").GetComponent<WIndowThankyouShopController>();
		
		WindowRanking = gameObject.transform.Find("WindowRanking").GetComponent<WindowRanking>();
		WindowRankingSetName = gameObject.transform.Find("WindowRankingSetName").GetComponent<WindowRankingSetName>();
		
		WindowError = gameObject.transform.Find("WindowError").GetComponent<WindowError>();
		
		// Only the GameObject and its CanvasGroup are used from this component here; showing or
		// hiding the loading view is just activating or deactivating the object.
		loadingAnimation = gameObject.transform.Find("Loading").GetComponent<SimpleAnimation>();
	}
	
	// Use this for initialization
	void Start () 
	{
        //各ウィンドウをオフにしておく
        BlackAlpha.gameObject.SetActive(false);
        // Start runs after Awake, so each reference exists by now, and every window begins
        // inactive; each Open method therefore activates its window before it animates it.
        WindowMission.gameObject.SetActive(false);

        WindowSetting.gameObject.SetActive(false);
        WindowRategame.gameObject.SetActive(false);
        WindowCongratulations.gameObject.SetActive(false);

        WindowRestart.gameObject.SetActive(false);
        WindowQuit.gameObject.SetActive(false);

        WindowThankyouShop.gameObject.SetActive(false);

        WindowRanking.gameObject.SetActive(false);
        WindowRankingSetName.gameObject.SetActive(false);

        // The loading view is hidden like the windows; ShowLoading and HideLoading switch it on
        // and off.
        loadingAnimation.gameObject.SetActive(false);

        // The error window starts hidden too, and unlike the other windows its Open method does
        // not touch the backdrop.
        WindowError.gameObject.SetActive(false);
    }
	
	
    //----------------------------------
    //演出

    //ミッション

    /// <summary>
    /// ミッションウィンドウを開く
    /// </summary>
    public void OpenWindowMission(int starAllNum,List<int> StateList,List<MissionMasterData> DataList)
    {
        //背景の暗幕も開く
        BlackAlpha.gameObject.SetActive(true);

        // The backdrop needs a CanvasGroup on the same object as its Image; it is fetched again on
        // each call rather than cached.
        var BlackAlphaCanvasGroup = BlackAlpha.gameObject.GetComponent<CanvasGroup>();

        // The alpha is reset to 0 before the 0.5 second fade to 1, so the backdrop fades in from
        // transparent even if an earlier fade left it partly visible.
        BlackAlphaCanvasGroup.alpha = 0.0F;
        BlackAlphaCanvasGroup.DOFade(1.0F, 0.5F);


        WindowMission.gameObject.SetActive(true);
        //いったん登録済みのイベントを全部解除する
        WindowMission.EventClose.RemoveAllListeners();
        // UnityEvent.AddListener does not skip duplicates, so clearing first keeps exactly one
        // handler per event; without it, the second open would register CloseWindowMission twice
        // and run the close sequence twice on one tap.
        WindowMission.EventOnGetClick.RemoveAllListeners();

        //イベントを登録する
        WindowMission.EventClose.AddListener(CloseWindowMission);
        // A tap on the get button goes to OnGetClickWindowMission and leaves the window open.
        WindowMission.EventOnGetClick.AddListener(OnGetClickWindowMission);

        //ミッションデータ設定
        WindowMission.SetMissionWindow(starAllNum, StateList,DataList);

        // The window's content fades from 0 to 1 over 0.3 seconds, which is faster than the 0.5
        // second scale below, so it is fully visible before the pop-in ends.
        var _et_CanvasGroup = WindowMission.GetComponent<CanvasGroup>();
        _et_CanvasGroup.alpha = 0.0F;
        _et_CanvasGroup.DOFade(1.0F,0.3F );

        var _et_Transform = WindowMission.GetComponent<RectTransform>();
        // The scale starts at half size with z kept at 1; Ease.OutBack goes a little past 1 and
        // then settles, which gives the pop-in effect.
        _et_Transform.localScale = new Vector3(0.5F,0.5F,1.0F);
        _et_Transform.DOScale(Vector3.one,0.5F).SetEase(Ease.OutBack);

        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_OPEN);
    }

    /// <summary>
    /// ミッションウィンドウを閉じる
    /// </summary>
    void CloseWindowMission()
    {
        // Closing begins with the window's own close event and ends about 0.5 seconds later in
        // OnCloseWindowMission.
        CustomDebug.log("[WindowUiController] CloseWindowMission");

        //いったん登録済みのイベントを全部解除する
        WindowMission.EventClose.RemoveAllListeners();
        // The listeners are cleared before the animation starts, so a second close tap, or a get
        // tap, during the 0.5 second tween no longer reaches this class.
        WindowMission.EventOnGetClick.RemoveAllListeners();


        //背景の暗幕を閉じる
        BlackAlpha.gameObject.GetComponent<CanvasGroup>().DOFade(0.0F, 0.5F);



        // The window fades to 0 over 0.5 seconds while the backdrop fades over the same time.
        var _et_CanvasGroup = WindowMission.GetComponent<CanvasGroup>();
        _et_CanvasGroup.DOFade(0.0F, 0.5F);


        var _et_Transform = WindowMission.GetComponent<RectTransform>();
        // The completion callback is attached to the scale tween, which lasts the same 0.5 seconds
        // as both fades, so the objects are deactivated only after all three animations have
        // reached their end values.
        var _endScale = new Vector3(0.5F,0.5F,1.0F);
        _et_Transform.DOScale(_endScale, 0.5F).SetEase(Ease.OutBack).OnComplete(OnCloseWindowMission);


        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_CLOSE);
    }

    /// <summary>
    /// ミッションウィンドウを閉じた時に呼ばれる
    /// </summary>
    void OnCloseWindowMission()
    {
        //表示リストを削除する
        WindowMission.OnHide();

        // The backdrop and the window are deactivated before EventOnClose is raised, so listeners
        // see both already hidden.
        BlackAlpha.gameObject.SetActive(false);
        WindowMission.gameObject.SetActive(false);

        //相手に終了を伝える
        EventOnClose.Invoke();
    }

    /// <summary>
    /// Handles the mission window's get button: it copies the chosen mission number and raises
    /// EventOnGetClick, while the mission window stays open and keeps its listeners.
    /// </summary>
    void OnGetClickWindowMission()
    {
        CustomDebug.log("[WindowUiController] OnGetClickWindowMission");


        //何のミッションがクリアされたか格納しておく
        CustomDebug.log("No." + WindowMission.currentMissionNum + " のインセンティブGETボタン押したんだね");

        // This is copied before the event is raised, because listeners of EventOnGetClick read
        // currentMissionNum on this class and not on the mission window.
        currentMissionNum = WindowMission.currentMissionNum;


        //終了した時のイベントを呼ぶ
        EventOnGetClick.Invoke();
    }

    /// <summary>
    /// Public entry that passes completion of a reward claim back to the mission window through its
    /// GetDone method.
    /// </summary>
    public void GetDoneMission()
    {
        WindowMission.GetDone();
    }




    //設定


    /// <summary>
    /// 設定ウィンドウを開く
    /// </summary>
    public void OpenWindowSetting()
    {
        //背景の暗幕も開く
        BlackAlpha.gameObject.SetActive(true);

        // The settings window follows the same open cycle as the mission window, with only a close
        // event to wire.
        var BlackAlphaCanvasGroup = BlackAlpha.gameObject.GetComponent<CanvasGroup>();

        BlackAlphaCanvasGroup.alpha = 0.0F;
        BlackAlphaCanvasGroup.DOFade(1.0F, 0.5F);


        WindowSetting.gameObject.SetActive(true);
        //いったん登録済みのイベントを全部解除する
        WindowSetting.EventClose.RemoveAllListeners();

        //閉じた時のイベントを登録する
        WindowSetting.EventClose.AddListener(CloseWindowSetting);

        // The settings content is prepared after the close listener is registered and before the
        // fade and scale start.
        WindowSetting.SetSettingWindow();

        var _et_CanvasGroup = WindowSetting.GetComponent<CanvasGroup>();
        _et_CanvasGroup.alpha = 0.0F;
        _et_CanvasGroup.DOFade(1.0F, 0.3F);

        var _et_Transform = WindowSetting.GetComponent<RectTransform>();
        _et_Transform.localScale = new Vector3(0.5F, 0.5F, 1.0F);
        _et_Transform.DOScale(Vector3.one, 0.5F).SetEase(Ease.OutBack);

        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_OPEN);
    }

    /// <summary>
    /// 設定ウィンドウを閉じる
    /// </summary>
    void CloseWindowSetting()
    {
        CustomDebug.log("[WindowUiController] CloseWindowSetting");


        //いったん登録済みのイベントを全部解除する
        WindowSetting.EventClose.RemoveAllListeners();


        //背景の暗幕を閉じる
        BlackAlpha.gameObject.GetComponent<CanvasGroup>().DOFade(0.0F, 0.5F);



        var _et_CanvasGroup = WindowSetting.GetComponent<CanvasGroup>();
        _et_CanvasGroup.DOFade(0.0F, 0.5F);


        var _et_Transform = WindowSetting.GetComponent<RectTransform>();
        var _endScale = new Vector3(0.5F, 0.5F, 1.0F);
        // OnCloseWindowSetting runs when this 0.5 second shrink ends.
        _et_Transform.DOScale(_endScale, 0.5F).SetEase(Ease.OutBack).OnComplete(OnCloseWindowSetting);


        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_CLOSE);
    }

    /// <summary>
    /// 設定ウィンドウを閉じた時に呼ばれる
    /// </summary>
    void OnCloseWindowSetting()
    {
        // Hides the backdrop and the window before telling listeners through EventOnClose.
        BlackAlpha.gameObject.SetActive(false);
        WindowSetting.gameObject.SetActive(false);

        //相手に終了を伝える
        EventOnClose.Invoke();
    }





    //レビューのお願い


    /// <summary>
    /// レビューのお願いウィンドウを開く
    /// </summary>
    public void OpenWindowRategame()
    {
        //レビューしてくれと聞いた
        GameManager.Instance.SetGameDataIsReview();


        //背景の暗幕も開く
        BlackAlpha.gameObject.SetActive(true);

        // The review request has already been recorded on GameManager above, before any animation,
        // so it stays recorded even if the player closes the window right away.
        var BlackAlphaCanvasGroup = BlackAlpha.gameObject.GetComponent<CanvasGroup>();

        BlackAlphaCanvasGroup.alpha = 0.0F;
        BlackAlphaCanvasGroup.DOFade(1.0F, 0.5F);


        WindowRategame.gameObject.SetActive(true);
        //いったん登録済みのイベントを全部解除する
        WindowRategame.EventClose.RemoveAllListeners();

        //閉じた時のイベントを登録する
        WindowRategame.EventClose.AddListener(CloseWindowRategame);

        // The same preparation call is used for the congratulations window, since both windows
        // share this component type.
        WindowRategame.SetSettingWindow();

        var _et_CanvasGroup = WindowRategame.GetComponent<CanvasGroup>();
        _et_CanvasGroup.alpha = 0.0F;
        _et_CanvasGroup.DOFade(1.0F, 0.3F);

        var _et_Transform = WindowRategame.GetComponent<RectTransform>();
        _et_Transform.localScale = new Vector3(0.5F, 0.5F, 1.0F);
        _et_Transform.DOScale(Vector3.one, 0.5F).SetEase(Ease.OutBack);

        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_OPEN);
    }

    /// <summary>
    /// レビューのお願いウィンドウを閉じる
    /// </summary>
    void CloseWindowRategame()
    {
        CustomDebug.log("[WindowUiController] CloseWindowRategame");


        //いったん登録済みのイベントを全部解除する
        WindowRategame.EventClose.RemoveAllListeners();


        //背景の暗幕を閉じる
        BlackAlpha.gameObject.GetComponent<CanvasGroup>().DOFade(0.0F, 0.5F);



        var _et_CanvasGroup = WindowRategame.GetComponent<CanvasGroup>();
        _et_CanvasGroup.DOFade(0.0F, 0.5F);


        var _et_Transform = WindowRategame.GetComponent<RectTransform>();
        var _endScale = new Vector3(0.5F, 0.5F, 1.0F);
        // OnCloseWindowRategame runs when this shrink ends, after the backdrop and the window have
        // faded out.
        _et_Transform.DOScale(_endScale, 0.5F).SetEase(Ease.OutBack).OnComplete(OnCloseWindowRategame);


        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_CLOSE);
    }

    /// <summary>
    /// レビューのお願いウィンドウを閉じた時に呼ばれる
    /// </summary>
    void OnCloseWindowRategame()
    {
        // Like the other close callbacks, it deactivates both objects and then raises the shared
        // EventOnClose.
        BlackAlpha.gameObject.SetActive(false);
        WindowRategame.gameObject.SetActive(false);

        //相手に終了を伝える
        EventOnClose.Invoke();
    }






    //おめでとう

    /// <summary>
    /// おめでとうウィンドウを開く
    /// </summary>
    public void OpenWindowCongratulations()
    {
        //全クリアした状態にする
        GameManager.Instance.AllClear = 1;


        //背景の暗幕も開く
        BlackAlpha.gameObject.SetActive(true);

        // AllClear has already been set to 1 on GameManager above, before the window appears, so
        // that state holds whether or not the player reads this window.
        var BlackAlphaCanvasGroup = BlackAlpha.gameObject.GetComponent<CanvasGroup>();

        BlackAlphaCanvasGroup.alpha = 0.0F;
        BlackAlphaCanvasGroup.DOFade(1.0F, 0.5F);


        WindowCongratulations.gameObject.SetActive(true);
        //いったん登録済みのイベントを全部解除する
        WindowCongratulations.EventClose.RemoveAllListeners();

        //閉じた時のイベントを登録する
        WindowCongratulations.EventClose.AddListener(CloseWindowCongratulations);

        // Prepared with the same call as the review window.
        WindowCongratulations.SetSettingWindow();

        var _et_CanvasGroup = WindowCongratulations.GetComponent<CanvasGroup>();
        _et_CanvasGroup.alpha = 0.0F;
        _et_CanvasGroup.DOFade(1.0F, 0.3F);

        var _et_Transform = WindowCongratulations.GetComponent<RectTransform>();
        _et_Transform.localScale = new Vector3(0.5F, 0.5F, 1.0F);
        _et_Transform.DOScale(Vector3.one, 0.5F).SetEase(Ease.OutBack);

        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_OPEN);
    }

    /// <summary>
    /// おめでとうウィンドウを閉じる
    /// </summary>
    void CloseWindowCongratulations()
    {
        CustomDebug.log("[WindowUiController] CloseWindowCongratulations");


        //いったん登録済みのイベントを全部解除する
        WindowCongratulations.EventClose.RemoveAllListeners();


        //背景の暗幕を閉じる
        BlackAlpha.gameObject.GetComponent<CanvasGroup>().DOFade(0.0F, 0.5F);



        var _et_CanvasGroup = WindowCongratulations.GetComponent<CanvasGroup>();
        _et_CanvasGroup.DOFade(0.0F, 0.5F);


        var _et_Transform = WindowCongratulations.GetComponent<RectTransform>();
        var _endScale = new Vector3(0.5F, 0.5F, 1.0F);
        // OnCloseWindowCongratulations runs when this shrink ends.
        _et_Transform.DOScale(_endScale, 0.5F).SetEase(Ease.OutBack).OnComplete(OnCloseWindowCongratulations);


        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_CLOSE);
    }

    /// <summary>
    /// おめでとうウィンドウを閉じた時に呼ばれる
    /// </summary>
    void OnCloseWindowCongratulations()
    {
        // Deactivates the backdrop and the window, then raises EventOnClose.
        BlackAlpha.gameObject.SetActive(false);
        WindowCongratulations.gameObject.SetActive(false);

        //相手に終了を伝える
        EventOnClose.Invoke();
    }






    //ゲームをやり直す

    /// <summary>
    /// ゲームをやり直すウィンドウを開く
    /// </summary>
    public void OpenWindowRestart()
    {
        //背景の暗幕も開く
        BlackAlpha.gameObject.SetActive(true);

        var BlackAlphaCanvasGroup = BlackAlpha.gameObject.GetComponent<CanvasGroup>();

        BlackAlphaCanvasGroup.alpha = 0.0F;
        BlackAlphaCanvasGroup.DOFade(1.0F, 0.5F);


        WindowRestart.gameObject.SetActive(true);
        //いったん登録済みのイベントを全部解除する
        WindowRestart.EventClose.RemoveAllListeners();
        // Both events are cleared, because this window can end either by closing or by confirming.
        WindowRestart.EventYes.RemoveAllListeners();

        //イベントを登録する
        WindowRestart.EventClose.AddListener(CloseWindowRestart);
        // Confirming goes to RestartGame, which animates the window out and then raises EventOnYes
        // instead of EventOnClose.
        WindowRestart.EventYes.AddListener(RestartGame);

        // Show is the notice window's own preparation step and is called after both listeners are
        // in place.
        WindowRestart.Show();

        var _et_CanvasGroup = WindowRestart.GetComponent<CanvasGroup>();
        _et_CanvasGroup.alpha = 0.0F;
        _et_CanvasGroup.DOFade(1.0F, 0.3F);

        var _et_Transform = WindowRestart.GetComponent<RectTransform>();
        _et_Transform.localScale = new Vector3(0.5F, 0.5F, 1.0F);
        _et_Transform.DOScale(Vector3.one, 0.5F).SetEase(Ease.OutBack);

        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_OPEN);
    }

    /// <summary>
    /// ゲームをやり直すウィンドウを閉じる
    /// </summary>
    void CloseWindowRestart()
    {
        CustomDebug.log("[WindowUiController] CloseWindowRestart");


        //いったん登録済みのイベントを全部解除する
        WindowRestart.EventClose.RemoveAllListeners();
        WindowRestart.EventYes.RemoveAllListeners();


        //背景の暗幕を閉じる
        BlackAlpha.gameObject.GetComponent<CanvasGroup>().DOFade(0.0F, 0.5F);



        var _et_CanvasGroup = WindowRestart.GetComponent<CanvasGroup>();
        _et_CanvasGroup.DOFade(0.0F, 0.5F);


        var _et_Transform = WindowRestart.GetComponent<RectTransform>();
        var _endScale = new Vector3(0.5F, 0.5F, 1.0F);
        // OnCloseWindowRestart runs when this shrink ends; this path ends in EventOnClose.
        _et_Transform.DOScale(_endScale, 0.5F).SetEase(Ease.OutBack).OnComplete(OnCloseWindowRestart);


        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_CLOSE);
    }

    /// <summary>
    /// ゲームをやり直すウィンドウを閉じた時に呼ばれる
    /// </summary>
    void OnCloseWindowRestart()
    {
        BlackAlpha.gameObject.SetActive(false);
        // Deactivates both objects, then raises EventOnClose, which for this window means the
        // restart was turned down.
        WindowRestart.gameObject.SetActive(false);

        //相手に終了を伝える
        EventOnClose.Invoke();
    }


    /// <summary>
    /// Runs when the restart window's yes button is pressed; it repeats the close animation but
    /// completes into OnYesCloseWindowRestart. Because both this method and CloseWindowRestart
    /// clear both listeners first, one restart window ends in exactly one of EventOnClose or
    /// EventOnYes.
    /// </summary>
    void RestartGame()
    {
        //いったん登録済みのイベントを全部解除する
        WindowRestart.EventClose.RemoveAllListeners();
        // Clearing both events here stops a later close tap during the 0.5 second tween from also
        // raising EventOnClose.
        WindowRestart.EventYes.RemoveAllListeners();


        //背景の暗幕を閉じる
        BlackAlpha.gameObject.GetComponent<CanvasGroup>().DOFade(0.0F, 0.5F);



        var _et_CanvasGroup = WindowRestart.GetComponent<CanvasGroup>();
        _et_CanvasGroup.DOFade(0.0F, 0.5F);


        var _et_Transform = WindowRestart.GetComponent<RectTransform>();
        var _endScale = new Vector3(0.5F, 0.5F, 1.0F);
        // OnYesCloseWindowRestart runs when this shrink ends.
        _et_Transform.DOScale(_endScale, 0.5F).SetEase(Ease.OutBack).OnComplete(OnYesCloseWindowRestart);


        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_CLOSE);
    }

    /// <summary>
    /// The backdrop and the window are hidden before EventOnYes is raised, so listeners restart
    /// from a cleared screen.
    /// </summary>
    void OnYesCloseWindowRestart()
    {
        BlackAlpha.gameObject.SetActive(false);
        WindowRestart.gameObject.SetActive(false);

        //相手に終了を伝える
        EventOnYes.Invoke();
    }




    //ゲームを終了する

    /// <summary>
    /// ゲームを終了するウィンドウを開く
    /// </summary>
    public void OpenWindowQuit()
    {
        //ウィンドウを開いたとする
        isQuitShow = true;


        //背景の暗幕も開く
        BlackAlpha.gameObject.SetActive(true);

        var BlackAlphaCanvasGroup = BlackAlpha.gameObject.GetComponent<CanvasGroup>();

        // A close still tweening is killed, so its end does not hide the reopened window.
        BlackAlphaCanvasGroup.DOKill();
        // Same fade-in as the other windows, done after any earlier tween on this CanvasGroup has
        // been killed.
        BlackAlphaCanvasGroup.alpha = 0.0F;
        BlackAlphaCanvasGroup.DOFade(1.0F, 0.5F);


        WindowQuit.gameObject.SetActive(true);
        //いったん登録済みのイベントを全部解除する
        WindowQuit.EventClose.RemoveAllListeners();
        // Both events are cleared before registering, since the window can also be reopened by the
        // back key while it is closing.
        WindowQuit.EventYes.RemoveAllListeners();

        //イベントを登録する
        WindowQuit.EventClose.AddListener(CloseWindowQuit);
        // Confirming quits the app directly through QuitGame, with no closing animation.
        WindowQuit.EventYes.AddListener(QuitGame);

        // Show is called after both listeners are in place.
        WindowQuit.Show();

        var _et_CanvasGroup = WindowQuit.GetComponent<CanvasGroup>();
        // DOKill stops any close fade still running on the window; with DOTween's default it does
        // not jump to the end or run completion callbacks.
        _et_CanvasGroup.DOKill();
        _et_CanvasGroup.alpha = 0.0F;
        _et_CanvasGroup.DOFade(1.0F, 0.3F);

        var _et_Transform = WindowQuit.GetComponent<RectTransform>();
        // Killing the shrink tween also drops its OnCloseWindowQuit callback, so a close
        // interrupted by reopening raises no EventOnClose.
        _et_Transform.DOKill();
        _et_Transform.localScale = new Vector3(0.5F, 0.5F, 1.0F);
        _et_Transform.DOScale(Vector3.one, 0.5F).SetEase(Ease.OutBack);

        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_OPEN);
    }

    /// <summary>
    /// ゲームを終了するウィンドウを閉じる
    /// </summary>
    void CloseWindowQuit()
    {
        // isQuitShow is cleared at the start of closing, so a back key press during the close
        // tween opens the quit window again, which kills these tweens.
        CustomDebug.log("[WindowUiController] CloseWindowQuit");


        //ウィンドウを閉じたとする
        isQuitShow = false;



        //いったん登録済みのイベントを全部解除する
        WindowQuit.EventClose.RemoveAllListeners();
        // Both events are cleared so a yes tap during the 0.5 second close tween does not quit the
        // app.
        WindowQuit.EventYes.RemoveAllListeners();


        //背景の暗幕を閉じる
        BlackAlpha.gameObject.GetComponent<CanvasGroup>().DOFade(0.0F, 0.5F);



        var _et_CanvasGroup = WindowQuit.GetComponent<CanvasGroup>();
        _et_CanvasGroup.DOFade(0.0F, 0.5F);


        var _et_Transform = WindowQuit.GetComponent<RectTransform>();
        var _endScale = new Vector3(0.5F, 0.5F, 1.0F);
        // If the quit window is reopened before this tween ends, the tween is killed and this
        // callback never runs.
        _et_Transform.DOScale(_endScale, 0.5F).SetEase(Ease.OutBack).OnComplete(OnCloseWindowQuit);


        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_CLOSE);
    }

    /// <summary>
    /// ゲームを終了するウィンドウを閉じた時に呼ばれる
    /// </summary>
    void OnCloseWindowQuit()
    {
        // Deactivates the backdrop and the window, then raises EventOnClose.
        BlackAlpha.gameObject.SetActive(false);
        WindowQuit.gameObject.SetActive(false);

        //相手に終了を伝える
        EventOnClose.Invoke();
    }

    /// <summary>
    /// アプリを終了する時に呼ばれる
    /// </summary>
    void QuitGame()
    {
        //いったん登録済みのイベントを全部解除する
        WindowQuit.EventClose.RemoveAllListeners();
        // The listeners are cleared before quitting, and isQuitShow is left as it is.
        WindowQuit.EventYes.RemoveAllListeners();
        
        // Application.Quit ends the player without any closing animation or event from this class.
        Application.Quit();
    }




    /// <summary>
    /// Polled each frame; Unity reports the Android back button as KeyCode.Escape, and the platform
    /// check limits this to Android builds. The first press opens the quit window and sets
    /// isQuitShow; a second press while it is shown quits at once, without the yes button.
    /// </summary>
    void Update()
    {
        //アンドロのbackなら
        if (Input.GetKeyDown(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
            //ウィンドウを開くとき
            if (isQuitShow == false)
            {
                //ウィンドウを開く
                OpenWindowQuit();

            }
            
            //ウィンドウがもう開いているとき
            else
            {
                //終了する
                Application.Quit();
                
            }
            
        }
        

    }





    //ありがとうウィンドウ


    /// <summary>
    /// ありがとうウィンドウを開く
    /// </summary>
    public void OpenWindowThankyouShop(bool isBuyNoAd3xCoinsNow, bool isBuyThunderBatNow, bool isBuyLegendBatNow)
    {
        //背景の暗幕も開く
        BlackAlpha.gameObject.SetActive(true);

        // The thank-you window uses the same backdrop and animation cycle as the other windows.
        var BlackAlphaCanvasGroup = BlackAlpha.gameObject.GetComponent<CanvasGroup>();

        BlackAlphaCanvasGroup.alpha = 0.0F;
        BlackAlphaCanvasGroup.DOFade(1.0F, 0.5F);


        // Only a close event is wired, so this window always ends in EventOnClose.
        WindowThankyouShop.gameObject.SetActive(true);
        //いったん登録済みのイベントを全部解除する
        WindowThankyouShop.EventClose.RemoveAllListeners();

        //閉じた時のイベントを登録する
        WindowThankyouShop.EventClose.AddListener(CloseWindowThankyouShop);

        // The three flags are passed straight to the window, which decides what to show from them.
        WindowThankyouShop.Show(isBuyNoAd3xCoinsNow, isBuyThunderBatNow, isBuyLegendBatNow);

        var _et_CanvasGroup = WindowThankyouShop.GetComponent<CanvasGroup>();
        _et_CanvasGroup.alpha = 0.0F;
        _et_CanvasGroup.DOFade(1.0F, 0.3F);

        var _et_Transform = WindowThankyouShop.GetComponent<RectTransform>();
        _et_Transform.localScale = new Vector3(0.5F, 0.5F, 1.0F);
        _et_Transform.DOScale(Vector3.one, 0.5F).SetEase(Ease.OutBack);

        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_OPEN);
    }

    /// <summary>
    /// ありがとうウィンドウを閉じる
    /// </summary>
    void CloseWindowThankyouShop()
    {
        CustomDebug.log("[WindowUiController] CloseWindowThankyouShop");


        //いったん登録済みのイベントを全部解除する
        WindowThankyouShop.EventClose.RemoveAllListeners();
       

        //背景の暗幕を閉じる
        BlackAlpha.gameObject.GetComponent<CanvasGroup>().DOFade(0.0F, 0.5F);



        var _et_CanvasGroup = WindowThankyouShop.GetComponent<CanvasGroup>();
        _et_CanvasGroup.DOFade(0.0F, 0.5F);


        var _et_Transform = WindowThankyouShop.GetComponent<RectTransform>();
        var _endScale = new Vector3(0.5F, 0.5F, 1.0F);
        // OnCloseWindowThankyouShop runs when this shrink ends.
        _et_Transform.DOScale(_endScale, 0.5F).SetEase(Ease.OutBack).OnComplete(OnCloseWindowThankyouShop);


        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_CLOSE);
    }

    /// <summary>
    /// ありがとうウィンドウを閉じた時に呼ばれる
    /// </summary>
    void OnCloseWindowThankyouShop()
    {
        // Deactivates both objects, then raises EventOnClose.
        BlackAlpha.gameObject.SetActive(false);
        WindowThankyouShop.gameObject.SetActive(false);

        //相手に終了を伝える
        EventOnClose.Invoke();
    }







    //ランキングの名前を決めるウィンドウ


    /// <summary>
    /// ランキングの名前を決めるウィンドウを開く
    /// </summary>
    public void OpenWindowRankingSetName(string nickName = "", bool isStillBlack = false)
    {
        // With isStillBlack true the backdrop is neither activated nor reset, so it stays at its
        // current alpha; this fits opening after OnRenameWindowRanking, which leaves the backdrop
        // visible.
        if (isStillBlack == false)
        {
            //背景の暗幕も開く
            BlackAlpha.gameObject.SetActive(true);

            var BlackAlphaCanvasGroup = BlackAlpha.gameObject.GetComponent<CanvasGroup>();

            BlackAlphaCanvasGroup.alpha = 0.0F;
            BlackAlphaCanvasGroup.DOFade(1.0F, 0.5F);
        }
        
        // With isStillBlack true the window is shown over whatever backdrop state already exists.
        WindowRankingSetName.gameObject.SetActive(true);
        //いったん登録済みのイベントを全部解除する
        WindowRankingSetName.EventClose.RemoveAllListeners();
        // Both events are cleared, because this window can end by cancelling or by confirming a
        // name.
        WindowRankingSetName.EventSetName.RemoveAllListeners();

        //イベントを登録する
        WindowRankingSetName.EventClose.AddListener(CloseWindowRankingSetName);
        // Confirming a name goes to OnSetNameWindowRankingSetName, which leaves the backdrop up.
        WindowRankingSetName.EventSetName.AddListener(OnSetNameWindowRankingSetName);

        // The nickname passed in, empty by default, is handed to the window's Show.
        WindowRankingSetName.Show(nickName);

        var _et_CanvasGroup = WindowRankingSetName.GetComponent<CanvasGroup>();
        _et_CanvasGroup.alpha = 0.0F;
        _et_CanvasGroup.DOFade(1.0F, 0.3F);

        var _et_Transform = WindowRankingSetName.GetComponent<RectTransform>();
        _et_Transform.localScale = new Vector3(0.5F, 0.5F, 1.0F);
        _et_Transform.DOScale(Vector3.one, 0.5F).SetEase(Ease.OutBack);

        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_OPEN);
    }



    /// <summary>
    /// ランキングの名前を決めるウィンドウを閉じる
    /// </summary>
    public void CloseWindowRankingSetName()
    {
        // This close method is public, unlike the others, so other code can close the name window
        // with the full backdrop fade-out.
        CustomDebug.log("[WindowUiController] CloseWindowRankingSetName");


        //いったん登録済みのイベントを全部解除する
        WindowRankingSetName.EventClose.RemoveAllListeners();
        // Both events are cleared so a confirm during the close tween is ignored.
        WindowRankingSetName.EventSetName.RemoveAllListeners();
        
        //背景の暗幕を閉じる
        BlackAlpha.gameObject.GetComponent<CanvasGroup>().DOFade(0.0F, 0.5F);

        var _et_CanvasGroup = WindowRankingSetName.GetComponent<CanvasGroup>();
        _et_CanvasGroup.DOFade(0.0F, 0.5F);


        var _et_Transform = WindowRankingSetName.GetComponent<RectTransform>();
        var _endScale = new Vector3(0.5F, 0.5F, 1.0F);
        // OnCloseWindowRankingSetName runs when this shrink ends.
        _et_Transform.DOScale(_endScale, 0.5F).SetEase(Ease.OutBack).OnComplete(OnCloseWindowRankingSetName);
        
        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_CLOSE);
    }

    /// <summary>
    /// ランキングの名前を決めるウィンドウを閉じた時に呼ばれる
    /// </summary>
    void OnCloseWindowRankingSetName()
    {
        // Deactivates the backdrop and the window, then raises EventOnClose.
        BlackAlpha.gameObject.SetActive(false);
        WindowRankingSetName.gameObject.SetActive(false);
        
        //相手に終了を伝える
        EventOnClose.Invoke();
    }

    /// <summary>
    /// ランキングの名前を決める時に呼ばれる
    /// </summary>
    void OnSetNameWindowRankingSetName()
    {
        // Runs when the player confirms a name; it stores the name, notifies listeners and hides
        // only the window, leaving the backdrop visible.
        CustomDebug.log("[WindowUiController] OnSetNameWindowRankingSetName");
        // The nickname is read from the window before anything else touches it.
        CustomDebug.log("nickName = " + WindowRankingSetName.NickName);

        //ニックネームを格納しておく
        currentNickName = WindowRankingSetName.NickName;

        //相手に終了を伝える
        EventOnSetName.Invoke();


        //いったん登録済みのイベントを全部解除する
        WindowRankingSetName.EventClose.RemoveAllListeners();
        // EventOnSetName has already run above, so listeners see currentNickName set while this
        // window is still active and before its tween starts.
        WindowRankingSetName.EventSetName.RemoveAllListeners();




        //背景の暗幕を閉じない

        var _et_CanvasGroup = WindowRankingSetName.GetComponent<CanvasGroup>();
        // Only the window fades; the backdrop keeps its alpha, so a view opened next with
        // isStillBlack true appears over an unbroken backdrop.
        _et_CanvasGroup.DOFade(0.0F, 0.5F);


        var _et_Transform = WindowRankingSetName.GetComponent<RectTransform>();
        var _endScale = new Vector3(0.5F, 0.5F, 1.0F);
        // OnCloseWindowRankingSetNameStillBlack runs when this shrink ends and raises no event.
        _et_Transform.DOScale(_endScale, 0.5F).SetEase(Ease.OutBack).OnComplete(OnCloseWindowRankingSetNameStillBlack);


        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_CLOSE);
    }


    /// <summary>
    /// ランキングの名前を決めるウィンドウを閉じた時に呼ばれる
    /// </summary>
    void OnCloseWindowRankingSetNameStillBlack()
    {
        //ウィンドウは閉じる
        WindowRankingSetName.gameObject.SetActive(false);
    }








    //ランキングウィンドウ


    /// <summary>
    /// ランキングウィンドウを開く
    /// </summary>
    public void OpenWindowRanking(int difficulty, string nickName, int rankNum, int scoreNum, List<RankingData> rankingDataList, bool isStillBlack = false)
    {
        // As with the name window, isStillBlack true leaves the backdrop as it is, for example
        // after the name window has closed over it.
        if (isStillBlack == false)
        {
            //背景の暗幕も開く
            BlackAlpha.gameObject.SetActive(true);

            var BlackAlphaCanvasGroup = BlackAlpha.gameObject.GetComponent<CanvasGroup>();

            BlackAlphaCanvasGroup.alpha = 0.0F;
            BlackAlphaCanvasGroup.DOFade(1.0F, 0.5F);
        }
        
        WindowRanking.gameObject.SetActive(true);
        //いったん登録済みのイベントを全部解除する
        WindowRanking.EventClose.RemoveAllListeners();
        // Both events are cleared, because this window can end by closing or by asking to rename.
        WindowRanking.EventRename.RemoveAllListeners();

        //イベントを登録する
        WindowRanking.EventClose.AddListener(CloseWindowRanking);
        // A rename request goes to OnRenameWindowRanking, which hides this window while keeping
        // the backdrop.
        WindowRanking.EventRename.AddListener(OnRenameWindowRanking);

        // All ranking values are passed through unchanged to the window.
        WindowRanking.SetRanking(difficulty, nickName, rankNum, scoreNum, rankingDataList);

        var _et_CanvasGroup = WindowRanking.GetComponent<CanvasGroup>();
        _et_CanvasGroup.alpha = 0.0F;
        _et_CanvasGroup.DOFade(1.0F, 0.3F);

        var _et_Transform = WindowRanking.GetComponent<RectTransform>();
        _et_Transform.localScale = new Vector3(0.5F, 0.5F, 1.0F);
        _et_Transform.DOScale(Vector3.one, 0.5F).SetEase(Ease.OutBack);

        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_OPEN);
    }

    /// <summary>
    /// ランキングウィンドウを閉じる
    /// </summary>
    void CloseWindowRanking()
    {
        CustomDebug.log("[WindowUiController] CloseWindowRanking");


        //いったん登録済みのイベントを全部解除する
        WindowRanking.EventClose.RemoveAllListeners();
        WindowRanking.EventRename.RemoveAllListeners();


        //背景の暗幕を閉じる
        BlackAlpha.gameObject.GetComponent<CanvasGroup>().DOFade(0.0F, 0.5F);



        var _et_CanvasGroup = WindowRanking.GetComponent<CanvasGroup>();
        _et_CanvasGroup.DOFade(0.0F, 0.5F);


        var _et_Transform = WindowRanking.GetComponent<RectTransform>();
        var _endScale = new Vector3(0.5F, 0.5F, 1.0F);
        // OnCloseWindowRanking runs when this shrink ends.
        _et_Transform.DOScale(_endScale, 0.5F).SetEase(Ease.OutBack).OnComplete(OnCloseWindowRanking);


        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_CLOSE);
    }

    /// <summary>
    /// ランキングウィンドウを閉じた時に呼ばれる
    /// </summary>
    void OnCloseWindowRanking()
    {
        // This window's OnHide is called after it is deactivated, the reverse of the mission
        // window's order.
        BlackAlpha.gameObject.SetActive(false);
        WindowRanking.gameObject.SetActive(false);

        // EventOnClose is raised after OnHide.
        WindowRanking.OnHide();

        //相手に終了を伝える
        EventOnClose.Invoke();
    }

    /// <summary>
    /// ランキングの名前を変える時に呼ばれる
    /// </summary>
    void OnRenameWindowRanking()
    {
        // Raises EventOnRename first, then hides the window without touching the backdrop, so
        // listeners can open the name window with isStillBlack true.
        CustomDebug.log("[WindowUiController] OnRenameWindowRanking");



        //相手に終了を伝える
        EventOnRename.Invoke();


        //いったん登録済みのイベントを全部解除する
        WindowRanking.EventClose.RemoveAllListeners();
        // Clearing both events stops a close tap during the tween from fading the backdrop out.
        WindowRanking.EventRename.RemoveAllListeners();




        //背景の暗幕を閉じない

        var _et_CanvasGroup = WindowRanking.GetComponent<CanvasGroup>();
        _et_CanvasGroup.DOFade(0.0F, 0.5F);


        var _et_Transform = WindowRanking.GetComponent<RectTransform>();
        var _endScale = new Vector3(0.5F, 0.5F, 1.0F);
        // OnCloseWindowRankingStillBlack runs when this shrink ends and raises no event.
        _et_Transform.DOScale(_endScale, 0.5F).SetEase(Ease.OutBack).OnComplete(OnCloseWindowRankingStillBlack);


        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_CLOSE);
    }


    /// <summary>
    /// ランキングウィンドウを閉じた時に呼ばれる
    /// </summary>
    void OnCloseWindowRankingStillBlack()
    {
        //ウィンドウは閉じる
        WindowRanking.gameObject.SetActive(false);

        // OnHide runs here as on the normal close path, so both ways of leaving the ranking window
        // run it.
        WindowRanking.OnHide();
    }



    //ローディング



    public void ShowLoading(bool isStillBlack = false)
    {

        // With isStillBlack true the loading view appears over the backdrop as it is; otherwise
        // the backdrop fades in from 0 over 0.5 seconds.
        if (isStillBlack == false)
        {
            //背景の暗幕も開く
            BlackAlpha.gameObject.SetActive(true);

            var BlackAlphaCanvasGroup = BlackAlpha.gameObject.GetComponent<CanvasGroup>();

            BlackAlphaCanvasGroup.alpha = 0.0F;
            BlackAlphaCanvasGroup.DOFade(1.0F, 0.5F);
        }

        // Unlike the windows, the loading view only fades and does not scale in.
        loadingAnimation.gameObject.SetActive(true);

        // The loading object needs its own CanvasGroup; it fades from 0 to 1 over 0.5 seconds.
        var _et_CanvasGroup = loadingAnimation.gameObject.GetComponent<CanvasGroup>();
        _et_CanvasGroup.alpha = 0.0F;
        _et_CanvasGroup.DOFade(1.0F, 0.5F);
    }


    /// <summary>
    /// Hides the loading view at once, with no fade; the backdrop is left as it is for whatever
    /// opens next.
    /// </summary>
    public void HideLoading()
    {
        // Only the loading object is deactivated here.
        loadingAnimation.gameObject.SetActive(false);
    }





    //エラーウィンドウ



    public void OpenWindowError()
    {
        // The error window opens without activating or fading the backdrop, so it appears over
        // whatever backdrop state already exists.
        WindowError.gameObject.SetActive(true);
        //いったん登録済みのイベントを全部解除する
        WindowError.EventClose.RemoveAllListeners();
        
        //閉じた時のイベントを登録する
        WindowError.EventClose.AddListener(CloseWindowError);
        
        // Show is called after the close listener is registered and before the fade and scale
        // start.
        WindowError.Show();

        var _et_CanvasGroup = WindowError.GetComponent<CanvasGroup>();
        _et_CanvasGroup.alpha = 0.0F;
        _et_CanvasGroup.DOFade(1.0F, 0.3F);

        var _et_Transform = WindowError.GetComponent<RectTransform>();
        _et_Transform.localScale = new Vector3(0.5F, 0.5F, 1.0F);
        _et_Transform.DOScale(Vector3.one, 0.5F).SetEase(Ease.OutBack);

        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_OPEN);
    }

    /// <summary>
    /// エラーウィンドウを閉じる
    /// </summary>
    void CloseWindowError()
    {
        // Closing the error window also fades the backdrop out, even though opening it did not
        // fade it in.
        CustomDebug.log("[WindowUiController] CloseWindowError");


        //いったん登録済みのイベントを全部解除する
        WindowError.EventClose.RemoveAllListeners();


        //背景の暗幕を閉じる
        BlackAlpha.gameObject.GetComponent<CanvasGroup>().DOFade(0.0F, 0.5F);



        var _et_CanvasGroup = WindowError.GetComponent<CanvasGroup>();
        _et_CanvasGroup.DOFade(0.0F, 0.5F);


        var _et_Transform = WindowError.GetComponent<RectTransform>();
        var _endScale = new Vector3(0.5F, 0.5F, 1.0F);
        // OnCloseWindowError runs when this shrink ends.
        _et_Transform.DOScale(_endScale, 0.5F).SetEase(Ease.OutBack).OnComplete(OnCloseWindowError);


        //音を鳴らす
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_CLOSE);
    }

    /// <summary>
    /// エラーウィンドウを閉じた時に呼ばれる
    /// </summary>
    void OnCloseWindowError()
    {
        // Deactivates the backdrop and the window, then raises the shared EventOnClose like the
        // other windows.
        BlackAlpha.gameObject.SetActive(false);
        WindowError.gameObject.SetActive(false);

        //相手に終了を伝える
        EventOnClose.Invoke();
    }



}

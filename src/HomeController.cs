/*
 * Drives the home screen of the game: it switches between the map view and the armory, and routes
 * HUD buttons to mission, setting, shop and ranking windows. Awake caches each panel's controller,
 * and Start loads master data, wires the HUD events and opens the map. Every window follows one
 * pattern: the UI is disabled, the window's close event is rebound to a handler, and that handler
 * clears its listeners and re-enables the UI. The isTransition flag, set and cleared by HUD
 * transition events, makes the map and armory handlers ignore input while the screen is leaving.
 * Ranking runs as a chain of RankingClient callbacks that ends in OnGetRankingData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using com.norriria.gameworks;


public class HomeController : MonoBehaviour {
    private CameraController cameraController;

    //背景
    [SerializeField] private GameObject Bg;
    private MapBgController bgController;
    //マップシーンUI
    [SerializeField] private GameObject UiMap;
    private MapUiController uiMapController;
    //ゲームのUI
    [SerializeField] private GameObject UiHud;
    private UiHudController uiHudController;
    //武器庫のUI
    [SerializeField] private GameObject UiWeapon;
    private WeaponUiController uiWeaponController;
    //ウインドウUI
    [SerializeField] private GameObject UiWindow;
    private WindowUiController uiWindowController;
    //マップ時背景
    [SerializeField] private GameObject MapFixedView;
	//武器庫時背景
    [SerializeField] private GameObject WeaponFixedView;
    /// <summary>
    /// シーントランジション中フラグ
    /// </summary>
    private bool isTransition;
	
	/// <summary>
	/// Public events fired by OnPurchaseSuccess after a store purchase; the product's index in obj
	/// (0, 1 or 2) picks which of the first three is invoked.
	/// </summary>
	public  UnityEvent EventPurchaseSuccsess1 = new UnityEvent();
	public  UnityEvent EventPurchaseSuccsess2 = new UnityEvent();
	public  UnityEvent EventPurchaseSuccsess3 = new UnityEvent();
	public  UnityEvent EventPurchaseSuccsess4 = new UnityEvent();


	/// <summary>
	/// ランキングデータ表示数
	/// </summary>
    private int rankingDataNum;

	/// <summary>
	/// 現在ランキング順位
	/// </summary>
    private int currentRank;
	/// <summary>
	/// 上位20位ランキングデータ
	/// </summary>
	private List<RankingData> top20Data;
	/// <summary>
	/// ランキング黒背景スマートフォングラフィックレイキャスト不要か否か
	/// </summary>
    private bool isRankingStillBlack;
	/// <summary>
	/// RANKING用ニフクラ名
	/// </summary>
    private string rankClassName;

	/// <summary>
	/// 現在のステージのランキングID
	/// </summary>
    private string currentNCMBid;

    /// <summary>
    /// Shop entry objects, read by index: 0 for the no-ad item, 1 and 2 for the two bats. Start,
    /// HudOnShop and OnPurchaseSuccess index up to 2, so at least three entries are needed, and
    /// ShopUi takes the parent of entry 0 as the shop panel.
    /// </summary>
    public GameObject[] obj;




	
	/// <summary>
	/// Caches the controller component of each serialized panel; each panel object must carry its
	/// controller, or the later calls on the cached field fail.
	/// </summary>
	private void Awake() {
        CustomDebug.log("[HomeController] Awake");

        //背景コントローラー
        bgController = Bg.GetComponent<MapBgController>();
        //マップシーンUI
        uiMapController = UiMap.GetComponent<MapUiController>();
        //ゲームのHudUI
        uiHudController = UiHud.GetComponent<UiHudController>();
        //武器庫のUI
        uiWeaponController = UiWeapon.GetComponent<WeaponUiController>();
        //ウインドウのUI
        uiWindowController = UiWindow.GetComponent<WindowUiController>();

		// Handlers check this flag before acting, so it starts cleared until the HUD raises
		// EventInTransition.
		isTransition = false;
    }

    // Use this for initialization
    private void Start() {

		// Hides the shop entries for items already recorded as bought in PlayerPrefs; only the
		// exact string "true" counts.
		if (PlayerPrefs.GetString ("noad") == "true") {
			obj [0].SetActive (false);
		}

		if (PlayerPrefs.GetString ("legendbat") == "true") {
			obj [1].SetActive (false);
		}
		if (PlayerPrefs.GetString ("thunderbat") == "true") {
			obj [2].SetActive (false);
		}

        //GameManagerにマスターデータをセットする
        GameManager.Instance.SetBatMasterDatas();
        // Master data is set here, before any handler runs; OnBatBuy reads GetBatMasterDatas and
        // HudOnMission reads GetMissionMasterDatas.
        GameManager.Instance.SetEnemyMasterDatas();
        GameManager.Instance.SetMissionMasterDatas();

        //HUDボタンイベント
        uiHudController.EventOnBattle.RemoveAllListeners();
        // Each HUD event is cleared before its listener is added, so a second Start on this object
        // cannot stack duplicate handlers.
        uiHudController.EventOnBattle.AddListener(HudOnBattle);
        uiHudController.EventOnWeapon.RemoveAllListeners();
        uiHudController.EventOnWeapon.AddListener(HudOnWeapon);
        uiHudController.EventOnMission.RemoveAllListeners();
        uiHudController.EventOnMission.AddListener(HudOnMission);
        uiHudController.EventOnSetting.RemoveAllListeners();
        uiHudController.EventOnSetting.AddListener(HudOnSetting);
        uiHudController.EventInTransition.RemoveAllListeners();
        uiHudController.EventInTransition.AddListener(InTransition);
        uiHudController.EventEndTransition.RemoveAllListeners();
        uiHudController.EventEndTransition.AddListener(EndTransition);
        uiHudController.EventOnShop.RemoveAllListeners();
        uiHudController.EventOnShop.AddListener(HudOnShop);
        // The header is filled before OpenMap, which fills the footer either at once or after its
        // opening animation or window.
        uiHudController.InitHeader(GameManager.Instance.GameData);

        SoundManager.Instance.PlayBGM(SoundData.BGM_MAP, 2f);
		// The home screen always starts on the map view.
		OpenMap();
    }

    /// <summary>
    /// Shows the map and hides the armory; reached from Start and from the HUD battle button.
    /// </summary>
    private void OpenMap() {
        CustomDebug.log("[HomeController] OpenMap");

        //武器庫のイベント削除
        uiWeaponController.EventBatSelect.RemoveListener(OnBatSelect);
        // Armory listeners are dropped first so clicks on the hidden armory no longer reach its
        // handlers; removing a listener that was never added does nothing.
        uiWeaponController.EventBatBuy.RemoveListener(OnBatBuy);
        uiWeaponController.EventBatLevelUp.RemoveListener(OnBatLevelUp);
        uiWeaponController.EventBatEvolution.RemoveListener(OnBatEvolution);
        uiWeaponController.EventBatShop.RemoveAllListeners();


        //マップシーンUI設定
        UiMap.SetActive(true);
        // Map view, its fixed background and the stage background are shown together, and the
        // armory pair is hidden.
        MapFixedView.SetActive(true);
        Bg.SetActive(true);

        WeaponFixedView.SetActive(false);
        UiWeapon.SetActive(false);

        // Map events are cleared and rebound on every call, so returning to the map many times
        // leaves one listener per event.
        uiMapController.stageSellectEvent.RemoveAllListeners();
        uiMapController.difficultySellectEvent.RemoveAllListeners();
        uiMapController.playBallEvent.RemoveAllListeners();
        uiMapController.playAdEvent.RemoveAllListeners();
        uiMapController.EventOnRanking.RemoveAllListeners();

        uiMapController.stageSellectEvent.AddListener(OnStageSelect);
        uiMapController.difficultySellectEvent.AddListener(OnDifficultySelect);
        uiMapController.playBallEvent.AddListener(OnPlayBall);
        uiMapController.playAdEvent.AddListener(OnClickPlayAd);
        uiMapController.EventOnRanking.AddListener(OnRanking);

        uiMapController.init(GameManager.Instance.GameData);

        // The background follows GameData.lastStage, the same 1-based stage number later used as
        // stageList[lastStage - 1].
        bgController.SetBg(GameManager.Instance.GameData.lastStage);

        //ステージが開いたアニメーション
        if (GameManager.Instance.GameData.lastStage < 11) {
            // Opening animation runs when the current stage's entry is 1 and the next stage's
            // entry is 9; for lastStage 3 that is stageList[2] == 1 and stageList[3] == 9. With
            // lastStage up to 10, the list must hold at least 11 entries.
            if (
                GameManager.Instance.GameData.stageList[GameManager.Instance.GameData.lastStage - 1] == 1
                && GameManager.Instance.GameData.stageList[(GameManager.Instance.GameData.lastStage)] == 9
            ) {
                // The stage-open state is saved before the animation starts; the footer is filled
                // only when OnShowStageOpenAnimation runs.
                GameManager.Instance.SetGameDataStageOpen();
                uiMapController.EventOnShowAnimation.RemoveAllListeners();
                uiMapController.EventOnShowAnimation.AddListener(OnShowStageOpenAnimation);
                uiMapController.ShowOpenAnimation(GameManager.Instance.GameData);
            } else {
                // With no animation the footer is filled right away.
                uiHudController.InitFooter(GameManager.Instance.GameData);
            }
        } else { //全クリ時アニメーション
            // For lastStage 11 or more the congratulations window opens once GameManager.AllClear
            // is 0 and the stage's entry is 4; the footer waits for the window to close.
            if (
                GameManager.Instance.AllClear == 0
                && GameManager.Instance.GameData.stageList[GameManager.Instance.GameData.lastStage - 1] == 4
            ) {
                uiSetIsDisable(true);
                StartCoroutine(ShowWindowCongratulations());
            } else {
                uiHudController.InitFooter(GameManager.Instance.GameData);
            }
        }
        //Restart UI表示
        if (GameManager.Instance.GameData.lastPlayMode != 0) {
            uiSetIsDisable(true);
            StartCoroutine(ShowWindowRestart());
        }
    }

    /// <summary>
    /// ステージオープンアニメーション終了通知
    /// </summary>
    private void OnShowStageOpenAnimation() {
        // The listener removes itself, so it handles just one animation end.
        uiMapController.EventOnShowAnimation.RemoveListener(OnShowStageOpenAnimation);
        uiHudController.InitFooter(GameManager.Instance.GameData);

        //レビューリクエストウインドウ表示
        //ステージ2をクリアしていて、Batを2つ以上持っていれば表示
        if ((GameManager.Instance.GameData.isReview == 0) && (GameManager.Instance.GameData.stageList[(2)] != 9)) {
            int batNum = 0;
            for (int i = 0, num = GameManager.Instance.GameData.batList.Count; i < num; i++) {
                if (GameManager.Instance.GameData.batList[i] > 0) {
                    batNum++;
                }
            }

            if (batNum >= 2) {
                // The review flag is updated before the window opens, and the UI stays disabled
                // until OnCloseWindowRategame.
                GameManager.Instance.SetGameDataIsReview();
                uiSetIsDisable(true);
                uiWindowController.EventOnClose.RemoveAllListeners();
                uiWindowController.EventOnClose.AddListener(OnCloseWindowRategame);
                uiWindowController.OpenWindowRategame();
            }
        }
    }

    /// <summary>
    /// マップ：ステージ選択
    /// </summary>
    private void OnStageSelect() {
        // The selection is read from the map controller's selectedStageNum, set before
        // stageSellectEvent fires.
        CustomDebug.log("[HomeController] OnStageSelect / stage = " + uiMapController.selectedStageNum);

        if (isTransition) {
            return;
        }

        // The choice is stored first so the background and map refresh both read the updated
        // GameData.
        GameManager.Instance.SetGameDataLastStage(uiMapController.selectedStageNum);

        bgController.SetBg(GameManager.Instance.GameData.lastStage);
        uiMapController.SetSelectStage(GameManager.Instance.GameData);
    }

    /// <summary>
    /// マップ：難易度選択
    /// </summary>
    private void OnDifficultySelect() {
        CustomDebug.log("[HomeController] OnDifficultySelect / difficulty = " + uiMapController.selectedDifficultyNum);

        if (isTransition) {
            return;
        }

        // Like stage selection, the stored value is what the map controller redraws from.
        GameManager.Instance.SetGameDataLastDifficulty(uiMapController.selectedDifficultyNum);
        uiMapController.SetSelectDifficulty(GameManager.Instance.GameData);
    }

    /// <summary>
    /// マップ：ボールを打つ
    /// </summary>
    private void OnPlayBall() {
        CustomDebug.log("[HomeController] OnPlayBall");

        if (isTransition) {
            return;
        }

        // Only forwards to the HUD; the handler's own work is the transition guard.
        uiHudController.OnPlayBall();
    }

    /// <summary>
    /// マップ：動画を見てスタミナゲット
    /// </summary>
    public void OnClickPlayAd() {
        CustomDebug.log("[HomeController] OnPlayAd");

        if (isTransition) {
            return;
        }
		// The analytics call runs before the video shows, whatever its outcome.
		GameManager.Instance.AnalyticsAdStamina ();

		GameAdManager.Instance.ShowVideo(() => {
			CustomDebug.log("[HomeController] 広告最後まで完了");
			// On full playback, OnStaminaPlus is bound to the HUD stamina animation and runs when
			// it ends; on failure it is called straight away with no animation.
			uiHudController.StaminaGetAnimationEvent.AddListener(OnStaminaPlus);
			uiHudController.ShowStaminaGetAnimation();
			uiMapController.HideAdFukidashi();
		}, () => {
			CustomDebug.log("[HomeController] 広告再生失敗");
			OnStaminaPlus();
		});
    }

    //広告スタミナ追加 UNITY
    public void OnUnityAdsDidStart(string placementId) {
        // These three ad callbacks only log.
        CustomDebug.log("[HomeController] OnUnityAdsDidStart");
    }

    public void OnUnityAdsReady(string placementId) {
        CustomDebug.log("[HomeController] OnUnityAdsReady");
    }

    public void OnUnityAdsDidError(string message) {
        CustomDebug.log("[HomeController] OnUnityAdsDidError");
    }

    private void OnStaminaPlus() {
        // Unbinding here keeps the listener added in OnClickPlayAd from firing on later
        // animations; on the failure path nothing was bound and the removal does nothing.
        uiHudController.StaminaGetAnimationEvent.RemoveListener(OnStaminaPlus);
        uiMapController.OnStaminaPlus();
    }



    /// <summary>
    /// マップ：ランキングボタンを押した時
    /// </summary>
    private void OnRanking() {

	    CustomDebug.log("[HomeController] OnRanking");

        // UI stays disabled until a window close handler, or the error window's close, re-enables
        // it.
        uiSetIsDisable(true);
        //ランキングIDがセットされているか 
        //ユーザー名がセットされているか
        int diffNum = GameManager.Instance.GameData.lastDifficultyList[GameManager.Instance.GameData.lastStage - 1];
        // The ranking class name and record id follow the difficulty stored for the current stage;
        // difficulty 2 gives "HighScore2" and NCMBid2.
        rankClassName = "HighScore" + diffNum;
        CustomDebug.log("rankClassName = " + rankClassName);
        // Only difficulties 1 to 4 assign an id; any other value keeps currentNCMBid from the
        // previous call, and a null id takes the last branch since it equals neither empty test.
        switch (diffNum) {
            case 1:
                currentNCMBid = GameManager.Instance.GameData.NCMBid1;
                break;
            case 2:
                currentNCMBid = GameManager.Instance.GameData.NCMBid2;
                break;
            case 3:
                currentNCMBid = GameManager.Instance.GameData.NCMBid3;
                break;
            case 4:
                currentNCMBid = GameManager.Instance.GameData.NCMBid4;
                break;
        }

        // No saved id and no nickname: the name entry window opens, and OnSetName continues the
        // flow.
        if (currentNCMBid == "" && GameManager.Instance.GameData.nickName == "") {
        
            uiWindowController.EventOnClose.RemoveAllListeners();
            uiWindowController.EventOnSetName.RemoveAllListeners();
            uiWindowController.EventOnClose.AddListener(OnCloseWindowRankingSetName);
            uiWindowController.EventOnSetName.AddListener(OnSetName);
            uiWindowController.OpenWindowRankingSetName("");
            
        } else if (currentNCMBid == "" && GameManager.Instance.GameData.nickName != "") {
            
			// No id yet but a nickname exists: the score is sent under the stored name.
			isRankingStillBlack = true;
            uiWindowController.ShowLoading();
            SendScore("");
        } else {
        
			// An id exists: the score is saved under that id and the ranking is fetched.
			isRankingStillBlack = true;
            uiWindowController.ShowLoading();
            int highScore = GameManager.Instance.GameData.highScoreList[GameManager.Instance.GameData.lastDifficultyList[GameManager.Instance.GameData.lastStage - 1] - 1];
            GetRankingData();
        }
    }

    /// <summary>
    /// ランキングデータを取得
    /// Sends the high score of the difficulty under the player's record (its id is kept), then
    /// fetches the player's rank and the top 20, each handing on to OnGetRankingData.
    /// </summary>
    private void GetRankingData() {
        // Counter reset is required, because OnGetRankingData opens the window only on its second
        // call of each fetch.
        rankingDataNum = 0;
        int diffNum = GameManager.Instance.GameData.lastDifficultyList[GameManager.Instance.GameData.lastStage - 1];
        // highScoreList is 0-based, so difficulty 3 reads highScoreList[2].
        int highScore = GameManager.Instance.GameData.highScoreList[diffNum - 1];
        RankingClient.SaveScore(rankClassName, currentNCMBid, GameManager.Instance.GameData.nickName, highScore, (string id) => {
            // The id returned by SaveScore replaces the field and is saved per difficulty, so the
            // next OnRanking takes the id branch.
            currentNCMBid = id;
            GameManager.Instance.SetGameDataNCMBid(diffNum, id);
            RankingClient.GetRank(rankClassName, id, (int rank) => {
                currentRank = rank;
                OnGetRankingData();
                // The top-list request starts only after the rank callback, so the two
                // OnGetRankingData calls arrive in order, and GetTop asks for 20 entries.
                RankingClient.GetTop(rankClassName, 20, (List<RankingData> list) => {
                    top20Data = list;
                    OnGetRankingData();
                }, OpenWindowError);
            }, OpenWindowError);
        }, OpenWindowError);
    }

    /// <summary>
    /// ランキングデータ取得
    /// </summary>
    private void OnGetRankingData() {

	    // Gate over the two ranking callbacks: the first only counts; the second finds rank and
	    // top list stored in fields and opens the window. Any request failure goes to
	    // OpenWindowError instead, so the counter never reaches 2 for that fetch.
	    CustomDebug.log("[HomeController] OnGetRankingData");
	    
	    rankingDataNum++;
	    CustomDebug.log("[HomeController] rankingDataNum = " + rankingDataNum);
	    
	    //自分の順位と50位までのデータすべて取得する為２回この処理を通る
		if (rankingDataNum < 2) {
		    return;
		}

	    CustomDebug.log("[HomeController] ランキング表示データ全て取得");
		// Close and rename listeners are rebound for the ranking window before it opens.
		uiWindowController.EventOnClose.RemoveAllListeners();
		uiWindowController.EventOnRename.RemoveAllListeners();
        uiWindowController.EventOnClose.AddListener(OnCloseWindowRanking);
        uiWindowController.EventOnRename.AddListener(OnRename);

        int diffNum = GameManager.Instance.GameData.lastDifficultyList[GameManager.Instance.GameData.lastStage - 1];
        string nickName = GameManager.Instance.GameData.nickName;
        int highScore = GameManager.Instance.GameData.highScoreList[GameManager.Instance.GameData.lastDifficultyList[GameManager.Instance.GameData.lastStage - 1] - 1];
        uiWindowController.OpenWindowRanking(diffNum, nickName, currentRank, highScore, top20Data, isRankingStillBlack);

        // Loading is hidden only after the window is open.
        uiWindowController.HideLoading();
    }

    /// <summary>
    /// リネームより名前入力通知( << ランキングボタンを押したら遷移した名前入力から決定押した時)
    /// </summary>
    private void OnSetName() {
        CustomDebug.log("[HomeController] OnSetName");
	    // Name window listeners are cleared before the save starts, so its close cannot re-enable
	    // the UI while loading shows.
	    uiWindowController.EventOnClose.RemoveAllListeners();
		uiWindowController.EventOnSetName.RemoveAllListeners();
		
        uiWindowController.ShowLoading();

        //GameManのマイデータを更新する
        SendScore(uiWindowController.currentNickName);
    }

    /// <summary>
    /// 名前をゲームデータにセットしてランキングデータを取得する。
    /// </summary>
    /// <param name="nName"></param>
    private void SendScore(string nName = "") {
        // An empty argument falls back to the stored nickname, so SendScore("") re-saves the
        // current name; any other value replaces it.
        string sendName = "";

        if (nName != "") {
            sendName = nName;
        } else {
            sendName = GameManager.Instance.GameData.nickName;
        }
        //名前をゲームデータにセット
        GameManager.Instance.SetGameDataNickName(sendName);
        

        isRankingStillBlack = true;
        // Both first-time naming and renaming go through GetRankingData, which saves the score
        // under the stored name.
        GetRankingData();
    }




    /// <summary>
    /// ランキング：リネーム
    /// リネームボタンを押した時
    /// 名前入力ウインドウ表示
    /// </summary>
    private void OnRename() {
        // Renaming reuses the name window, prefilled with the current nickname, and sends its
        // result to OnReSetName.
        uiWindowController.EventOnClose.RemoveAllListeners();
        uiWindowController.EventOnSetName.RemoveAllListeners();
        uiWindowController.EventOnClose.AddListener(OnCloseWindowRankingSetName);
        uiWindowController.EventOnSetName.AddListener(OnReSetName);
        uiWindowController.OpenWindowRankingSetName(GameManager.Instance.GameData.nickName, true);
    }

    /// <summary>
    /// アカウント名：再設定完了通知
    /// </summary>
    private void OnReSetName() {
	    CustomDebug.log("[HomeController] OnReSetName");
	    
        // Same steps as OnSetName; only the window's entry point differs.
        uiWindowController.EventOnClose.RemoveAllListeners();
        uiWindowController.EventOnSetName.RemoveAllListeners();

        uiWindowController.ShowLoading();

        SendScore(uiWindowController.currentNickName);
    }

    /// <summary>
    /// Shared failure path for ranking requests and store purchases; it hides loading, rebinds
    /// close and opens the error window.
    /// </summary>
    private void OpenWindowError() {
        uiWindowController.HideLoading();
        uiWindowController.EventOnClose.RemoveAllListeners();
        uiWindowController.EventOnClose.AddListener(OnCloseWindowError);
        uiWindowController.OpenWindowError();
    }

    private void OnCloseWindowError() {
        uiWindowController.EventOnClose.RemoveAllListeners();
        // Closing the error window is what re-enables the UI after a failed request or purchase.
        uiSetIsDisable(false);
    }

    /// <summary>
    /// 武器庫へ
    /// </summary>
    private void OpenWeapon() {
        // Mirror of OpenMap: map listeners are removed, then the armory is shown and wired.
        CustomDebug.log("[HomeController] OpenWeapon");

        //マップシーンUIのイベント削除
        uiMapController.stageSellectEvent.RemoveListener(OnStageSelect);
        uiMapController.difficultySellectEvent.RemoveListener(OnDifficultySelect);
        uiMapController.playBallEvent.RemoveListener(OnPlayBall);
        uiMapController.playAdEvent.RemoveListener(OnClickPlayAd);
        uiMapController.EventOnRanking.RemoveAllListeners();

        //マップシーンUI設定
        UiMap.SetActive(false);
        MapFixedView.SetActive(false);
        Bg.SetActive(false);

        //武器庫のUI設定
        WeaponFixedView.SetActive(true);
        UiWeapon.SetActive(true);

        // Armory listeners are added without clearing first; OpenMap removes these four and clears
        // EventBatShop, so switching views keeps one each.
        uiWeaponController.EventBatSelect.AddListener(OnBatSelect);
        uiWeaponController.EventBatBuy.AddListener(OnBatBuy);
        uiWeaponController.EventBatLevelUp.AddListener(OnBatLevelUp);
        uiWeaponController.EventBatEvolution.AddListener(OnBatEvolution);
        uiWeaponController.EventBatShop.AddListener(HudOnShop);
        // Init runs after the listeners are bound, with the current GameData.
        uiWeaponController.Init(GameManager.Instance.GameData);
    }

    /// <summary>
    /// Bat選択
    /// </summary>
    private void OnBatSelect() {
        CustomDebug.log("[HomeController] OnBatSelect / bat = " + uiWeaponController.selectedBatNum);

        if (isTransition) {
            return;
        }
        // Only an owned bat (level above 0) becomes lastBat; selecting an unowned one still
        // refreshes the armory view.
        if (GameManager.Instance.GameData.batList[uiWeaponController.selectedBatNum - 1] > 0) {
            GameManager.Instance.SetGameDataLastBat(uiWeaponController.selectedBatNum);
        }

        uiWeaponController.OnBatSelect(GameManager.Instance.GameData);
    }

    /// <summary>
    /// Bat購入
    /// </summary>
    private void OnBatBuy() {
        if (isTransition) {
            return;
        }
        CustomDebug.log("[HomeController] OnBatBuy / bat = " + uiWeaponController.selectedBatNum);
        // The selected bat becomes lastBat before the price lookup; bat numbers are 1-based, so
        // bat 2 reads master data entry 1.
        GameManager.Instance.SetGameDataLastBat(uiWeaponController.selectedBatNum);

        BatMasterData batMasterData = GameManager.Instance.GetBatMasterDatas()[GameManager.Instance.GameData.lastBat - 1];

        int batLv = GameManager.Instance.GameData.batList[GameManager.Instance.GameData.lastBat - 1];
        batLv = batLv == 0 ? 1 : batLv;
        int price = batMasterData.PRICE;
        CustomDebug.log("price = " + price);
        // With too few coins nothing changes, but analytics and the UI refresh still run.
        if (GameManager.Instance.GameData.coin >= price) {
            // Coins are taken first, the header coin count is refreshed, then the bat's level
            // rises by one; buying a level-0 bat sets it to 1.
            GameManager.Instance.SetGameDataCoinNum(false, price);
            uiHudController.SetCoin(GameManager.Instance.GameData.coin);
            int newBatLv = GameManager.Instance.GameData.batList[GameManager.Instance.GameData.lastBat - 1] + 1;
            GameManager.Instance.SetGameDataBatList(GameManager.Instance.GameData.lastBat, newBatLv);
        }
		GameManager.Instance.AnalyticsBatBuy ();
        uiWeaponController.OnBatBuy(GameManager.Instance.GameData);
    }

    /// <summary>
    /// Bat強化
    /// </summary>
    private void OnBatLevelUp() {
        if (isTransition) {
            return;
        }
        CustomDebug.log("[HomeController] OnBatLevelUp / bat = " + uiWeaponController.selectedBatNum);
        GameManager.Instance.SetGameDataLastBat(uiWeaponController.selectedBatNum);
        BatMasterData batMasterData = GameManager.Instance.GetBatMasterDatas()[GameManager.Instance.GameData.lastBat - 1];

        int batLv = GameManager.Instance.GameData.batList[GameManager.Instance.GameData.lastBat - 1];
        batLv = batLv == 0 ? 1 : batLv;
        // Level 0 counts as 1, so cost index is level minus one: a level 3 bat pays CRI_COST[2].
        int price = batMasterData.CRI_COST[batLv - 1];
        CustomDebug.log("price = " + price);
        if (GameManager.Instance.GameData.coin >= price) {
            GameManager.Instance.SetGameDataCoinNum(false, price);
            uiHudController.SetCoin(GameManager.Instance.GameData.coin);
            int newBatLv = GameManager.Instance.GameData.batList[GameManager.Instance.GameData.lastBat - 1] + 1;
            GameManager.Instance.SetGameDataBatList(GameManager.Instance.GameData.lastBat, newBatLv);
        }
		GameManager.Instance.AnalyticsBatLevelUp ();
        uiWeaponController.OnBatLevelUp(GameManager.Instance.GameData);
    }

    /// <summary>
    /// Acts on GameData.lastBat as left by a select, buy or level-up, and charges the bat's
    /// SKILL_NUM in coins.
    /// </summary>
    private void OnBatEvolution() {
        if (isTransition) {
            return;
        }
        CustomDebug.log("[HomeController] OnBatEvolution / bat = " + uiWeaponController.selectedBatNum);
        BatMasterData batMasterData = GameManager.Instance.GetBatMasterDatas()[GameManager.Instance.GameData.lastBat - 1];

        int batLv = GameManager.Instance.GameData.batList[GameManager.Instance.GameData.lastBat - 1];
        batLv = batLv == 0 ? 1 : batLv;
        int price = batMasterData.SKILL_NUM;
        CustomDebug.log("price = " + price);
        if (GameManager.Instance.GameData.coin >= price) {
            GameManager.Instance.SetGameDataCoinNum(false, price);
            uiHudController.SetCoin(GameManager.Instance.GameData.coin);
            // Evolution is recorded only when coins cover the price; the view refresh runs either
            // way.
            GameManager.Instance.SetGameDataBatEvolutionList(GameManager.Instance.GameData.lastBat);
        }
		GameManager.Instance.AnalyticsBatPowerUp ();
        uiWeaponController.OnBatEvolution(GameManager.Instance.GameData);
    }


    /// <summary>
    /// HUD：バトル
    /// </summary>
    private void HudOnBattle() {
        // The HUD battle button reopens the map, rebuilding its listeners and view.
        OpenMap();
    }

    /// <summary>
    /// HUD：武器庫
    /// </summary>
    private void HudOnWeapon() {
        OpenWeapon();
    }

    /// <summary>
    /// HUD：ミッション
    /// </summary>
    private void HudOnMission() {
        CustomDebug.log("[HomeController] HudOnMission");

        // Disabled UI is re-enabled by OnCloseWindowMission.
        uiSetIsDisable(true);

        uiWindowController.EventOnClose.RemoveAllListeners();
        uiWindowController.EventOnGetClick.RemoveAllListeners();
        uiWindowController.EventOnClose.AddListener(OnCloseWindowMission);
        // The get button on a mission row calls MissionIncentiveGet while the window stays open.
        uiWindowController.EventOnGetClick.AddListener(MissionIncentiveGet);
        uiWindowController.OpenWindowMission(GameManager.Instance.GameData.starAllNum, GameManager.Instance.GameData.missionList, GameManager.Instance.GetMissionMasterDatas());
    }

    /// <summary>
    /// HUD：設定
    /// </summary>
    private void HudOnSetting() {
        CustomDebug.log("[HomeController] HudOnSetting");

        uiSetIsDisable(true);

        uiWindowController.EventOnClose.RemoveAllListeners();
        uiWindowController.EventOnClose.AddListener(OnCloseWindowSetting);
        uiWindowController.OpenWindowSetting();
    }

    /// <summary>
    /// HUD：ショップ
    /// The shop panel holds the three entries of obj (0 noad, 1 legendbat, 2 thunderbat); each
    /// buys its product through the store.
    /// </summary>
    private void HudOnShop() {
        CustomDebug.log("[HomeController] HudOnShop");

        uiSetIsDisable(true);
        // Every button's listeners are cleared before the three are bound, so opening the shop
        // again does not stack purchases.
        for (int i = 0; i < obj.Length; i++) {
            obj[i].GetComponent<Button>().onClick.RemoveAllListeners();
        }
        obj[0].GetComponent<Button>().onClick.AddListener(OnBuyNoAd);
        obj[1].GetComponent<Button>().onClick.AddListener(OnBuyLegendBat);
        obj[2].GetComponent<Button>().onClick.AddListener(OnBuyThunderBat);
        // The close button is found by name under the shop panel and rebound on each open.
        Button buttonClose = ShopUi.transform.Find("ButtonClose").GetComponent<Button>();
        buttonClose.onClick.RemoveAllListeners();
        buttonClose.onClick.AddListener(OnCloseShop);
        ShopUi.showUi();
    }

    /// <summary>
    /// Looked up on each access from the parent of obj[0]; the shop entries must share that parent,
    /// which carries newUI.
    /// </summary>
    private newUI ShopUi {
        get { return obj[0].transform.parent.GetComponent<newUI>(); }
    }

    private void OnCloseShop() {
        // Closing the shop re-enables the UI; a purchase hides the panel and leaves the UI
        // disabled until its result window closes.
        ShopUi.hideUi();
        uiSetIsDisable(false);
    }

    private void OnBuyNoAd() {
        BuyShopItem(ShopData.ID_CoinX3NoAd);
    }

    private void OnBuyLegendBat() {
        BuyShopItem(ShopData.ID_LegendBat);
    }

    private void OnBuyThunderBat() {
        BuyShopItem(ShopData.ID_ThunderBat);
    }

    /// <summary>
    /// The shop panel hides before the store call; success goes to OnPurchaseSuccess and any
    /// failure message is dropped in favour of the error window.
    /// </summary>
    private void BuyShopItem(string productId) {
        CustomDebug.log("[HomeController] BuyShopItem / " + productId);
        ShopUi.hideUi();
        GameIAPManager.BuyItem(productId, OnPurchaseSuccess, (string msg) => OpenWindowError());
    }

    /// <summary>
    /// The store took the payment (GameManager has saved the flag): the entry is hidden, a bat
    /// joins the armory (legend 11, thunder 12, in obj order) and the thank-you window opens.
    /// </summary>
    private void OnPurchaseSuccess(string productId) {
        bool isNoAd = productId == ShopData.ID_CoinX3NoAd;
        bool isLegendBat = productId == ShopData.ID_LegendBat;
        bool isThunderBat = productId == ShopData.ID_ThunderBat;
        // Any id other than no-ad or legend bat maps to entry 2.
        int itemNum = isNoAd ? 0 : isLegendBat ? 1 : 2;
        obj[itemNum].SetActive(false);

        // Bat purchases add the bat at level 1 and make it lastBat; the armory refreshes only when
        // its panel is active.
        if (!isNoAd) {
            int batNum = (int)(isLegendBat ? WeaponNum.WEAPON_NUMBER.ANNAORTHER : WeaponNum.WEAPON_NUMBER.OPTIONBAT);
            GameManager.Instance.SetGameDataBatList(batNum, 1);
            GameManager.Instance.SetGameDataLastBat(batNum);
            // When the armory is hidden it reads the new data on its next Init in OpenWeapon.
            if (UiWeapon.activeInHierarchy) {
                uiWeaponController.OnBatShopBuy(GameManager.Instance.GameData);
            }
        }

        uiWindowController.EventOnClose.RemoveAllListeners();
        uiWindowController.EventOnClose.AddListener(OnCloseWindowThankyouShop);
        uiWindowController.OpenWindowThankyouShop(isNoAd, isThunderBat, isLegendBat);

        // Only the three item events are listed, indexed as obj.
        UnityEvent[] purchaseEvents = { EventPurchaseSuccsess1, EventPurchaseSuccsess2, EventPurchaseSuccsess3 };
        purchaseEvents[itemNum].Invoke();
    }

    private void OnCloseWindowThankyouShop() {
        uiWindowController.EventOnClose.RemoveAllListeners();
        // Closing the thank-you window ends the purchase flow and re-enables the UI.
        uiSetIsDisable(false);
    }

    /// <summary>
    /// HUD：ゲーム外へ移動
    /// </summary>
    private void InTransition() {
        CustomDebug.log("[HomeController] InTransition");
        // While true, map and armory handlers return at once.
        isTransition = true;
    }

    /// <summary>
    /// HUD：ゲーム外から復帰
    /// </summary>
    private void EndTransition() {
        CustomDebug.log("[HomeController] EndTransition");
        // Cleared by the HUD when it returns from the transition.
        isTransition = false;
    }

    /// <summary>
    /// ウインドウ：ミッション：閉じた時の処理
    /// </summary>
    private void OnCloseWindowMission() {
        CustomDebug.log("[HomeController] OnCloseWindowMission");

        // Mission alerts are refreshed from missionList after the window closes, so rewards
        // claimed in it show at once.
        uiWindowController.EventOnClose.RemoveAllListeners();
        uiWindowController.EventOnGetClick.RemoveAllListeners();

        uiSetIsDisable(false);

        uiHudController.SetMissionAlert(GameManager.Instance.GameData.missionList);
    }

    /// <summary>
    /// インセンティブ授与
    /// </summary>
    private void MissionIncentiveGet() {
        CustomDebug.log("[HomeController] MissionIncentiveGet");

        CustomDebug.log("No." + uiWindowController.currentMissionNum + " のインセンティブを授与 & 保存するよ");

        // currentMissionNum is used as a 0-based index into the mission master list, unlike the
        // 1-based bat and stage numbers.
        int missionNum = uiWindowController.currentMissionNum;
        MissionMasterData missionMasterData = GameManager.Instance.GetMissionMasterDatas()[missionNum];
        CustomDebug.log("star数 " + missionMasterData.starNum + "個のインセンティブ");
        CustomDebug.log("あげるのは " +
            missionMasterData.type + " を " + missionMasterData.value);

        // Reward types are matched by exact string; an unknown type grants nothing but the mission
        // is still marked done.
        if (missionMasterData.type == "coin") {
            // Coins are added and the header updated at once; stamina and power changes are only
            // stored.
            GameManager.Instance.SetGameDataCoinNum(true, missionMasterData.value);
            uiHudController.SetCoin(GameManager.Instance.GameData.coin);
        } else if (missionMasterData.type == "stamina") {
            GameManager.Instance.SetGameDataStaminaMax(missionMasterData.value);
        } else if (missionMasterData.type == "power") {
            GameManager.Instance.SetGameDataBatEvolutionEnable(missionMasterData.value);
        }
        // Marked done after granting, then the window updates its row.
        GameManager.Instance.SetGameDataMissionIncentiveGetDone(missionNum);
        uiWindowController.GetDoneMission();
    }

    /// <summary>
    /// ウインドウ：設定：閉じた時の処理
    /// </summary>
    private void OnCloseWindowSetting() {
        CustomDebug.log("[HomeController] OnCloseWindowSetting");

        uiWindowController.EventOnClose.RemoveAllListeners();
        uiSetIsDisable(false);
    }

    /// <summary>
    /// UI非活性化
    /// </summary>
    private void uiSetIsDisable(bool isDisable) {
        // HUD is always toggled; map and armory only when active in the hierarchy, so a hidden
        // panel keeps its last state.
        uiHudController.SetIsDisable(isDisable);
        if (UiMap.activeInHierarchy) uiMapController.SetIsDisable(isDisable);
        if (UiWeapon.activeInHierarchy) uiWeaponController.SetIsDisable(isDisable);
    }

    /// <summary>
    /// ウインドウ：レビューリクエスト：閉じた時の処理
    /// </summary>
    private void OnCloseWindowRategame() {
        CustomDebug.log("[HomeController] OnCloseWindowRategame");

        // Review window's close only clears its listener and re-enables the UI.
        uiWindowController.EventOnClose.RemoveAllListeners();
        uiSetIsDisable(false);
    }

    /// <summary>
    /// App]全クリ時コングラチュレーションウィンドウ表示
    /// </summary>
    private IEnumerator ShowWindowCongratulations() {
        // Waits 0.75 s of scaled time before opening, after the map view has been set up.
        yield return new WaitForSeconds(0.75f);
        uiWindowController.EventOnClose.RemoveAllListeners();
        uiWindowController.EventOnClose.AddListener(OnCloseWindowCongratulations);
        uiWindowController.OpenWindowCongratulations();
    }

    /// <summary>
    /// ウインドウ：Congratulations：閉じた時の処理
    /// </summary>
    private void OnCloseWindowCongratulations() {
        CustomDebug.log("[HomeController] OnCloseWindowCongratulations");

        uiWindowController.EventOnClose.RemoveAllListeners();
        // Footer fill, held back by OpenMap for the all-clear case, runs here.
        uiHudController.InitFooter(GameManager.Instance.GameData);
        uiSetIsDisable(false);
    }

    /// <summary>
    /// ウインドウ：初回名前入力：閉じた時の処理
    /// </summary>
    private void OnCloseWindowRankingSetName() {
        CustomDebug.log("[HomeController] OnCloseWindowRankingSetName");

        // Clears both listeners bound for the name window, then re-enables the UI.
        uiWindowController.EventOnClose.RemoveAllListeners();
        uiWindowController.EventOnSetName.RemoveAllListeners();
        uiSetIsDisable(false);
    }

    /// <summary>
    /// ウインドウ：ランキング：閉じた時の処理
    /// </summary>
    private void OnCloseWindowRanking() {
        CustomDebug.log("[HomeController] OnCloseWindowRanking");

        // Clears the ranking window's close and rename bindings.
        uiWindowController.EventOnClose.RemoveAllListeners();
        uiWindowController.EventOnRename.RemoveAllListeners();
        uiSetIsDisable(false);
    }


    /// <summary>
    /// App起動後エラーなどリスタートのウィンドウを表示するよ
    /// </summary>
    private IEnumerator ShowWindowRestart() {
        // Same 0.75 s delay as the congratulations window; close and yes both get rebound.
        yield return new WaitForSeconds(0.75f);
        uiWindowController.EventOnClose.RemoveAllListeners();
        uiWindowController.EventOnClose.AddListener(OnCloseWindowRestart);
        uiWindowController.EventOnYes.RemoveAllListeners();
        uiWindowController.EventOnYes.AddListener(RestartGame);
        uiWindowController.OpenWindowRestart();
    }

    /// <summary>
    /// ウインドウ：リスタート：閉じた時の処理
    /// </summary>
    private void OnCloseWindowRestart() {
        CustomDebug.log("[HomeController] OnCloseWindowRestart");

        // Play mode is reset to 0 before the footer is filled; OpenMap offers this window only
        // while GameData.lastPlayMode is not 0.
        GameManager.Instance.SetLastPlayMode(0);

        uiWindowController.EventOnClose.RemoveAllListeners();
        uiWindowController.EventOnYes.RemoveAllListeners();
        uiHudController.InitFooter(GameManager.Instance.GameData);
        uiSetIsDisable(false);
    }

    /// <summary>
    /// ゲームをリスタート
    /// </summary>
    private void RestartGame() {
        CustomDebug.log("[HomeController] RestartGame");

        // Listeners are cleared before the transition so a late click cannot run close or yes
        // again.
        uiWindowController.EventOnClose.RemoveAllListeners();
        uiWindowController.EventOnYes.RemoveAllListeners();

        // Music fades over 2 s while the HUD plays its restart transition, and the game scene
        // loads when TransitionEndEvent fires.
        SoundManager.Instance.FadeOutBGM(2f);
        uiHudController.TransitionEndEvent.AddListener(GoGameRestart);
        uiHudController.ShowTransitionRestartGame();
    }

    private void GoGameRestart() {
        // All transition listeners are cleared before the scene load, so GoGameRestart runs once
        // per restart.
        uiHudController.TransitionEndEvent.RemoveAllListeners();
        GameManager.Instance.LoadSceneGame();
    }
}

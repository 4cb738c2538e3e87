/*
 * Drives the in-game heads-up display and the end-of-game result screens on a Canvas. Awake finds
 * every child panel by name and hides all of them except the transition overlay; callers then show
 * the gauges, ball counts, judge and combo popups as play goes on. Several steps are chained
 * through events: a panel is shown, a method here subscribes to that panel's myEvent, and the
 * handler unsubscribes itself before moving on. This is how the play-ball animation ends, how the
 * mission result leads to the score screen, and how the score screen leads to a black transition
 * and the map scene. Normal and revenge modes share the HP and SP gauges but use separate ball
 * counters and result controllers. Values needed later in a chain, such as coins, hit timings, win
 * state and revenge score data, are cached in fields between calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UiController : MonoBehaviour
{
    /// <summary>
    /// X offsets for the SP and bat HP gauges. Init and ChangeBat flip their signs so the two
    /// gauges swap sides when batterPos changes.
    /// </summary>
    int spX = 102;
    int hpX = 20;
    private Vector3 topLeft;
    private Vector3 bottomRight;

    /// <summary>
    /// Raised by OnShowPlayBall once the play-ball animation reports it is done, just before the
    /// image is hidden.
    /// </summary>
    public UnityEvent EndPlayBallAnimationEvent = new UnityEvent();
    /// <summary>
    /// Raised by OnPause. The button stays unresponsive after that until Resume adds OnPause back.
    /// </summary>
    public UnityEvent EventPause = new UnityEvent();

    /// <summary>
    /// Raised by OpenRevengeScoreBg when the revenge mission step is over, whether or not the
    /// mission screen was shown.
    /// </summary>
    public UnityEvent EventShowRevengeModeScoreBG = new UnityEvent();

    Canvas uiCanvas;
    
    Slider enemyHpGauge;
    GaugeIconController ufoIconController;

    Slider batHpGauge;
    GaugeIconController batIconController;

    /// <summary>
    /// Digit images for the bat damage readout, from ones to thousands, each driven by its own
    /// NumberController. SetBatDamageNum shows only as many of them as the value has digits.
    /// </summary>
    Image BatDamageNum1;
    NumberController BatDamageNum1Con;
    Image BatDamageNum10;
    NumberController BatDamageNum10Con;
    Image BatDamageNum100;
    NumberController BatDamageNum100Con;
    Image BatDamageNum1000;
    NumberController BatDamageNum1000Con;

    Image PlayBall;
    SimpleAnimation PlayBallAnimationContoroller;
    Image BallCount;
    BallCountController ballCountController;

    // リベンジ用
    BallCountRevengeController ballCountRevengeController;
    
    Image judge;
    JudgeController judgeController;
    Image combo;
    ComboController comboController;
    SpGaugeController spGaugeController;

    Button ButtonPause;

    ResultMissionController resultMissionController;
    ResultScoreController resultScoreController;

    Image Win;
    TransitionBlackController transitionBlackController;

    // リベンジ用
    ResultMissionRevengeController resultMissionRevengeController;
    ResultScoreRevengeController resultScoreRevengeController;
    
    /// <summary>
    /// Cached by ShowResult and read later by ShowScore and the coin handlers. ShowScore may only
    /// run after the mission screen raises its event, so these values cannot be passed to it
    /// directly.
    /// </summary>
    List<string> hitTimingList;
    int coinNum;
    bool isWin;
    /// <summary>
    /// Set in Init. It picks which ball counter SetBallNum drives; the other counter is left
    /// untouched.
    /// </summary>
    bool isRevenge;
    /// <summary>
    /// Stored by ShowResultRevenge and read by ShowScoreRevenge and the revenge coin handlers, so
    /// ShowResultRevenge has to run before any of them.
    /// </summary>
    RevengeScoreData revengeScoreData;
    /// <summary>
    /// Each panel is found by name with transform.Find, which searches direct children only. A
    /// missing or renamed child makes Find return null, and the GetComponent call after it then
    /// throws, ending Awake early. Every HUD and result panel ends up inactive, so nothing shows
    /// until Init or a Show method turns it on.
    /// </summary>
    void Awake()
    {
        // canvas取得
        uiCanvas = gameObject.GetComponent<Canvas>();

        // 体力ゲージ取得
        enemyHpGauge = gameObject.transform.Find("EnemyHpGauge").GetComponent<Slider>();
        Image ufoIconImage = enemyHpGauge.gameObject.transform.Find("IconUfo").GetComponent<Image>();
        ufoIconController = ufoIconImage.GetComponent<GaugeIconController>();
        enemyHpGauge.gameObject.SetActive(false);

        batHpGauge = gameObject.transform.Find("BatHpGauge").GetComponent<Slider>();
        Image batHpIconImage = batHpGauge.gameObject.transform.Find("IconBat").GetComponent<Image>();
        batIconController = batHpIconImage.GetComponent<GaugeIconController>();
        
        BatDamageNum1 = batHpGauge.gameObject.transform.Find("BatDamageNum1").GetComponent<Image>();
        BatDamageNum1Con = BatDamageNum1.GetComponent<NumberController>();
        BatDamageNum10 = batHpGauge.gameObject.transform.Find("BatDamageNum10").GetComponent<Image>();
        BatDamageNum10Con = BatDamageNum10.GetComponent<NumberController>();
        BatDamageNum100 = batHpGauge.gameObject.transform.Find("BatDamageNum100").GetComponent<Image>();
        BatDamageNum100Con = BatDamageNum100.GetComponent<NumberController>();
        BatDamageNum1000 = batHpGauge.gameObject.transform.Find("BatDamageNum1000").GetComponent<Image>();
        BatDamageNum1000Con = BatDamageNum1000.GetComponent<NumberController>();
        // The digits are hidden one by one before their parent gauge is deactivated. This way they
        // stay hidden when Init reactivates the gauge.
        HideBatDamageNum();

        batHpGauge.gameObject.SetActive(false);

        PlayBall = gameObject.transform.Find("PlayBall").GetComponent<Image>();
        PlayBallAnimationContoroller = PlayBall.GetComponent<SimpleAnimation>();
        PlayBall.gameObject.SetActive(false);

        BallCount = gameObject.transform.Find("BallCount").GetComponent<Image>();
        ballCountController = BallCount.GetComponent<BallCountController>();
        BallCount.gameObject.SetActive(false);

        ballCountRevengeController = gameObject.transform.Find("BallCountRevenge").GetComponent<BallCountRevengeController>();
        ballCountRevengeController.gameObject.SetActive(false);

        judge = gameObject.transform.Find("Judge").GetComponent<Image>();
        judgeController = judge.GetComponent<JudgeController>();
        judge.gameObject.SetActive(false);

        combo = gameObject.transform.Find("Combo").GetComponent<Image>();
        comboController = combo.GetComponent<ComboController>();
        combo.gameObject.SetActive(false);

        spGaugeController = gameObject.transform.Find("SpGauge").GetComponent<SpGaugeController>();
        spGaugeController.gameObject.SetActive(false);

        resultMissionController = gameObject.transform.Find("ResultMissionNormal").GetComponent<ResultMissionController>();
        resultMissionController.gameObject.SetActive(false);
        resultScoreController = gameObject.transform.Find("ResultScore").GetComponent<ResultScoreController>();
        resultScoreController.gameObject.SetActive(false);

        Win = gameObject.transform.Find("Win").GetComponent<Image>();
        Win.gameObject.SetActive(false);

        // TransitionUi is the only panel left active here, because Start decides whether it hides
        // at once or plays its outgoing transition.
        transitionBlackController = gameObject.transform.Find("TransitionUi").GetComponent<TransitionBlackController>();

        resultMissionRevengeController = gameObject.transform.Find("ResultMissionRevenge").GetComponent<ResultMissionRevengeController>();
        resultMissionRevengeController.gameObject.SetActive(false);
        resultScoreRevengeController = gameObject.transform.Find("ResultScoreRevenge").GetComponent<ResultScoreRevengeController>();
        resultScoreRevengeController.gameObject.SetActive(false);


        // objectから取

        ButtonPause = GameObject.Find("ButtonPause").GetComponent<Button>();
        // GameObject.Find searches the whole scene but returns only active objects, so ButtonPause
        // must be active when Awake runs. It is hidden right after and shown again by
        // ShowPauseButton.
        ButtonPause.gameObject.SetActive(false);
    }

    void Start()
    {
        // A FirstPlay of 0 plays the outgoing black transition; any other value hides the overlay
        // at once. GoHome later moves FirstPlay from 0 to 1.
        if (GameManager.Instance.FirstPlay != 0)
        {
          transitionBlackController.Hide();
        }else
        {
          transitionBlackController.OutTransition();
        }
    }

    public void SetScreenSize(Vector3 tl, Vector3 br)
    {
        // Both world points are converted to screen pixels through the main camera; Camera.main
        // has to exist when this is called.
        topLeft = RectTransformUtility.WorldToScreenPoint(Camera.main, tl);
        bottomRight = RectTransformUtility.WorldToScreenPoint(Camera.main, br);
    }

    public void ShowPauseButton()
    {
        ButtonPause.gameObject.SetActive(true);
        // Clearing the listeners before adding one keeps repeated calls from stacking several
        // OnPause listeners on the same button.
        ButtonPause.onClick.RemoveAllListeners();
        ButtonPause.onClick.AddListener(OnPause);
    }

    public void HidePauseButton()
    {
        ButtonPause.gameObject.SetActive(false);
        ButtonPause.onClick.RemoveListener(OnPause);
    }

    /// <summary>
    /// Must run after Awake, since it uses the references Awake found. Both HP sliders start full
    /// because maxValue and value get the same number. The isRevenge flag stored here decides which
    /// ball counter is used for the rest of the game.
    /// </summary>
    public void Init(int maxEnemyHp, 
      int maxBatHp, 
      int stageNum, 
      int batterPos, 
      int batNum,
      bool isRevenge)
    {
        this.isRevenge = isRevenge;

        // 体力ゲージを設定
        enemyHpGauge.gameObject.SetActive(true);
        enemyHpGauge.maxValue = maxEnemyHp;
        enemyHpGauge.value = maxEnemyHp;

        batHpGauge.gameObject.SetActive(true);
        batHpGauge.maxValue = maxBatHp;
        batHpGauge.value = maxBatHp;

        ufoIconController.SetIcon(stageNum, 3);
        batIconController.SetIcon(batNum, batterPos);


        // spゲージを設定
        spGaugeController.gameObject.SetActive(true);

        // posを設定
        var hp_pos = batHpGauge.gameObject.transform.localPosition;
        var sp_pos = spGaugeController.gameObject.transform.localPosition;
        // Example: with batterPos 0, the HP gauge moves to x = -20 and the SP gauge to x = 102.
        // Any other batterPos gives 20 and -102. The y and z values are kept from the current
        // positions.
        if (batterPos == 0)
        {
          batHpGauge.gameObject.transform.localPosition = new Vector3(hpX * -1, hp_pos.y, hp_pos.z);
          spGaugeController.gameObject.transform.localPosition = new Vector3(spX, sp_pos.y, sp_pos.z);
        }else
        {
          batHpGauge.gameObject.transform.localPosition = new Vector3(hpX , hp_pos.y, hp_pos.z);
          spGaugeController.gameObject.transform.localPosition = new Vector3(spX * -1, sp_pos.y, sp_pos.z);
        }
    }

    void OnPause()
    {
        // Removing every listener makes further taps do nothing until Resume runs. Each Resume
        // call adds one more OnPause listener, so Resume should follow exactly one pause.
        ButtonPause.onClick.RemoveAllListeners();
        EventPause.Invoke();
    }

    public void Resume()
    {
        ButtonPause.onClick.AddListener(OnPause);
    }

    public void ShowPlayBall()
    {
        PlayBall.gameObject.SetActive(true);
        // The listener is added on each call and removed again in OnShowPlayBall, so each run of
        // the animation calls the handler once.
        PlayBallAnimationContoroller.myEvent.AddListener(OnShowPlayBall);
        PlayBall.GetComponent<Animator>().Play("PlayBall");
    }

    void OnShowPlayBall()
    {
        PlayBallAnimationContoroller.myEvent.RemoveListener(OnShowPlayBall);
        // The end event is raised before the image is hidden, so listeners still see the play-ball
        // image active.
        EndPlayBallAnimationEvent.Invoke();
        PlayBall.gameObject.SetActive(false);
    }

    public void SetBallNum(int ballNum)
    {
        if(!isRevenge)
        {
          BallCount.gameObject.SetActive(true);
          ballCountController.SetNum(ballNum);
        }else
        {
          ballCountRevengeController.gameObject.SetActive(true);
          ballCountRevengeController.SetNum(ballNum);
        }
    }

    public void SetEnemyHpGauge(float hp, 
      float beforeHp = 0f, 
      float dmg = 0f, 
      bool isAnimation = false)
    {
        // Without animation the slider jumps straight to hp. With animation a coroutine steps it
        // down from beforeHp over ten frames.
        if(!isAnimation){
          enemyHpGauge.value = hp;
        }else{
          StartCoroutine(EnemyHpGaugeAnimation(hp, beforeHp, dmg));
        }
    }

    IEnumerator EnemyHpGaugeAnimation(float enemyHp, float beforeHp, float dmg)
    {
        // Example: beforeHp 100 and dmg 30 give 97, 94, and so on down to 70, one step per frame.
        // The Slider clamps any value outside its min and max.
        for(int i = 0; i < 10; i++){ 
          yield return null;
          beforeHp -= (dmg / 10f);
          enemyHpGauge.value = beforeHp;
        }

        // The last step sets the exact target, so the gauge ends on enemyHp even when beforeHp -
        // dmg differs from it.
        enemyHpGauge.value = enemyHp;
    }

    public void SetBatHpGauge(float hp, 
      float beforeHp = 0f, 
      float dmg = 0f, 
      bool isAnimation = false)
    {
      CustomDebug.log("[UiController] SetBatHpGauge");
        if(!isAnimation){
          batHpGauge.value = hp;
        }else{
          StartCoroutine(BatHpGaugeAnimation(hp, beforeHp, dmg));
        }
    }

    IEnumerator BatHpGaugeAnimation(float batHp, float beforeHp, float dmg)
    {
        int sDmg = 0;
        for(int i = 0; i < 10; i++){ 
          yield return null;
          beforeHp -= (dmg / 10f);
          // Each step adds the rounded-up tenth of dmg. Example: dmg 25 adds 3 per frame, showing
          // 3, 6, up to 24. On frames nine and ten the totals of 27 and 30 exceed 25 and are
          // skipped.
          sDmg += Mathf.CeilToInt(dmg / 10f);

          if(sDmg <= (int)dmg)
          {
            SetBatDamageNum(sDmg);
          }

          batHpGauge.value = beforeHp;
        }

        batHpGauge.value = batHp;
        // After the loop the readout shows the whole damage. In the example this is 25, which the
        // stepped totals never reached.
        SetBatDamageNum((int)dmg);
    }

    void SetBatDamageNum(int value)
    {
      // The branch chosen depends on the digit count. Values of five or more digits match no
      // branch and leave the readout as it was.
      int d = Digit(value);
      if(d == 1)
      {
        BatDamageNum1.gameObject.SetActive(true);
        BatDamageNum10.gameObject.SetActive(false);
        BatDamageNum100.gameObject.SetActive(false);
        BatDamageNum1000.gameObject.SetActive(false);

        BatDamageNum1Con.SetNum(value);
      }else if(d == 2)
      {
        BatDamageNum1.gameObject.SetActive(true);
        BatDamageNum10.gameObject.SetActive(true);
        BatDamageNum100.gameObject.SetActive(false);
        BatDamageNum1000.gameObject.SetActive(false);

        // value / 10 is already integer division, so FloorToInt only converts the result. Example:
        // 47 gives 4 tens and 7 ones.
        int _d10 = Mathf.FloorToInt(value / 10);
        BatDamageNum10Con.SetNum(_d10);

        int _d1 = value - (_d10 * 10);
        BatDamageNum1Con.SetNum(_d1);
      }else if(d == 3)
      {
        BatDamageNum1.gameObject.SetActive(true);
        BatDamageNum10.gameObject.SetActive(true);
        BatDamageNum100.gameObject.SetActive(true);
        BatDamageNum1000.gameObject.SetActive(false);

        // Example: 345 gives 3 hundreds, then (345 - 300) / 10 = 4 tens, then 345 - 300 - 40 = 5
        // ones.
        int _d100 = Mathf.FloorToInt(value / 100);
        BatDamageNum100Con.SetNum(_d100);

        int _d10 = Mathf.FloorToInt((value - (_d100 * 100)) / 10);
        BatDamageNum10Con.SetNum(_d10);

        int _d1 = value - (_d100 * 100) - (_d10 * 10);
        BatDamageNum1Con.SetNum(_d1);
      }else if(d == 4)
      {
        BatDamageNum1.gameObject.SetActive(true);
        BatDamageNum10.gameObject.SetActive(true);
        BatDamageNum100.gameObject.SetActive(true);
        BatDamageNum1000.gameObject.SetActive(true);

        int _d1000 = Mathf.FloorToInt(value / 1000);
        BatDamageNum1000Con.SetNum(_d1000);
        int _d100 = Mathf.FloorToInt((value - (_d1000 * 1000)) / 100);
        BatDamageNum100Con.SetNum(_d100);

        int _d10 = Mathf.FloorToInt((value - (_d1000 * 1000) - (_d100 * 100)) / 10);
        BatDamageNum10Con.SetNum(_d10);

        int _d1 = value - (_d1000 * 1000) - (_d100 * 100) - (_d10 * 10);
        BatDamageNum1Con.SetNum(_d1);
      }
    }

    int Digit(int num)
    {
      // Zero is handled on its own because Log10(0) is negative infinity, which would not give a
      // usable count.
      if (num == 0) return 1;
      // Example: Log10(345) is about 2.54, which truncates to 2, plus 1 gives 3 digits.
      return (int)Mathf.Log10(num) + 1;
    }

    public void HideBatDamageNum()
    {
        BatDamageNum1.gameObject.SetActive(false);
        BatDamageNum10.gameObject.SetActive(false);
        BatDamageNum100.gameObject.SetActive(false);
        BatDamageNum1000.gameObject.SetActive(false);
    }

    public void ShowJudge(string timing)
    {
        judge.gameObject.SetActive(true);
        // A listener is added on each call and OnShowJudge removes it, so one popup hides the
        // judge image once it signals through myEvent.
        judgeController.myEvent.AddListener(OnShowJudge);
        judgeController.SetJudge(timing);
    }

    void OnShowJudge()
    {          
      judgeController.myEvent.RemoveListener(OnShowJudge);
      judge.gameObject.SetActive(false);
    }

    public void ShowCombo(int comboNum)
    {
        CustomDebug.log("ShowCombo / comboNum = " + comboNum);
        combo.gameObject.SetActive(true);
        comboController.SetNum(comboNum);
    }

    public void HideCombo()
    {
        combo.gameObject.SetActive(false);
    }

    public void SetSpGauge(float spNum, bool isPlus)
    {
      spGaugeController.SetSp(spNum, isPlus);
    }
    public void ShowSpGaugeFullAnimation()
    {
      spGaugeController.ShowFullAnimation();
    }

    public void HideHud(bool isEnemyGauge = true)
    {
        HideCombo();
        // The flag is inverted: the default true hides the enemy gauge, while false turns it on.
        enemyHpGauge.gameObject.SetActive(!isEnemyGauge);
        BallCount.gameObject.SetActive(false);
        ballCountRevengeController.gameObject.SetActive(false);
    }

    public void ShowResult(List<int> beforeMissionList,  List<int> afterMissionList, List<string> hitTimingListh, int coinNumh)
    {
        hitTimingList = hitTimingListh; // 良いコンボ数
        coinNum = coinNumh; // ボールで獲得したコイン数
        // The win state comes only from the first entry of afterMissionList being 1.
        if(afterMissionList[0] == 1)
        {
          isWin = true;
        }else
        {
          isWin = false;
        }

        Win.gameObject.SetActive(isWin);

        // Missionに変化があったかどうか
        bool isMissionChanged = false;
        // Only the first four entries are compared, so both lists need at least four entries or
        // indexing throws ArgumentOutOfRangeException. Any entry going from 0 to 1 counts as a
        // change.
        for(int i = 0; i < 4; i++)
        {
          if(beforeMissionList[i] == 0 && afterMissionList[i] == 1)
          {
            isMissionChanged = true;
            break;
          }
        }

        // When a mission changed, ShowScore waits for the mission screen's event; otherwise it
        // runs at once.
        if(isMissionChanged)
        {
          resultMissionController.gameObject.SetActive(true);
          resultMissionController.myEvent.AddListener(ShowScore);
          resultMissionController.SetMissionAndShow(beforeMissionList, afterMissionList);
        }else
        {
          ShowScore();
        }
    }

    void ShowScore()
    {
        // ShowScore runs both directly and as the mission screen's handler. Removing a listener
        // that was never added has no effect, so the same steps serve both paths.
        resultMissionController.myEvent.RemoveListener(ShowScore);
        resultMissionController.gameObject.SetActive(false);
        resultScoreController.gameObject.SetActive(true);
        // These three listeners are added each time ShowScore runs. GoHome removes only the
        // goHomeEvent listener.
        resultScoreController.goHomeEvent.AddListener(GoHome);
        resultScoreController.playAdEvent.AddListener(OnAdCoinPlus);
        resultScoreController.noAdx3CoinEvent.AddListener(OnNoAdx3CoinPlus);//金＋ボタンを押して次に行くとき（金＋を押さない）
        resultScoreController.SetAndShowScore(hitTimingList, coinNum, isWin);
    }
  void OnNoAdx3CoinPlus()
    {
      // Example: 20 coins earned gives coin = 60. The code passes true and the extra 40 to
      // SetGameDataCoinNum, and the score screen is told about 60.
      int coin = coinNum * 3;
        GameManager.Instance.SetGameDataCoinNum(true, coin - coinNum);
        StartCoroutine(NoAdx3CoinPlus(coin));
    }

    IEnumerator NoAdx3CoinPlus(int plusCoinNum)
    {
        // タイミングずらして　金＋ボタンを押して次に行った時との差異をなくす
        yield return new WaitForSeconds(0.3f);
        resultScoreController.PlayAdCoinPlus(plusCoinNum);
    }
    void OnAdCoinPlus()
    {
        // Same arithmetic as OnNoAdx3CoinPlus; only the delay before PlayAdCoinPlus is shorter
        // here.
        int coin = coinNum * 3;
        GameManager.Instance.SetGameDataCoinNum(true, coin - coinNum);
           
        StartCoroutine(AdCoinPlus(coin));
    
    }

    IEnumerator AdCoinPlus(int plusCoinNum)
    {
        // タイミングずらして金＋ボタンを押して次に行った時との差異をなくす
        yield return new WaitForSeconds(0.1f);
        resultScoreController.PlayAdCoinPlus(plusCoinNum);
    }

    void GoHome()
    {
        resultScoreController.goHomeEvent.RemoveListener(GoHome);
        // The first finished game moves FirstPlay from 0 to 1 and sets NumShowTutorial to 3. Later
        // runs of Start then hide the overlay instead of playing the outgoing transition.
        if(GameManager.Instance.FirstPlay == 0)
        {//最上位ステージ（ホームで表示するステージ）を初期化
          GameManager.Instance.FirstPlay = 1;
          GameManager.Instance.NumShowTutorial = 3;
        }
        // The scene change waits until the black transition reports through myEvent that it has
        // finished.
        transitionBlackController.myEvent.AddListener(OnTransition);
        transitionBlackController.InTransition();
    }

    void OnTransition()
    {
        transitionBlackController.myEvent.RemoveListener(OnTransition);
        // The revenge path in OnTransitionRevenge records the same Normal mode before loading the
        // map.
        GameManager.Instance.SetLastPlayMode(LastPlayMode.Normal);
        GameManager.Instance.LoadSceneMap();
    }

    // リベンジ
    /// <summary>
    /// チェンジが発生したときに、HPの情報を入れ替える
    /// </summary>
    /// <param name="batHp">バットのHP</param>
    /// <param name="batterPos">どっち側にいるか</param>
    /// <param name="batNum">バットの番号</param>
    public void ChangeBat(
      int maxBatHp,
      int batHp, 
      int batterPos, 
      int batNum
      )
    {
      CustomDebug.log("[UiController] ChangeBat");
      CustomDebug.log("maxBatHp = " + maxBatHp + " / batHp = " + batHp + " / batterPos = " + batterPos + " / batNum = " + batNum);

      // Unlike Init, this leaves the enemy gauge alone and sets the current bat HP from batHp
      // instead of filling the gauge. The layout rule for batterPos is the same as in Init.
      batHpGauge.maxValue = maxBatHp;
      batHpGauge.value = batHp;
      batIconController.SetIcon(batNum, batterPos);

      // spゲージを設定
      spGaugeController.gameObject.SetActive(true);

      // posを設定
      var hp_pos = batHpGauge.gameObject.transform.localPosition;
      var sp_pos = spGaugeController.gameObject.transform.localPosition;
      if (batterPos == 0)
      {
        batHpGauge.gameObject.transform.localPosition = new Vector3(hpX * -1, hp_pos.y, hp_pos.z);
        spGaugeController.gameObject.transform.localPosition = new Vector3(spX, sp_pos.y, sp_pos.z);
      }else
      {
        batHpGauge.gameObject.transform.localPosition = new Vector3(hpX , hp_pos.y, hp_pos.z);
        spGaugeController.gameObject.transform.localPosition = new Vector3(spX * -1, sp_pos.y, sp_pos.z);
      }
    }

    /// <summary>
    /// リベンジモードのリザルトを表示する
    /// </summary>
    /// <param name="beforeMissionList"></param>
    /// <param name="afterMissionList"></param>
    public void ShowResultRevenge(
      List<int> beforeMissionList,
      List<int> afterMissionList,
      RevengeScoreData rsd,
      bool isWin
    )
    {
      CustomDebug.log("[UiController] ShowResultRevenge");
      revengeScoreData = rsd;
      this.isWin = isWin;
      // In revenge mode the win state comes from the caller rather than from the mission list.
      Win.gameObject.SetActive(this.isWin);
      batHpGauge.gameObject.SetActive(false);
      spGaugeController.gameObject.SetActive(false);
      ballCountRevengeController.gameObject.SetActive(false);

      // Missionに変化があったかどうか
      bool isMissionChanged = false;
      // Only the first two entries are compared, so both lists need at least two.
      for(int i = 0; i < 2; i++)
      {
        if(beforeMissionList[i] == 0 && afterMissionList[i] == 1)
        {
          isMissionChanged = true;
          break;
        }
      }

      if(resultMissionRevengeController == null) 
      {
        CustomDebug.log("なぜかresultMissionRevengeControllerがnullだから再取得するよ");
        resultMissionRevengeController = gameObject.transform.Find("ResultMissionRevenge").GetComponent<ResultMissionRevengeController>();
        CustomDebug.log("resultMissionRevengeController取得したよ");
      }

      // When a mission changed, OpenRevengeScoreBg waits for the revenge mission screen's event;
      // otherwise it runs at once.
      if(isMissionChanged)
      {
        resultMissionRevengeController.gameObject.SetActive(true);
        resultMissionRevengeController.myEvent.AddListener(OpenRevengeScoreBg);
        resultMissionRevengeController.SetMissionAndShow(beforeMissionList, afterMissionList);
      }else
      {
        OpenRevengeScoreBg();
      }
    }

    /// <summary>
    /// Clears every listener on the revenge mission screen, hides it and then lets listeners show
    /// the score background.
    /// </summary>
    void OpenRevengeScoreBg()
    {
      CustomDebug.log("[UiController] OpenRevengeScoreBg");
      resultMissionRevengeController.myEvent.RemoveAllListeners();
      resultMissionRevengeController.gameObject.SetActive(false);
      EventShowRevengeModeScoreBG.Invoke();
    }

    public void ShowScoreRevenge(bool isUpdateScore)
    {
      CustomDebug.log("[UiController] ShowScoreRevenge / isUpdateScore = " + isUpdateScore);

      if(resultScoreRevengeController == null) 
      {
        CustomDebug.log("なぜかresultScoreRevengeControllerがnullだから再取得するよ");
        resultScoreRevengeController = gameObject.transform.Find("ResultScoreRevenge").GetComponent<ResultScoreRevengeController>();
        CustomDebug.log("resultScoreRevengeController取得したよ");
      }

      // The listeners are added on each call, and GoHomeRevenge later removes only its own one.
      resultScoreRevengeController.gameObject.SetActive(true);
      resultScoreRevengeController.goHomeEvent.AddListener(GoHomeRevenge);
      resultScoreRevengeController.playAdEvent.AddListener(OnAdCoinPlusRevenge);
      resultScoreRevengeController.noAdx3CoinEvent.AddListener(OnNoAdx3CoinPlusRevenge);//金＋ボタンを押して次に行くとき（金＋を押さない）
      resultScoreRevengeController.SetAndShowScore(
        revengeScoreData,       
        isUpdateScore
      );
    }

    void OnNoAdx3CoinPlusRevenge()
    {
      // Example: a Coin of 15 gives coin = 45, so 30 is passed to SetGameDataCoinNum and 45 goes
      // to the score screen.
      int coin = revengeScoreData.Coin * 3;
        GameManager.Instance.SetGameDataCoinNum(true, coin - revengeScoreData.Coin);
        StartCoroutine(NoAdx3CoinPlusRevenge(coin));
    }

    IEnumerator NoAdx3CoinPlusRevenge(int plusCoinNum)
    {
        // タイミングずらして　金＋ボタンを押して次に行った時との差異をなくす
        yield return new WaitForSeconds(0.3f);
        resultScoreRevengeController.PlayAdCoinPlus(plusCoinNum);
    }

    void OnAdCoinPlusRevenge()
    {
        CustomDebug.log("[UiController] OnAdCoinPlusRevenge");
        int coin = revengeScoreData.Coin * 3;
        GameManager.Instance.SetGameDataCoinNum(true, coin - revengeScoreData.Coin);
           
        StartCoroutine(AdCoinPlusRevenge(coin));
    
    }

    IEnumerator AdCoinPlusRevenge(int plusCoinNum)
    {
        // タイミングずらして金＋ボタンを押して次に行った時との差異をなくす
        yield return new WaitForSeconds(0.1f);
        resultScoreRevengeController.PlayAdCoinPlus(plusCoinNum);
    }

    void GoHomeRevenge()
    {
        CustomDebug.log("[UiController] GoHomeRevenge");
        // Works like GoHome but skips the FirstPlay and tutorial update.
        resultScoreRevengeController.goHomeEvent.RemoveListener(GoHomeRevenge);

        transitionBlackController.myEvent.AddListener(OnTransitionRevenge);
        transitionBlackController.InTransition();
    }

    void OnTransitionRevenge()
    {
        CustomDebug.log("[UiController] OnTransitionRevenge");
        transitionBlackController.myEvent.RemoveListener(OnTransitionRevenge);
           
        GameManager.Instance.SetLastPlayMode(LastPlayMode.Normal);
        GameManager.Instance.LoadSceneMap();
    }

    /// <summary>
    /// These helpers only deactivate objects. Slider values stay as they were and show again when
    /// the objects are reactivated.
    /// </summary>
    public void HideEnemyHpGauge()
    {
      enemyHpGauge.gameObject.SetActive(false);
    }

    public void HideBatHpGauge()
    {
      batHpGauge.gameObject.SetActive(false);
    }

    public void HideSpGauge()
    {
      spGaugeController.gameObject.SetActive(false);
    }
}

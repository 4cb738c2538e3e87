/*
 * Drives the weapon detail panel: it fills the name, level and four stat gauges for one weapon,
 * and shows at most one action control that fits its level, evolution stage and the coins passed
 * in. SetBatDetail is the full refresh with fade-ins, and it records the weapon in currentBat.
 * SetChangeStatus is the lighter refresh that plays the level or evolution animation instead, and
 * it relies on currentBat from an earlier SetBatDetail. Taps go through the four On handlers. Each
 * handler is ignored while isAnimating is set; otherwise it disarms its button, plays a sound and
 * raises the matching public UnityEvent for the owner to act on.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class WeaponDetailController : MonoBehaviour {

  /// <summary>
  /// EventBuy, EventLevelUp, EventEvolution and EventShop are raised by OnBuy, OnLevelUp,
  /// OnEvolution and OnShop in that order. The panel changes no game data itself, so a listener
  /// must do the work and then call SetChangeStatus or SetBatDetail to redraw the panel and re-arm
  /// the buttons.
  /// </summary>
  public UnityEvent EventBuy = new UnityEvent ();
  public UnityEvent EventLevelUp = new UnityEvent ();
  public UnityEvent EventEvolution = new UnityEvent ();
  public UnityEvent EventShop = new UnityEvent ();

  // ゲージ
  private WeaponNameController nameCon;
  /// <summary>
  /// Each unit is fetched in Awake from a child of the same name. The hp, atk, cri and prt units
  /// receive the weapon number, the current stat and the level-10 stat of the same weapon.
  /// </summary>
  private WeaponLvUnitController lvCon;
  private WeaponHpUnitController hpCon;
  private WeaponAtkUnitController atkCon;
  private WeaponCriUnitController criCon;
  private WeaponPrtUnitController prtCon;

  // 解説
  private Image explain;

  // 購入ボタン
  private Button buttonBuy;
  /// <summary>
  /// Each action has a clickable Button and a disabled twin that is only an Image. Both carry a
  /// ButtonWeaponController used to print the cost, but only the Button ever gets a listener.
  /// </summary>
  private ButtonWeaponController buttonBuyController;
  private Image buttonBuyDisable;
  private ButtonWeaponController buttonBuyDisableController;

  // レベルアップボタン
  private Button buttonLevelUp;
  private ButtonWeaponController buttonLevelUpController;
  private Image buttonLevelUpDisable;
  private ButtonWeaponController buttonLevelUpDisableController;

  // 進化ボタン
  private Button buttonEvolution;
  private ButtonWeaponController buttonEvolutionController;
  private Image buttonEvolutionDisable;
  private ButtonWeaponController buttonEvolutionDisableController;

  // ショップボタン
  private Button buttonShop;

  // 各レベル100です
  private Image levelMax;
  // 各レベル進化してます
  private Image powerMax;

  // アニメーション中フラグ
  private bool isAnimating;

  // 選択中の武器
  private int currentBat;

  // Awake関数
  // 設定画面の項目取得
  void Awake()
  {
    // Transform.Find with a plain name searches direct children only. If one of these children is
    // missing, Find returns null and the chained GetComponent call throws, which stops Awake
    // before the remaining fields are set.
    nameCon = gameObject.transform.Find("WeaponName").GetComponent<WeaponNameController>();
    lvCon = gameObject.transform.Find("LvUnit").GetComponent<WeaponLvUnitController>();
    hpCon = gameObject.transform.Find("HpUnit").GetComponent<WeaponHpUnitController>();
    atkCon = gameObject.transform.Find("AtkUnit").GetComponent<WeaponAtkUnitController>();
    criCon = gameObject.transform.Find("CriUnit").GetComponent<WeaponCriUnitController>();
    prtCon = gameObject.transform.Find("PrtUnit").GetComponent<WeaponPrtUnitController>();
    explain = gameObject.transform.Find("Explain").GetComponent<Image>();
    buttonBuy = gameObject.transform.Find("ButtonBuy").GetComponent<Button>();
    // Each button's controller sits on the same object as the button, so it is read from that
    // gameObject rather than found by name.
    buttonBuyController = buttonBuy.gameObject.GetComponent<ButtonWeaponController>();
    buttonBuyDisable = gameObject.transform.Find("ButtonBuyDisable").GetComponent<Image>();
    buttonBuyDisableController = buttonBuyDisable.gameObject.GetComponent<ButtonWeaponController>();
    buttonLevelUp = gameObject.transform.Find("ButtonLevelUp").GetComponent<Button>();
    buttonLevelUpController = buttonLevelUp.gameObject.GetComponent<ButtonWeaponController>();
    buttonLevelUpDisable = gameObject.transform.Find("ButtonLevelUpDisable").GetComponent<Image>();
    buttonLevelUpDisableController = buttonLevelUpDisable.gameObject.GetComponent<ButtonWeaponController>();
    buttonEvolution = gameObject.transform.Find("ButtonEvolution").GetComponent<Button>();
    buttonEvolutionController = buttonEvolution.gameObject.GetComponent<ButtonWeaponController>();
    buttonEvolutionDisable = gameObject.transform.Find("ButtonEvolutionDisable").GetComponent<Image>();
    buttonEvolutionDisableController = buttonEvolutionDisable.gameObject.GetComponent<ButtonWeaponController>();
    buttonShop = gameObject.transform.Find("ButtonShop").GetComponent<Button>();
    levelMax = gameObject.transform.Find("LevelMax").GetComponent<Image>();
    powerMax = gameObject.transform.Find("PowerMax").GetComponent<Image>();

    // Only SetIsAnimating changes this flag after Awake.
    isAnimating = false;
  }

  // 武器の詳細情報を更新
  public void SetBatDetail(int batNum, int batLv, int currentCoin, int evolution) {
    CustomDebug.log("[WeaponDetailController] SetBatDetail / batNum = " + batNum + " / batLv = " + batLv);

    // Only evolution == 2 counts as evolved; 0 and 1 both give the unevolved stat table, and 1
    // alone later unlocks the evolve button at level 10.
    bool isEvolution = evolution == 2;

    // 各レベルのボタンパターン
    //    Level 0     ＞　11 or 12 以外なら「購入」ボタン表示
    //                             11 or 12 なら「ショップ」ボタン表示
    //    Level 1～9  ＞「強化」ボタン表示
    //    Level 10    ＞2回目の進化ならボタン表示なし
    //                ＞1回目の進化で・・・
    //                    次のスキル数を満たしてれば「進化」ボタン表示
    //                    満たしてなければ無し

    // 武器の性能切り替え前と切り替え後の情報を入れたクラス
    BatData batData = new BatData();
    BatData batDataSample = new BatData();
    // batData holds the weapon at its real level and supplies the stats and the buy, level-up and
    // evolve costs used below. batDataSample is read only for its four stats.
    batData.SetBatData(batNum, batLv, isEvolution);
    // Gauges are scaled against this weapon's level-10 stats at the same evolution stage, so a
    // level-5 weapon fills about half of a level-10 bar when stats grow evenly.
    batDataSample.SetBatData(batNum, 10, isEvolution);

    // ゲージ書き換え
    powerMax.gameObject.SetActive(isEvolution);
    nameCon.SetWeaponName(batNum);
    lvCon.SetLv(batLv, isEvolution);
    // FadeIn is called on the level unit and on each gauge, but not on the name, which is set
    // without a fade.
    lvCon.FadeIn();
    hpCon.SetGauge(batNum, batData.HP, batDataSample.HP);
    hpCon.FadeIn();
    atkCon.SetGauge(batNum, batData.STR, batDataSample.STR);
    atkCon.FadeIn();
    criCon.SetGauge(batNum, batData.CRIpower, batDataSample.CRIpower);
    criCon.FadeIn();
    prtCon.SetGauge(batNum, batData.CRIlength, batDataSample.CRIlength);
    prtCon.FadeIn();
    // Requires a CanvasGroup on Explain; the text fades in 0.25 s after the panel starts its own
    // 0.3 s fade.
    CanvasGroup _cg = explain.gameObject.GetComponent<CanvasGroup>();
    // Alpha is reset to 0 first so each refresh starts the text invisible instead of tweening from
    // whatever alpha it already has.
    _cg.alpha = 0;
    _cg.DOFade (1, 0.3f).SetDelay (0.25f);

    // Only this method writes currentBat. SetChangeStatus reads it to detect the two shop-only
    // weapons, so SetBatDetail must run at least once before it; until then currentBat is 0.
    currentBat = batNum;

    // レベル0のとき
    if (batLv == 0)
    {
      // ANNAORTHERとOPTIONBATに限り「ショップ」ボタン表示
      if (batNum != (int)WeaponNum.WEAPON_NUMBER.ANNAORTHER
        && batNum != (int)WeaponNum.WEAPON_NUMBER.OPTIONBAT) {
        // Every branch explicitly sets each button and its disabled twin, because the panel is
        // reused between weapons and any leftover active button or listener would stay live.
        buttonShop.onClick.RemoveAllListeners ();
        buttonShop.gameObject.SetActive( false );

        // コインが足りてればボタン表示
        buttonLevelUp.onClick.RemoveAllListeners ();
        buttonLevelUp.gameObject.SetActive (false);
        buttonLevelUpDisable.gameObject.SetActive (false);
        levelMax.gameObject.SetActive (false);
        buttonEvolution.onClick.RemoveAllListeners ();
        buttonEvolution.gameObject.SetActive (false);
        buttonEvolutionDisable.gameObject.SetActive (false);

        // Exactly one of the buy button and its disabled copy is shown; the disabled copy still
        // displays the price so the player sees the shortfall.
        if (currentCoin >= batData.PRICE) {
          // Equal coins are enough. With PRICE 300, 300 coins arms the buy button, while 299 shows
          // the disabled copy labelled 300.
          buttonBuy.gameObject.SetActive (true);
          buttonBuyController.SetCoin (batData.PRICE);
          buttonBuy.onClick.RemoveAllListeners ();
          buttonBuy.onClick.AddListener (OnBuy);
          buttonBuyDisable.gameObject.SetActive (false);
        } else {
          buttonBuy.onClick.RemoveAllListeners ();
          buttonBuy.gameObject.SetActive (false);
          buttonBuyDisable.gameObject.SetActive (true);
          buttonBuyDisableController.SetCoin (batData.PRICE);
        }
      } else {
        // 素手とオプションは購入しない
        buttonBuy.onClick.RemoveAllListeners ();
        buttonBuy.gameObject.SetActive( false );
        buttonBuyDisable.gameObject.SetActive (false);

        buttonLevelUp.onClick.RemoveAllListeners ();
        buttonLevelUp.gameObject.SetActive (false);
        buttonLevelUpDisable.gameObject.SetActive (false);
        levelMax.gameObject.SetActive (false);
        buttonEvolution.onClick.RemoveAllListeners ();
        buttonEvolution.gameObject.SetActive (false);
        buttonEvolutionDisable.gameObject.SetActive (false);

        // ANNAORTHER and OPTIONBAT at level 0 can only open the shop through OnShop; their PRICE
        // is never read on this path.
        buttonShop.gameObject.SetActive (true);
        buttonShop.onClick.RemoveAllListeners ();
        buttonShop.onClick.AddListener (OnShop);

      }

    }
    // レベル1～9のとき
    else if (batLv > 0 && batLv < 10)
    {
      // レベルアップボタンが表示
      buttonShop.onClick.RemoveAllListeners ();
      buttonShop.gameObject.SetActive( false );
      buttonBuy.onClick.RemoveAllListeners ();
      buttonBuy.gameObject.SetActive (false);
      buttonBuyDisable.gameObject.SetActive (false);
      levelMax.gameObject.SetActive (false);
      buttonEvolution.onClick.RemoveAllListeners ();
      buttonEvolution.gameObject.SetActive (false);
      buttonEvolutionDisable.gameObject.SetActive (false);

      // コインが足りてればボタン表示
      if (currentCoin >= batData.LevelupPlice) {
        // The cost comes from batData at the current level. For example, 120 coins against a
        // LevelupPlice of 150 shows the disabled copy labelled 150.
        buttonLevelUp.gameObject.SetActive (true);
        buttonLevelUpController.SetCoin (batData.LevelupPlice);
        buttonLevelUp.onClick.RemoveAllListeners ();
        buttonLevelUp.onClick.AddListener (OnLevelUp);
        buttonLevelUpDisable.gameObject.SetActive (false);
      } else {
        buttonLevelUp.onClick.RemoveAllListeners ();
        buttonLevelUp.gameObject.SetActive (false);
        buttonLevelUpDisable.gameObject.SetActive (true);
        buttonLevelUpDisableController.SetCoin (batData.LevelupPlice);
      }
    }
    else
    {
      // Lv10は購入・強化・ショップボタン表示なし
      buttonShop.onClick.RemoveAllListeners ();
      // This branch also takes any batLv outside 0 to 9, such as negative values or values above
      // 10, not only exactly 10.
      buttonShop.gameObject.SetActive( false );
      // Any evolution value other than 1 lands here, including 0, so a level-10 weapon that was
      // never marked for a first evolution shows no evolve button either.
      if (evolution != 1) {
        // 2回目の進新なので進化なし
        buttonBuy.onClick.RemoveAllListeners ();
        buttonBuy.gameObject.SetActive (false);
        buttonBuyDisable.gameObject.SetActive (false);
        buttonLevelUp.onClick.RemoveAllListeners ();
        buttonLevelUp.gameObject.SetActive (false);
        buttonLevelUpDisable.gameObject.SetActive (false);

        // The level-max badge and the power-max badge are exclusive: an evolved weapon shows only
        // power-max, set above from isEvolution.
        levelMax.gameObject.SetActive (!isEvolution);

        buttonEvolution.onClick.RemoveAllListeners ();
        buttonEvolution.gameObject.SetActive (false);
        buttonEvolutionDisable.gameObject.SetActive (false);

      } else {
        // 1回目の進化
        buttonBuy.onClick.RemoveAllListeners ();
        buttonBuy.gameObject.SetActive (false);
        buttonBuyDisable.gameObject.SetActive (false);
        buttonLevelUp.onClick.RemoveAllListeners ();
        buttonLevelUp.gameObject.SetActive (false);
        buttonLevelUpDisable.gameObject.SetActive (false);

        levelMax.gameObject.SetActive (false);

        // レベルを満たして、コインが足りたら「進化」ボタン表示
        if (currentCoin >= batData.SKILLNUM) {
          // The same currentCoin argument is the budget compared with SKILLNUM here, and SKILLNUM
          // is the amount printed on the evolve button. With evolution 1, SKILLNUM 5 and
          // currentCoin 5, the button is armed.
          CustomDebug.log("[WeaponDetailController] batData.SKILLNUM = " + batData.SKILLNUM);
          buttonEvolution.gameObject.SetActive (true);
          buttonEvolutionController.SetCoin (batData.SKILLNUM);
          buttonEvolution.onClick.RemoveAllListeners ();
          buttonEvolution.onClick.AddListener (OnEvolution);
          buttonEvolutionDisable.gameObject.SetActive (false);
        } else {
          buttonEvolution.onClick.RemoveAllListeners ();
          buttonEvolution.gameObject.SetActive (false);
          buttonEvolutionDisable.gameObject.SetActive (true);
          buttonEvolutionDisableController.SetCoin (batData.SKILLNUM);
        }
      }
    }

    // 詳細パネル全体のフェードイン
    CanvasGroup _wholeCG = gameObject.GetComponent<CanvasGroup>();
    // The whole-panel fade starts last, after every control has been set, so the finished state is
    // what fades in. The panel root needs a CanvasGroup for this.
    _wholeCG.alpha = 0;
    _wholeCG.DOFade (1, 0.3f);
  }

  // 購入ボタン
  void OnBuy() {
    // The guard returns before the listener is removed, so a tap made during an animation leaves
    // the button armed for a later tap.
    if (isAnimating) return;

    CustomDebug.log("[WeaponDetailController] OnBuy");
    // Listeners are removed before raising the event so a second tap during the same frame cannot
    // buy twice; SetBatDetail or SetChangeStatus must run again to re-arm the button.
    buttonBuy.onClick.RemoveAllListeners ();
    SoundManager.Instance.PlaySE (SoundData.SE_UI_WEAPON_BUY, 0);

    EventBuy.Invoke ();
  }

  // レベルアップボタン
  void OnLevelUp() {
    if (isAnimating) return;

    CustomDebug.log("[WeaponDetailController] OnLevelUp");
    buttonLevelUp.onClick.RemoveAllListeners ();
    // Level-up, evolution and shop taps share SE_UI_WEAPON_LEVELUP; only buying uses its own
    // sound.
    SoundManager.Instance.PlaySE (SoundData.SE_UI_WEAPON_LEVELUP, 0);

    EventLevelUp.Invoke ();
  }

  // 進化ボタン
  void OnEvolution() {
    if (isAnimating) return;

    CustomDebug.log("[WeaponDetailController] OnEvolution");
    // Same disarm-then-raise order as OnBuy, so one arming yields at most one evolve request.
    buttonEvolution.onClick.RemoveAllListeners ();
    SoundManager.Instance.PlaySE (SoundData.SE_UI_WEAPON_LEVELUP, 0);

    EventEvolution.Invoke ();
  }

  // ショップボタン
  void OnShop() {
    // Unlike the other handlers, the shop listener stays attached, so repeated taps can raise
    // EventShop more than once.
    if (isAnimating) return;

    CustomDebug.log("[WeaponDetailController] OnShop");
    SoundManager.Instance.PlaySE (SoundData.SE_UI_WEAPON_LEVELUP, 0);

    EventShop.Invoke ();
  }

  // 武器の詳細情報を更新
  public void SetChangeStatus(int batNum, int batLv, int currentCoin, bool isLevelup, int evolution) {
    // Unlike SetBatDetail, this leaves the weapon name, the explain text, currentBat and the panel
    // alpha as they were, and it calls no FadeIn.
    CustomDebug.log("[WeaponDetailController] SetChangeStatus/ batNum = " + batNum + " / batLv = " + batLv + " / evolution = " + evolution);

    // For the two shop-only weapons the caller's arguments are ignored and level and evolution are
    // read back from saved data, indexed by weapon number minus one (weapon 1 is slot 0).
    if (currentBat == (int)WeaponNum.WEAPON_NUMBER.ANNAORTHER
      || currentBat == (int)WeaponNum.WEAPON_NUMBER.OPTIONBAT) {
      // batNum is replaced as well, so the stats and buttons below describe the weapon last shown
      // by SetBatDetail, whatever number the caller passed.
      batNum = currentBat;
      batLv = GameManager.Instance.GameData.batList [batNum - 1];
      evolution = GameManager.Instance.GameData.batEvolutionList [batNum - 1];
    }

    CustomDebug.log("[WeaponDetailController] SetChangeStatus/ batNum = " + batNum + " / batLv = " + batLv + " / evolution = " + evolution);

    // Same rule as in SetBatDetail: only 2 counts as evolved, for both the stats and the power-max
    // badge.
    bool isEvolution = evolution == 2;

    // 武器の性能切り替え前と切り替え後の情報を入れたクラス
    BatData batData = new BatData();
     BatData batDataSample = new BatData();
    batData.SetBatData(batNum, batLv, isEvolution);
    batDataSample.SetBatData(batNum, 10, isEvolution);

    // ゲージ書き換え
    powerMax.gameObject.SetActive(isEvolution);
    // An evolved weapon always plays the evolution animation here, even when isLevelup is true,
    // and its level text is not set through SetLv.
    if (!isEvolution) {
      // With isLevelup true, the level unit plays its level-up animation for the new batLv; with
      // false, the level is set directly without animation.
      if (isLevelup) {lvCon.ShowLvUpAnimation (batLv);} else {lvCon.SetLv (batLv, isEvolution);}
    } else {
      lvCon.ShowEvolutionAnimation ();
    }
    // The gauges get new values but, unlike in SetBatDetail, no FadeIn call.
    hpCon.SetGauge(batNum, batData.HP, batDataSample.HP);
    atkCon.SetGauge(batNum, batData.STR, batDataSample.STR);
    criCon.SetGauge(batNum, batData.CRIpower, batDataSample.CRIpower);
    prtCon.SetGauge(batNum, batData.CRIlength, batDataSample.CRIlength);

    // レベル0のとき
    if (batLv == 0)
    {
     // ANNAORTHERとOPTIONBATに限り「ショップ」ボタン表示
      if (batNum != (int)WeaponNum.WEAPON_NUMBER.ANNAORTHER 
        && batNum != (int)WeaponNum.WEAPON_NUMBER.OPTIONBAT) {
        // The button rules from here down repeat SetBatDetail branch for branch. A change to one
        // copy must be made in the other too, or the two refresh paths will show different buttons
        // for the same state.
        buttonShop.onClick.RemoveAllListeners ();
        buttonShop.gameObject.SetActive( false );

        // コインが足りてればボタン表示
        buttonLevelUp.onClick.RemoveAllListeners ();
        buttonLevelUp.gameObject.SetActive (false);
        buttonLevelUpDisable.gameObject.SetActive (false);
        levelMax.gameObject.SetActive (false);
        buttonEvolution.onClick.RemoveAllListeners ();
        buttonEvolution.gameObject.SetActive (false);
        buttonEvolutionDisable.gameObject.SetActive (false);

        if (currentCoin >= batData.PRICE) {
          buttonBuy.gameObject.SetActive (true);
          buttonBuyController.SetCoin (batData.PRICE);
          buttonBuy.onClick.RemoveAllListeners ();
          buttonBuy.onClick.AddListener (OnBuy);
          buttonBuyDisable.gameObject.SetActive (false);
        } else {
          buttonBuy.onClick.RemoveAllListeners ();
          buttonBuy.gameObject.SetActive (false);
          buttonBuyDisable.gameObject.SetActive (true);
          buttonBuyDisableController.SetCoin (batData.PRICE);
        }
      } else {
        // 素手とオプションは購入しない
        buttonBuy.onClick.RemoveAllListeners ();
        buttonBuy.gameObject.SetActive( false );
        buttonBuyDisable.gameObject.SetActive (false);

        buttonLevelUp.onClick.RemoveAllListeners ();
        buttonLevelUp.gameObject.SetActive (false);
        buttonLevelUpDisable.gameObject.SetActive (false);
        levelMax.gameObject.SetActive (false);
        buttonEvolution.onClick.RemoveAllListeners ();
        buttonEvolution.gameObject.SetActive (false);
        buttonEvolutionDisable.gameObject.SetActive (false);

        buttonShop.gameObject.SetActive (true);
        buttonShop.onClick.RemoveAllListeners ();
        buttonShop.onClick.AddListener (OnShop);

      }
    }
    // レベル1～9のとき
    else if (batLv > 0 && batLv < 10)
    {
      // レベルアップボタンが表示
      buttonShop.onClick.RemoveAllListeners ();
      buttonShop.gameObject.SetActive( false );
      buttonBuy.onClick.RemoveAllListeners ();
      buttonBuy.gameObject.SetActive (false);
      buttonBuyDisable.gameObject.SetActive (false);
      levelMax.gameObject.SetActive (false);
      buttonEvolution.onClick.RemoveAllListeners ();
      buttonEvolution.gameObject.SetActive (false);
      buttonEvolutionDisable.gameObject.SetActive (false);

      // コインが足りてればボタン表示
      if (currentCoin >= batData.LevelupPlice) {
        buttonLevelUp.gameObject.SetActive (true);
        buttonLevelUpController.SetCoin (batData.LevelupPlice);
        buttonLevelUp.onClick.RemoveAllListeners ();
        buttonLevelUp.onClick.AddListener (OnLevelUp);
        buttonLevelUpDisable.gameObject.SetActive (false);
      } else {
        buttonLevelUp.onClick.RemoveAllListeners ();
        buttonLevelUp.gameObject.SetActive (false);
        buttonLevelUpDisable.gameObject.SetActive (true);
        buttonLevelUpDisableController.SetCoin (batData.LevelupPlice);
      }
    }
    else
    {
      // Lv10は購入・強化・ショップボタン表示なし
      buttonShop.onClick.RemoveAllListeners ();
      buttonShop.gameObject.SetActive( false );
      // A weapon refreshed with evolution 2 lands here. The evolve button is removed and, because
      // isEvolution is true, the level-max badge stays hidden while the power-max badge set above
      // is shown.
      if (evolution != 1) {
        // 2回目の進化なので進化なし
        buttonBuy.onClick.RemoveAllListeners ();
        buttonBuy.gameObject.SetActive (false);
        buttonBuyDisable.gameObject.SetActive (false);
        buttonLevelUp.onClick.RemoveAllListeners ();
        buttonLevelUp.gameObject.SetActive (false);
        buttonLevelUpDisable.gameObject.SetActive (false);

        levelMax.gameObject.SetActive (!isEvolution);

        buttonEvolution.onClick.RemoveAllListeners ();
        buttonEvolution.gameObject.SetActive (false);
        buttonEvolutionDisable.gameObject.SetActive (false);

      } else {
        // 1回目の進化
        buttonBuy.onClick.RemoveAllListeners ();
        buttonBuy.gameObject.SetActive (false);
        buttonBuyDisable.gameObject.SetActive (false);
        buttonLevelUp.onClick.RemoveAllListeners ();
        buttonLevelUp.gameObject.SetActive (false);
        buttonLevelUpDisable.gameObject.SetActive (false);

        levelMax.gameObject.SetActive (false);

        // レベルを満たして、コインが足りたら「進化」ボタン表示
        if (currentCoin >= batData.SKILLNUM) {
          buttonEvolution.gameObject.SetActive (true);
          buttonEvolutionController.SetCoin (batData.SKILLNUM);
          buttonEvolution.onClick.RemoveAllListeners ();
          buttonEvolution.onClick.AddListener (OnEvolution);
          buttonEvolutionDisable.gameObject.SetActive (false);
        } else {
          buttonEvolution.onClick.RemoveAllListeners ();
          buttonEvolution.gameObject.SetActive (false);
          buttonEvolutionDisable.gameObject.SetActive (true);
          buttonEvolutionDisableController.SetCoin (batData.SKILLNUM);
        }
      }
    }
  }

  /// <summary>
  /// While true, all four button handlers ignore taps; the caller sets it around tile animations.
  /// </summary>
  public void SetIsAnimating(bool isAnimating) {
    // This only stores the flag; it does not change any button's visibility or listeners.
    this.isAnimating = isAnimating;
  }
}

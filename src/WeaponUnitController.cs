/*
 * Controls one weapon tile: it shows a selection arrow and light, reports taps on unselected tiles
 * through myEvent, and plays one-shot lock-open, level-up and evolution effects. Each effect lives
 * on its own child object, which Awake hides. A Show method activates the child, attaches a
 * completion handler to its SimpleAnimation's myEvent and plays a named clip. That handler
 * detaches itself, hides the object and raises EventEndAnimation, which all three effects share,
 * so the event alone does not tell a listener which effect ended.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class WeaponUnitController : MonoBehaviour, IPointerClickHandler {

  // 武器選択イベント
  public UnityEvent myEvent = new UnityEvent ();
  public UnityEvent EventEndAnimation = new UnityEvent ();

  private Image selectedArrow;
  private Image selectedLight;

  private SimpleAnimation lockOpenAnimation;
  private SimpleAnimation levelUpAnimation;
  private SimpleAnimation evolutionAnimation;

  /// <summary>
  /// isSelected starts false, so every tile responds to taps until SetSelected(true) is called on
  /// it.
  /// </summary>
  private bool isSelected;

  // Awake関数
  // 設定画面の項目取得
  void Awake()
  {
    selectedArrow = gameObject.transform.Find("selectedArrow").GetComponent<Image>();
    selectedLight = gameObject.transform.Find("selectedLight").GetComponent<Image>();

    levelUpAnimation = gameObject.transform.Find("levelUpAnimation").GetComponent<SimpleAnimation> ();
    lockOpenAnimation = gameObject.transform.Find("lockOpenAnimation").GetComponent<SimpleAnimation> ();
    evolutionAnimation = gameObject.transform.Find("powerUpAnimation").GetComponent<SimpleAnimation> ();
    // The effects are hidden at start, so each one is visible only between its Show call and its
    // completion callback.
    levelUpAnimation.gameObject.SetActive (false);
    lockOpenAnimation.gameObject.SetActive (false);
    evolutionAnimation.gameObject.SetActive (false);
  }

  // 選択しているかどうかの更新
  public void SetSelected(bool isSelected) {
    // The same flag gates OnPointerClick, so selecting a tile also stops it from raising myEvent.
    this.isSelected = isSelected;
    selectedArrow.gameObject.SetActive (isSelected);
    selectedLight.gameObject.SetActive (isSelected);
  }

  // イベント：武器がクリックされたら
  public void OnPointerClick(PointerEventData eventData){
    // 選択してないやつのみ反応
    if (!isSelected) {
      SoundManager.Instance.PlaySE (SoundData.SE_UI_WEAPON_SELECT, 0);
      myEvent.Invoke ();
    }
  }

  // 購入するアニメーション
  public void ShowLockOpenAnimation() {
    lockOpenAnimation.gameObject.SetActive (true);
    // RemoveAllListeners before adding keeps one completion callback even if the animation is
    // restarted before it finishes.
    lockOpenAnimation.myEvent.RemoveAllListeners ();
    lockOpenAnimation.myEvent.AddListener (OnShowLockOpenAnimation);
    lockOpenAnimation.PlayAnimation ("lockOpen");
  }
  // ロックが開いたときのイベント
  private void OnShowLockOpenAnimation() {
    // The tile hides its effect object and then signals the end, so EventEndAnimation listeners
    // see the effect already inactive.
    lockOpenAnimation.myEvent.RemoveListener (OnShowLockOpenAnimation);
    lockOpenAnimation.gameObject.SetActive (false);
    EventEndAnimation.Invoke ();
  }

  // レベルアップのアニメーション
  public void ShowLevelUpAnimation() {
    levelUpAnimation.gameObject.SetActive (true);
    levelUpAnimation.myEvent.RemoveAllListeners ();
    levelUpAnimation.myEvent.AddListener (OnShowLevelUpAnimation);
    levelUpAnimation.PlayAnimation ("levelup");
  }
  // レベルアップのアニメーションが終わったときのイベント
  private void OnShowLevelUpAnimation() {
    // The handler removes itself before hiding and signalling, so a later play of this clip
    // without a new Show call raises no EventEndAnimation.
    levelUpAnimation.myEvent.RemoveListener (OnShowLevelUpAnimation);
    levelUpAnimation.gameObject.SetActive (false);
    EventEndAnimation.Invoke ();
  }

  // 進化のアニメーション
  public void ShowEvolutionAnimation() {
    evolutionAnimation.gameObject.SetActive (true);
    evolutionAnimation.myEvent.RemoveAllListeners ();
    evolutionAnimation.myEvent.AddListener (OnShowEvolutionAnimation);
    // The evolution effect reuses the clip name "levelup" on its own powerUpAnimation object.
    evolutionAnimation.PlayAnimation ("levelup");
  }
  // 進化のアニメーションが終わったときのイベント
  private void OnShowEvolutionAnimation() {
    evolutionAnimation.myEvent.RemoveListener (OnShowEvolutionAnimation);
    evolutionAnimation.gameObject.SetActive (false);
    EventEndAnimation.Invoke ();
  }
}

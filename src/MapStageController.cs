/*
 * Controls one stage button on the map. Awake finds the child visuals and stores the UFO's resting
 * position. SetDisable switches between locked and unlocked looks, and SetStageObj shows or hides
 * the selection, with a bobbing UFO tween while the stage is selected. A click on an unlocked
 * stage that is not selected plays a sound and raises myEvent. ShowOpenAnimation plays the unlock
 * clip and, when the clip reports completion, unlocks the stage and raises openAnimationEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class MapStageController : MonoBehaviour, IPointerClickHandler
{
    Image selectedLight;
    Image selectedArrow;
    OnOffChange stageLabelOnOff;
    OnOffChange stageNumOnOff;
    Image disableSheet;
    Image iconLock;
    RectTransform ufoRt;
	float ufoX;
	float ufoY;
    Tween ufoTween;

    public UnityEvent myEvent = new UnityEvent();
    public UnityEvent openAnimationEvent = new UnityEvent();

	Image openAnimation;
	SimpleAnimation openAnimationController;


    bool isDisable;
    bool isSelected;

    void Awake()
    {
        this.selectedLight = this.gameObject.transform.Find("selectedLight").GetComponent<Image>();
        this.selectedArrow = this.gameObject.transform.Find("selectedArrow").GetComponent<Image>();
        this.stageLabelOnOff = this.gameObject.transform.Find("stageLabel").GetComponent<Image>().gameObject.GetComponent<OnOffChange>();
        this.stageNumOnOff = this.gameObject.transform.Find("stageNum").GetComponent<Image>().gameObject.GetComponent<OnOffChange>();
        this.disableSheet = this.gameObject.transform.Find("disableSheet").GetComponent<Image>();
        this.iconLock = this.gameObject.transform.Find("iconLock").GetComponent<Image>();
        this.ufoRt = this.gameObject.transform.Find("ufo").GetComponent<RectTransform>();
        // The resting UFO position is kept so that deselecting can return the UFO exactly to it
        // after the bob tween.
        this.ufoY = this.ufoRt.localPosition.y;
        this.ufoX = this.ufoRt.localPosition.x;
        this.openAnimation = this.gameObject.transform.Find("openAnimation").GetComponent<Image>();
        openAnimationController = this.openAnimation.gameObject.GetComponent<SimpleAnimation>();
        this.openAnimation.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the lock overlay and icon and hides the label and number when disabled, and the
    /// reverse when enabled; the arrow is hidden in both cases.
    /// </summary>
    public void SetDisable(bool isDisable)
    {
        this.isDisable = isDisable;
        this.disableSheet.gameObject.SetActive(isDisable);
        this.iconLock.gameObject.SetActive(isDisable);
        this.stageLabelOnOff.gameObject.SetActive(!isDisable);
        this.stageNumOnOff.gameObject.SetActive(!isDisable);
        this.selectedArrow.gameObject.SetActive(false);
    }

    public void SetStageObj(bool isSelected)
    {
        // Locked stages keep their current isSelected value and visuals.
        if(this.isDisable){
            return;
        }

		this.isSelected = isSelected;
        this.selectedArrow.gameObject.SetActive(isSelected);
        this.selectedLight.gameObject.SetActive(isSelected);
        this.stageLabelOnOff.SetOnOff(isSelected);
        this.stageNumOnOff.SetOnOff(isSelected);
        if(isSelected){
            //上下にゆらゆらさせる。
            float changeY = this.ufoY - 5;
            // Loops without end, moving 5 units down and back, one second each way, until
            // deselection kills it.
            this.ufoTween = this.ufoRt.DOLocalMoveY(changeY, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        }else{
            if(this.ufoTween != null){
                this.ufoTween.Kill();
            }
            this.ufoRt.localPosition = new Vector3(this.ufoX, this.ufoY, 0);
        }
    }

    // クリックしたポインターの情報がeventDataに渡されます
    public void OnPointerClick(PointerEventData eventData)
    {
        CustomDebug.log("[MapStageController] OnPointerClick / " + this.gameObject);
		// Clicks on locked or already selected stages are ignored, so reselecting a stage plays no
		// sound and raises no event.
		if(this.isDisable || this.isSelected){
            return;
        }

		CustomDebug.log("選択したこと送信");
        SoundManager.Instance.PlaySE(SoundData.SE_UI_MAP_SELECT, 0.0f);
		myEvent.Invoke();

    }

	public void ShowOpenAnimation(){
		CustomDebug.log("[MapStageController] ShowOpenAnimation");
		// The lock visuals are hidden at once, and the stage is fully unlocked only when the clip
		// finishes.
		this.openAnimation.gameObject.SetActive(true);
		this.disableSheet.gameObject.SetActive(false);
		this.iconLock.gameObject.SetActive(false);
		this.openAnimationController.myEvent.AddListener(OnShowOpenAnimation);
		this.openAnimationController.PlayAnimation("open");

        StartCoroutine(openSE());
	}

    /// <summary>
    /// Delays the unlock sound by 0.6 seconds so it plays during the open animation.
    /// </summary>
    IEnumerator openSE() {
        yield return new WaitForSeconds(0.6f);
        SoundManager.Instance.PlaySE(SoundData.SE_UI_MAP_STAGE_UNLOCK, 0.0f);
    }

	void OnShowOpenAnimation(){
		CustomDebug.log("[MapStageController] OnShowOpenAnimation");
		// Leaves the stage unlocked and unselected, then removes the listener before notifying the
		// map.
		SetDisable(false);
		isSelected = false;
		this.openAnimationController.myEvent.RemoveListener(OnShowOpenAnimation);
		this.openAnimationEvent.Invoke();
	}
}

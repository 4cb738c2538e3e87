/*
 * Drives the horizontal stage-select map. Awake collects eleven stage controllers from the scroll
 * content, and SetStageState applies locked, unlocked and selected states and jumps to the
 * selected stage. Clicks come through each stage's myEvent into OnStageClick, which tweens the
 * scroll and raises myEvent. ShowOpenAnimation runs a sequence guarded by isAnimating: it scrolls
 * to the newly opened stage, plays that stage's unlock animation, scrolls back one stage and then
 * raises openAnimationEvent. posList and stageList share one index order, so stage number n uses
 * index n - 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class MapScrollController : MonoBehaviour
{
    /// <summary>
    /// Normalized horizontal scroll positions, one per stage in stageList order; for example stage
    /// 3 uses index 2, which is 0.1477.
    /// </summary>
    List<float> posList = new List<float>(){0.0f, 0.0583f, 0.1477f, 0.2359f, 0.3218f, 0.409f, 0.496f, 0.5834f, 0.6701f, 0.7556f, 0.8776f};


    ScrollRect scrollRect;

    MapStageController stage1Controller;
    MapStageController stage2Controller;
    MapStageController stage3Controller;
    MapStageController stage4Controller;
    MapStageController stage5Controller;
    MapStageController stage6Controller;
    MapStageController stage7Controller;
    MapStageController stage8Controller;
    MapStageController stage9Controller;
    MapStageController stage10Controller;
    MapStageController stageChallengeController;


    /// <summary>
    /// Stages 1 to 10 followed by the challenge stage, so the challenge is stage number 11.
    /// </summary>
    List<MapStageController> stageList;

    public UnityEvent myEvent = new UnityEvent();
    public UnityEvent openAnimationEvent = new UnityEvent();

    Tween currentTween;

    /// <summary>
    /// One-based number of the last clicked stage, set before myEvent fires so that listeners can
    /// read it.
    /// </summary>
    public int selectedStageNum;


    /// <summary>
    /// True from ShowOpenAnimation until EndAnimation; while it is set, OnStageClick ignores
    /// clicks.
    /// </summary>
    bool isAnimating;
    int openNum;

    MapStageController animeMSC;

    void Awake()
    {
        this.isAnimating = false;
        this.scrollRect = this.gameObject.GetComponent<ScrollRect>();
        this.stage1Controller = this.scrollRect.content.gameObject.transform.Find("stage1").GetComponent<MapStageController>();
        this.stage2Controller = this.scrollRect.content.gameObject.transform.Find("stage2").GetComponent<MapStageController>();
        this.stage3Controller = this.scrollRect.content.gameObject.transform.Find("stage3").GetComponent<MapStageController>();
        this.stage4Controller = this.scrollRect.content.gameObject.transform.Find("stage4").GetComponent<MapStageController>();
        this.stage5Controller = this.scrollRect.content.gameObject.transform.Find("stage5").GetComponent<MapStageController>();
        this.stage6Controller = this.scrollRect.content.gameObject.transform.Find("stage6").GetComponent<MapStageController>();
        this.stage7Controller = this.scrollRect.content.gameObject.transform.Find("stage7").GetComponent<MapStageController>();
        this.stage8Controller = this.scrollRect.content.gameObject.transform.Find("stage8").GetComponent<MapStageController>();
        this.stage9Controller = this.scrollRect.content.gameObject.transform.Find("stage9").GetComponent<MapStageController>();
        this.stage10Controller = this.scrollRect.content.gameObject.transform.Find("stage10").GetComponent<MapStageController>();
        this.stageChallengeController = this.scrollRect.content.gameObject.transform.Find("stageChallenge").GetComponent<MapStageController>();
        stageList = new List<MapStageController>(){
            this.stage1Controller,
            this.stage2Controller,
            this.stage3Controller,
            this.stage4Controller,
            this.stage5Controller,
            this.stage6Controller,
            this.stage7Controller,
            this.stage8Controller,
            this.stage9Controller,
            this.stage10Controller,
            this.stageChallengeController
        };
        
    }

    /// <summary>
    /// stageStates must hold at least as many entries as stageList, and selectedStage is one-based;
    /// the scroll jumps to that stage without a tween.
    /// </summary>
    public void SetStageState(List<int> stageStates, int selectedStage){
        int count = stageList.Count;
        for(var i=0; i<count; i++)
        {
            var currentMSC = stageList[i];
            int currentState = stageStates[i];//0は未クリア、1がクリア、9が未開放
            // Declared inside the loop, so each listener captures its own stage number rather than
            // the final loop value.
            int currentNum = i+1;

            if(currentState != 9){
                currentMSC.SetDisable(false);
                bool isSelected = (selectedStage == currentNum) ? true : false; 
                // Only the stage whose number matches selectedStage is shown as selected.
                currentMSC.SetStageObj(isSelected);
            }else{
                currentMSC.SetDisable(true);
            }

            // Clearing the listeners first keeps repeated calls from adding a second OnStageClick
            // callback to the same stage.
            currentMSC.myEvent.RemoveAllListeners();
            currentMSC.myEvent.AddListener(() => OnStageClick(currentNum));
        }

        CustomDebug.log(string.Concat("[MapScrollController] SetStageState selectedStage = ", selectedStage.ToString()));

        float toPos = this.posList[selectedStage-1];
        this.gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition =toPos;

    }
    
    void OnStageClick(int stageNum){
        CustomDebug.log("[MapScrollController] OnStageClick stageNum = " + stageNum);
        CustomDebug.log("isAnimating = " + isAnimating.ToString());

        // Clicks are ignored while an unlock sequence is scrolling the map.
        if(this.isAnimating){
            return;
        }

        this.selectedStageNum = stageNum;
        int count = this.stageList.Count;
        int currentSelectedListNum = stageNum - 1;
        for(var i=0; i<count; i++)
        {
            var currentMSC = this.stageList[i];
            // Every stage is deselected except the clicked one; locked stages ignore this call
            // inside SetStageObj.
            currentMSC.SetStageObj(i == currentSelectedListNum);
        }
        //全て未選択にして選択したものをtrue


        
        if(this.currentTween != null){
            // Stops the previous scroll tween so two tweens do not write the scroll position at
            // the same time.
            this.currentTween.Kill();
        }

        float toPos = this.posList[currentSelectedListNum];

        // Tweens the scroll from its current position to the clicked stage over 0.75 seconds.
        this.currentTween = DOTween.To(() => this.gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition, x => this.gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition = x, toPos, 0.75f)
        .SetEase(Ease.OutQuart);


        myEvent.Invoke();
    }
	/// <summary>
	/// Waits 0.75 seconds and then scrolls to the opened stage; for example openStageNum = 4
	/// scrolls to posList[3] = 0.2359 before OnMove starts that stage's unlock animation.
	/// </summary>
	public void ShowOpenAnimation(int openStageNum){
        this.isAnimating = true;
		this.openNum = openStageNum;
		float toPos = this.posList[openStageNum-1];
        
        this.currentTween = DOTween.To(() => this.gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition, x => this.gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition = x, toPos, 0.75f)
        .SetEase(Ease.OutQuart)
        .SetDelay(0.75f)
        .OnComplete(() => OnMove());
    }

    void OnMove(){
        this.animeMSC = this.stageList[openNum-1];
        // The stage raises openAnimationEvent when its unlock animation ends, which leads into
        // OnShowOpenAnimation.
        this.animeMSC.openAnimationEvent.AddListener(OnShowOpenAnimation);
        this.animeMSC.ShowOpenAnimation();
    }

    void OnShowOpenAnimation(){
        // Removed at once so that a later unlock on the same stage does not call this method
        // twice.
        this.animeMSC.openAnimationEvent.RemoveListener(OnShowOpenAnimation);

        // Scrolls back to the stage before the opened one; with openNum = 4 this is posList[2] =
        // 0.1477.
        float toPos = this.posList[openNum-2];
		this.currentTween = DOTween.To(() => this.gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition, x => this.gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition = x, toPos, 0.75f)
        .SetEase(Ease.OutQuart)
        .OnComplete(() => EndAnimation());
    }

    void EndAnimation(){
        CustomDebug.log("[MapScrollController] EndAnimation");
        
        // Clears the guard before raising openAnimationEvent so that listeners can accept clicks
        // again.
        this.isAnimating = false;
        this.animeMSC = null;
        
        this.openAnimationEvent.Invoke();
    }
}

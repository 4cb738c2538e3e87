/*
 * Runs the stage-select map screen. It hooks the map scroll and stage detail panels to its own
 * handlers, copies the player's picks into public fields, and raises them again as its own
 * UnityEvents. The three child controllers are found by scene object name in Awake, so init and
 * the other public methods need Awake to have run first. Stages are 1-based throughout: stage n
 * reads index n-1 of each per-stage list, and stage 11 takes the revenge path instead of the
 * normal stage detail. The isDisable flag mutes the input handlers without detaching them.
 */
using UnityEngine;
using UnityEngine.Events;

public class MapUiController : MonoBehaviour
{
    public UnityEvent stageSellectEvent = new UnityEvent();
    public UnityEvent difficultySellectEvent = new UnityEvent();
    public UnityEvent playBallEvent = new UnityEvent();
    public UnityEvent playAdEvent = new UnityEvent();
    public UnityEvent EventOnShowAnimation = new UnityEvent();
    public UnityEvent EventOnRanking = new UnityEvent();

    /// <summary>
    /// Looked up in Awake; every later method uses these without a null check.
    /// </summary>
    MapScrollController mapScrollController;
    StageTitleController stageTitleController;
    StageDetailController stageDetailController;
    /// <summary>
    /// Copied from the map scroll in OnSelectStage just before stageSellectEvent fires, so
    /// listeners of that event can read it here.
    /// </summary>
    public int selectedStageNum;
    /// <summary>
    /// Copied from the stage detail in OnSelectDifficulty just before difficultySellectEvent fires.
    /// </summary>
    public int selectedDifficultyNum;

    /// <summary>
    /// When true, the click handlers return early, so input is ignored while the listeners stay
    /// attached.
    /// </summary>
    bool isDisable;

    void Awake()
    {
        // GameObject.Find returns null when no active object has this name, and GetComponent on it
        // then throws, so the scene must contain these exact names.
        var mapScroll = GameObject.Find("MapScroll");
        mapScrollController = mapScroll.GetComponent<MapScrollController>();
        var stageTitle = GameObject.Find("StageTitle");
        stageTitleController = stageTitle.GetComponent<StageTitleController>();
        var stageDetail = GameObject.Find("StageDetail");
        stageDetailController = stageDetail.GetComponent<StageDetailController>();
    }

    public void init(GameData gameData)
    {
        CustomDebug.log("[MapUiController] Init");
        CustomDebug.log(gameData);

        // Clearing before adding keeps a repeated init from stacking duplicate handlers on the
        // same event.
        mapScrollController.myEvent.RemoveAllListeners();
        mapScrollController.myEvent.AddListener(OnSelectStage);

        // lastStage decides both the map state and the title, so the screen opens on the stage
        // last played.
        mapScrollController.SetStageState(gameData.stageList, gameData.lastStage);
        stageTitleController.SetTitle(gameData.lastStage, false);

        stageDetailController.SelectDifficultyEvent.RemoveAllListeners();
        stageDetailController.PlayClickEvent.RemoveAllListeners();
        stageDetailController.AdClickEvent.RemoveAllListeners();
        stageDetailController.EventOnRanking.RemoveAllListeners();
        stageDetailController.SelectDifficultyEvent.AddListener(OnSelectDifficulty);
        stageDetailController.PlayClickEvent.AddListener(OnPlayBall);
        stageDetailController.AdClickEvent.AddListener(OnAdClick);
        stageDetailController.EventOnRanking.AddListener(OnRanking);

        // Stage 11 uses the revenge panel, which also needs a high score. That score is indexed by
        // difficulty: with lastDifficultyList[10] = 2, highScoreList[1] is passed.
        if (gameData.lastStage != 11)
        {
            stageDetailController.SetStageDetail(gameData.stageList[gameData.lastStage - 1], gameData.starList[gameData.lastStage - 1], GameManager.Instance.GetStageStaminaDatas()[gameData.lastStage - 1], gameData.lastDifficultyList[gameData.lastStage - 1], gameData.stamina);
        }
        else
        {
            stageDetailController.SetRevengeDetail(gameData.highScoreList[gameData.lastDifficultyList[gameData.lastStage - 1] - 1], gameData.stageList[gameData.lastStage - 1], gameData.starList[gameData.lastStage - 1], GameManager.Instance.GetStageStaminaDatas()[gameData.lastStage - 1], gameData.lastDifficultyList[gameData.lastStage - 1], gameData.stamina);
        }
    }

    /// <summary>
    /// Marks the detail panel as animating until the map reports the end of the unlock animation
    /// through openAnimationEvent.
    /// </summary>
    public void ShowOpenAnimation(GameData gameData)
    {
        stageDetailController.SetIsAnimating(true);
        mapScrollController.openAnimationEvent.RemoveAllListeners();
        mapScrollController.openAnimationEvent.AddListener(OnShowOpenAnimation);
        // Plays the open animation for the stage after the last one, so lastStage = 4 animates
        // stage 5.
        mapScrollController.ShowOpenAnimation(gameData.lastStage + 1);
    }

    void OnShowOpenAnimation()
    {
        // The handler removes itself, so it runs once for each ShowOpenAnimation call.
        mapScrollController.openAnimationEvent.RemoveListener(OnShowOpenAnimation);
        stageDetailController.SetIsAnimating(false);
        this.EventOnShowAnimation.Invoke();
    }

    void OnSelectStage()
    {
        if (isDisable)
        {
            return;
        }
        CustomDebug.log("[MapUiController] OnSelectStage / stage = " + mapScrollController.selectedStageNum);
        this.selectedStageNum = mapScrollController.selectedStageNum;
        this.stageSellectEvent.Invoke();
    }

    /// <summary>
    /// Reloads title and detail from gameData.lastStage rather than from selectedStageNum, so the
    /// caller must have stored the new stage in GameData first.
    /// </summary>
    public void SetSelectStage(GameData gameData)
    {
        // Passing true plays the title's scale-in animation, unlike the still title set by init.
        stageTitleController.SetTitle(gameData.lastStage, true);

        if (gameData.lastStage != 11)
        {
            stageDetailController.SetStageDetail(gameData.stageList[gameData.lastStage - 1], gameData.starList[gameData.lastStage - 1], GameManager.Instance.GetStageStaminaDatas()[gameData.lastStage - 1], gameData.lastDifficultyList[gameData.lastStage - 1], gameData.stamina);
        }
        else
        {
            stageDetailController.SetRevengeDetail(gameData.highScoreList[gameData.lastDifficultyList[gameData.lastStage - 1] - 1], 
                gameData.stageList[gameData.lastStage - 1], gameData.starList[gameData.lastStage - 1], GameManager.Instance.GetStageStaminaDatas()[gameData.lastStage - 1], 
                gameData.lastDifficultyList[gameData.lastStage - 1], gameData.stamina);
        }
        stageDetailController.ShowAnimation();
    }

    void OnSelectDifficulty()
    {
        if (isDisable)
        {
            return;
        }
        CustomDebug.log("[MapUiController] OnSelectDifficulty / difficulty = " + stageDetailController.selectedDifficulty);
        this.selectedDifficultyNum = stageDetailController.selectedDifficulty;
        this.difficultySellectEvent.Invoke();
    }

    /// <summary>
    /// Refreshes the panel for the difficulty stored in gameData, then plays the mission animation
    /// that matches the normal or revenge layout.
    /// </summary>
    public void SetSelectDifficulty(GameData gameData)
    {
        if (gameData.lastStage != 11)
        {
            stageDetailController.SetStageDetail(gameData.stageList[gameData.lastStage - 1], gameData.starList[gameData.lastStage - 1], GameManager.Instance.GetStageStaminaDatas()[gameData.lastStage - 1], gameData.lastDifficultyList[gameData.lastStage - 1], gameData.stamina);
            stageDetailController.ShowMissionAnimation();
        }
        else
        {
            stageDetailController.SetRevengeDetail(gameData.highScoreList[gameData.lastDifficultyList[gameData.lastStage - 1] - 1], gameData.stageList[gameData.lastStage - 1], gameData.starList[gameData.lastStage - 1], GameManager.Instance.GetStageStaminaDatas()[gameData.lastStage - 1], gameData.lastDifficultyList[gameData.lastStage - 1], gameData.stamina);
            stageDetailController.ShowMissionRevengeAnimation();
        }
    }
    void OnPlayBall()
    {
        if (isDisable)
        {
            return;
        }
        CustomDebug.log("[MapUiController] OnPlayball");
        // Detaching here stops a second tap from charging stamina twice; only a later init adds
        // the listener back.
        stageDetailController.PlayClickEvent.RemoveListener(OnPlayBall);
        var stage = GameManager.Instance.GameData.lastStage;
        // The stamina table is indexed [stage-1][difficulty-1]: stage 3 at difficulty 2 reads
        // [2][1].
        var stamina = GameManager.Instance.GetStageStaminaDatas()[stage - 1][GameManager.Instance.GameData.lastDifficultyList[stage - 1] - 1];
        CustomDebug.log("ステージは " + stage);
        CustomDebug.log("難易度は " + GameManager.Instance.GameData.lastDifficultyList[stage - 1]);
        CustomDebug.log("使うスタミナは " + stamina);
        GameManager.Instance.SetGameDataStamina(stamina, false);
        // The music fades over two seconds while playBallEvent listeners start the scene change.
        SoundManager.Instance.FadeOutBGM(2f);
        playBallEvent.Invoke();
    }

    void OnAdClick()
    {
        if (isDisable)
        {
            return;
        }
        CustomDebug.log("[MapUiController] OnAdClick");
        // Detached so the ad cannot be started twice; OnStaminaPlus adds the listener back once
        // stamina has been granted.
        stageDetailController.AdClickEvent.RemoveListener(OnAdClick);
        playAdEvent.Invoke();
    }

    public void HideAdFukidashi()
    {
        stageDetailController.HideAdFukidashi();
    }

    public void OnStaminaPlus()
    {
        if (isDisable)
        {
            return;
        }
        // Turns the ad button back on after its one-shot detach in OnAdClick, then redraws the
        // panel with the updated stamina.
        stageDetailController.AdClickEvent.AddListener(OnAdClick);
        stageDetailController.ReSetStamina(GameManager.Instance.GameData.stamina);
    }

    void OnRanking()
    {
        // Unlike the other handlers, this one logs before the isDisable check, so the log appears
        // even when the click is ignored.
        CustomDebug.log("[MapUiController] OnRanking");
        if (isDisable)
        {
            return;
        }
        this.EventOnRanking.Invoke();
    }

    public void SetIsDisable(bool isDisable)
    {
        this.isDisable = isDisable;
    }
}

/*
 * Drives a stage detail panel where the player picks one of four difficulties, sees mission
 * progress for that pick and gets a play button that depends on stamina. SetStageDetail builds the
 * normal layout. SetRevengeDetail builds a revenge layout that reuses the same objects in moved
 * positions, plus two extra slots. Each builder first hides every button and strips its listeners,
 * then lights the frame for the chosen difficulty and shows the other difficulties, unlocked by
 * clear count. Both end in PlayButtonSet, and while stamina is short Update polls the game data
 * and rebuilds the panel once the cost is covered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

// StageDetailの表示

public class StageDetailController : MonoBehaviour
{

    /// <summary>
    /// Raised when the play button is tapped with enough stamina; the button's listener is dropped
    /// before raising, so one tap raises it once.
    /// </summary>
    public UnityEvent PlayClickEvent = new UnityEvent();
    /// <summary>
    /// Raised from the ad balloon shown when stamina is short.
    /// </summary>
    public UnityEvent AdClickEvent = new UnityEvent();
    /// <summary>
    /// Raised after a difficulty tap has stored the new value in selectedDifficulty; this class
    /// does not rebuild the panel at that point.
    /// </summary>
    public UnityEvent SelectDifficultyEvent = new UnityEvent();
    /// <summary>
    /// Forwarded from the revenge mission panel's ranking event; wired only in revenge mode.
    /// </summary>
    public UnityEvent EventOnRanking = new UnityEvent();

    /// <summary>
    /// Difficulty buttons, their greyed-out images and two frame sets that mark the selected
    /// difficulty. Easy has no greyed image because it is never locked. In revenge mode the Hard
    /// and Ex objects are moved into the Easy and Normal slots.
    /// </summary>
    private Button ButtonEasy;
    private Button ButtonNormal;
    private Button ButtonHard;
    private Button ButtonEx;
    private Image ButtonNormalDisable;
    private Image ButtonHardDisable;
    private Image ButtonExDisable;
    private Image FrameEasy;
    private Image FrameNormal;
    private Image FrameHard;
    private Image FrameEx;
    private Image FrameTopEasy;
    private Image FrameTopNormal;
    private Image FrameTopHard;
    private Image FrameTopEx;

    /// <summary>
    /// Extra slots used only in revenge mode, where they hold difficulties 3 and 4; normal mode
    /// hides them, and their positions are where Hard and Ex go back to.
    /// </summary>
    private Button ButtonHell;
    private Image ButtonHellDisable;
    private Image FrameHell;
    private Button ButtonHeaven;
    private Image ButtonHeavenDisable;
    private Image FrameHeaven;

    private MissionStageController missionStageController;
    private MissionRevengeController missionRevengeController;

    private Button ButtonPlayBall;
    /// <summary>
    /// Two play button visuals, the clickable one and the disabled one, both showing the stamina
    /// cost.
    /// </summary>
    private ButtonPlayBallController buttonPlayBallController;
    private ButtonPlayBallController buttonPlayBallDisController;
    private FukidashiController fukidashiController;
    /// <summary>
    /// True once the current cost is covered; while false, Update polls stamina every frame.
    /// </summary>
    private bool isStaminaEnough;

    private List<List<int>> stageStarList;

    /// <summary>
    /// Difficulty 1 to 4, which also picks index difficulty - 1 in starList and staminaList.
    /// </summary>
    public int selectedDifficulty = 0;

    /// <summary>
    /// Inputs of the last build, kept so Update can rebuild the same panel when stamina recovers.
    /// </summary>
    private int stageClearNum;
    private List<List<int>> starList;
    private List<int> staminaList;
    /// <summary>
    /// Stamina cost of the selected difficulty, taken from staminaList during a build.
    /// </summary>
    private int currentStageCost;

    /// <summary>
    /// Chooses which builder Update reruns; revengeScore is passed back into that rebuild.
    /// </summary>
    private bool isRevenge = false;
    private int revengeScore = 0;

    /// <summary>
    /// While true, difficulty and play taps are ignored; set from outside through SetIsAnimating.
    /// </summary>
    private bool isOpenAnimating = false;

    /// <summary>
    /// Looks up every child by its exact name. If a child is renamed or missing, Find returns null
    /// and the GetComponent call throws, so the hierarchy names must match.
    /// </summary>
    void Awake()
    {
        ButtonEasy = gameObject.transform.Find("ButtonEasy").GetComponent<Button>();
        ButtonNormal = gameObject.transform.Find("ButtonNormal").GetComponent<Button>();
        ButtonHard = gameObject.transform.Find("ButtonHard").GetComponent<Button>();
        ButtonEx = gameObject.transform.Find("ButtonEx").GetComponent<Button>();
        ButtonNormalDisable = gameObject.transform.Find("ButtonNormalDisable").GetComponent<Image>();
        ButtonHardDisable = gameObject.transform.Find("ButtonHardDisable").GetComponent<Image>();
        ButtonExDisable = gameObject.transform.Find("ButtonExDisable").GetComponent<Image>();
        FrameEasy = gameObject.transform.Find("FrameEasy").GetComponent<Image>();
        FrameNormal = gameObject.transform.Find("FrameNormal").GetComponent<Image>();
        FrameHard = gameObject.transform.Find("FrameHard").GetComponent<Image>();
        FrameEx = gameObject.transform.Find("FrameEx").GetComponent<Image>();
        FrameTopEasy = gameObject.transform.Find("FrameTopEasy").GetComponent<Image>();
        FrameTopNormal = gameObject.transform.Find("FrameTopNormal").GetComponent<Image>();
        FrameTopHard = gameObject.transform.Find("FrameTopHard").GetComponent<Image>();
        FrameTopEx = gameObject.transform.Find("FrameTopEx").GetComponent<Image>();

        ButtonHell = gameObject.transform.Find("ButtonHell").GetComponent<Button>();
        ButtonHellDisable = gameObject.transform.Find("ButtonHellDisable").GetComponent<Image>();
        FrameHell = gameObject.transform.Find("FrameHell").GetComponent<Image>();
        ButtonHeaven = gameObject.transform.Find("ButtonHeaven").GetComponent<Button>();
        ButtonHeavenDisable = gameObject.transform.Find("ButtonHeavenDisable").GetComponent<Image>();
        FrameHeaven = gameObject.transform.Find("FrameHeaven").GetComponent<Image>();

        isOpenAnimating = false;

        missionStageController = gameObject.transform.Find("MissionStage").GetComponent<MissionStageController>();
        missionRevengeController = gameObject.transform.Find("MissionRevenge").GetComponent<MissionRevengeController>();
        ButtonPlayBall = gameObject.transform.Find("ButtonPlayBall").GetComponent<Button>();
        buttonPlayBallController = ButtonPlayBall.GetComponent<ButtonPlayBallController>();
        buttonPlayBallDisController = gameObject.transform.Find("ButtonPlayBallDisable").GetComponent<ButtonPlayBallController>();

        fukidashiController = gameObject.transform.Find("FukidashiAd").GetComponent<FukidashiController>();
    }

    /// <summary>
    /// Builds the normal layout, and stageClearNum unlocks the difficulties above Easy in order: 1
    /// unlocks Normal, 2 adds Hard, and 3 or more adds Ex. The selected difficulty gets its frames
    /// instead of a button whatever the count. Every other difficulty gets an active button or its
    /// greyed image. lastDifficulty must be 1 to 4, and starList and staminaList need that many
    /// entries. Any other value matches no branch, so no frame is lit and currentStageCost keeps
    /// its earlier value.
    /// </summary>
    public void SetStageDetail(int stageClearNum, List<List<int>> starList, List<int> staminaList, int lastDifficulty, int currentStamina)
    {
        CustomDebug.log("[StageDetail] SetStageDetail");
        CustomDebug.log("[StageDetail] stageClearNum = " + stageClearNum + " / lastDifficulty = " + lastDifficulty + " / currentStamina = " + currentStamina);

        isRevenge = false;
        // Leaves revenge mode first, which also moves Hard and Ex back to their normal slots,
        // before AllButtonDisable hides everything.
        HideRevengeDetail();

        missionStageController.Show();
        // Stripping all listeners here keeps repeated builds from stacking duplicate click
        // handlers through the AddListener calls below.
        AllButtonDisable();

        this.stageClearNum = stageClearNum;
        this.starList = starList;
        this.staminaList = staminaList;

        selectedDifficulty = lastDifficulty;

        if (lastDifficulty == 1)
        {
            FrameEasy.gameObject.SetActive(true);
            FrameTopEasy.gameObject.SetActive(true);
            // Example: Easy selected with stageClearNum 2 activates Normal and Hard and greys out
            // Ex. A negative count matches none of these cases and leaves all three hidden.
            if (stageClearNum >= 3)
            {
                ButtonNormal.gameObject.SetActive(true);
                ButtonNormal.onClick.AddListener(OnClickDifficulty2);
                ButtonHard.gameObject.SetActive(true);
                ButtonHard.onClick.AddListener(OnClickDifficulty3);
                ButtonEx.gameObject.SetActive(true);
                ButtonEx.onClick.AddListener(OnClickDifficulty4);
            }
            else if (stageClearNum == 2)
            {
                ButtonNormal.gameObject.SetActive(true);
                ButtonNormal.onClick.AddListener(OnClickDifficulty2);
                ButtonHard.gameObject.SetActive(true);
                ButtonHard.onClick.AddListener(OnClickDifficulty3);
                ButtonExDisable.gameObject.SetActive(true);
            }
            else if (stageClearNum == 1)
            {
                ButtonNormal.gameObject.SetActive(true);
                ButtonNormal.onClick.AddListener(OnClickDifficulty2);
                ButtonHardDisable.gameObject.SetActive(true);
                ButtonExDisable.gameObject.SetActive(true);
            }
            else if (stageClearNum == 0)
            {
                ButtonNormalDisable.gameObject.SetActive(true);
                ButtonHardDisable.gameObject.SetActive(true);
                ButtonExDisable.gameObject.SetActive(true);
            }
            // Index 0 for difficulty 1: the mission panel and the cost follow the selected
            // difficulty.
            missionStageController.SetMissionClear(starList[0]);
            currentStageCost = staminaList[0];
        }
        else if (lastDifficulty == 2)
        {
            FrameNormal.gameObject.SetActive(true);
            FrameTopNormal.gameObject.SetActive(true);
            if (stageClearNum >= 3)
            {
                ButtonEasy.gameObject.SetActive(true);
                ButtonEasy.onClick.AddListener(OnClickDifficulty1);
                ButtonHard.gameObject.SetActive(true);
                ButtonHard.onClick.AddListener(OnClickDifficulty3);
                ButtonEx.gameObject.SetActive(true);
                ButtonEx.onClick.AddListener(OnClickDifficulty4);
            }
            else if (stageClearNum == 2)
            {
                ButtonEasy.gameObject.SetActive(true);
                ButtonEasy.onClick.AddListener(OnClickDifficulty1);
                ButtonHard.gameObject.SetActive(true);
                ButtonHard.onClick.AddListener(OnClickDifficulty3);
                ButtonExDisable.gameObject.SetActive(true);
            }
            else if (stageClearNum <= 1)
            {
                // Any count of 1 or lower, negatives included, lands here: Easy stays usable while
                // Hard and Ex are greyed out.
                ButtonEasy.gameObject.SetActive(true);
                ButtonEasy.onClick.AddListener(OnClickDifficulty1);
                ButtonHardDisable.gameObject.SetActive(true);
                ButtonExDisable.gameObject.SetActive(true);
            }
            missionStageController.SetMissionClear(starList[1]);
            currentStageCost = staminaList[1];
        }
        else if (lastDifficulty == 3)
        {
            FrameHard.gameObject.SetActive(true);
            FrameTopHard.gameObject.SetActive(true);
            if (stageClearNum >= 3)
            {
                ButtonEasy.gameObject.SetActive(true);
                ButtonEasy.onClick.AddListener(OnClickDifficulty1);
                ButtonNormal.gameObject.SetActive(true);
                ButtonNormal.onClick.AddListener(OnClickDifficulty2);
                ButtonEx.gameObject.SetActive(true);
                ButtonEx.onClick.AddListener(OnClickDifficulty4);
            }
            else if (stageClearNum <= 2)
            {
                // With Hard selected, a count of 2 or lower locks only Ex.
                ButtonEasy.gameObject.SetActive(true);
                ButtonEasy.onClick.AddListener(OnClickDifficulty1);
                ButtonNormal.gameObject.SetActive(true);
                ButtonNormal.onClick.AddListener(OnClickDifficulty2);
                ButtonExDisable.gameObject.SetActive(true);
            }
            missionStageController.SetMissionClear(starList[2]);
            currentStageCost = staminaList[2];
        }
        else if (lastDifficulty == 4)
        {
            FrameEx.gameObject.SetActive(true);
            FrameTopEx.gameObject.SetActive(true);
            // With Ex selected, the other three are always active whatever stageClearNum is.
            ButtonEasy.gameObject.SetActive(true);
            ButtonEasy.onClick.AddListener(OnClickDifficulty1);
            ButtonNormal.gameObject.SetActive(true);
            ButtonNormal.onClick.AddListener(OnClickDifficulty2);
            ButtonHard.gameObject.SetActive(true);
            ButtonHard.onClick.AddListener(OnClickDifficulty3);
            missionStageController.SetMissionClear(starList[3]);
            currentStageCost = staminaList[3];
        }

        // Runs last because it needs the currentStageCost set by the branch above.
        PlayButtonSet(currentStamina);
    }

    /// <summary>
    /// Switches between the playable button and the disabled one with the ad balloon. Example: a
    /// cost of 10 with stamina 8 shows the disabled button and the balloon and leaves
    /// isStaminaEnough false, so Update keeps polling.
    /// </summary>
    void PlayButtonSet(int currentStamina)
    {
        buttonPlayBallController.SetStaminaCost(currentStageCost);
        buttonPlayBallDisController.SetStaminaCost(currentStageCost);

        if (currentStamina >= currentStageCost)
        {
            isStaminaEnough = true;
            buttonPlayBallController.Show();
            buttonPlayBallDisController.Hide();
            //プレイボタンイベント
            ButtonPlayBall.onClick.RemoveAllListeners();
            // Clearing all listeners before adding keeps exactly one OnClickPlayBall however often
            // this runs. It also restores the handler that OnClickPlayBall removed after a tap.
            ButtonPlayBall.onClick.AddListener(OnClickPlayBall);

            fukidashiController.HideFukidashi();
            // Detaching OnClickAd keeps the hidden balloon from raising AdClickEvent.
            fukidashiController.myEvent.RemoveListener(OnClickAd);
        }
        else
        {
            isStaminaEnough = false;
            buttonPlayBallController.Hide();
            buttonPlayBallDisController.Show();
            // Drops the handler an earlier enough-stamina build may have left on the now hidden
            // clickable button.
            ButtonPlayBall.onClick.RemoveListener(OnClickPlayBall);

            fukidashiController.ShowFukidashi(true);
            // Removing all listeners and then adding one leaves exactly one OnClickAd. This also
            // re-arms it after OnClickAd removed itself.
            fukidashiController.myEvent.RemoveAllListeners();
            fukidashiController.myEvent.AddListener(OnClickAd);
        }
    }

    /// <summary>
    /// Needs a CanvasGroup on this object; alpha jumps to 0 and DOTween fades it back to 1 over 0.5
    /// seconds.
    /// </summary>
    public void ShowAnimation()
    {
        CanvasGroup myCanvasGroup = gameObject.GetComponent<CanvasGroup>();
        myCanvasGroup.alpha = 0f;
        myCanvasGroup.DOFade(1f, 0.5f);
    }

    /// <summary>
    /// Animates the normal mission panel; the revenge panel has its own method below.
    /// </summary>
    public void ShowMissionAnimation()
    {
        missionStageController.ShowAnimation();
    }

    public void ShowMissionRevengeAnimation()
    {
        missionRevengeController.ShowAnimation();
    }

    /// <summary>
    /// Hides every difficulty button, greyed image and frame of both modes and strips all click
    /// listeners, so each build starts from nothing. Positions are left as they are.
    /// </summary>
    private void AllButtonDisable()
    {
        CustomDebug.log("[StageDetail] AllButtonDisable");
        ButtonEasy.onClick.RemoveAllListeners();
        ButtonEasy.gameObject.SetActive(false);
        ButtonNormal.onClick.RemoveAllListeners();
        ButtonNormal.gameObject.SetActive(false);
        ButtonHard.onClick.RemoveAllListeners();
        ButtonHard.gameObject.SetActive(false);
        ButtonEx.onClick.RemoveAllListeners();
        ButtonEx.gameObject.SetActive(false);
        ButtonNormalDisable.gameObject.SetActive(false);
        ButtonHardDisable.gameObject.SetActive(false);
        ButtonExDisable.gameObject.SetActive(false);
        FrameEasy.gameObject.SetActive(false);
        FrameNormal.gameObject.SetActive(false);
        FrameHard.gameObject.SetActive(false);
        FrameEx.gameObject.SetActive(false);
        FrameTopEasy.gameObject.SetActive(false);
        FrameTopNormal.gameObject.SetActive(false);
        FrameTopHard.gameObject.SetActive(false);
        FrameTopEx.gameObject.SetActive(false);

        ButtonHell.onClick.RemoveAllListeners();
        ButtonHell.gameObject.SetActive(false);
        ButtonHellDisable.gameObject.SetActive(false);
        FrameHell.gameObject.SetActive(false);
        ButtonHeaven.onClick.RemoveAllListeners();
        ButtonHeaven.gameObject.SetActive(false);
        ButtonHeavenDisable.gameObject.SetActive(false);
        FrameHeaven.gameObject.SetActive(false);
    }

    /// <summary>
    /// Polls only while stamina is short. Once GameData.stamina reaches currentStageCost, it
    /// rebuilds the current mode from the stored inputs and selectedDifficulty. A difficulty tap
    /// may have changed selectedDifficulty since the last build.
    /// </summary>
    private void Update()
    {
        if (isStaminaEnough)
        {
            return;
        }

        if (GameManager.Instance.GameData.stamina >= currentStageCost)
        {
            // Set before the rebuild so polling stops; PlayButtonSet inside the rebuild sets it
            // again.
            isStaminaEnough = true;
            if (!isRevenge)
            {
                SetStageDetail(stageClearNum, starList, staminaList, selectedDifficulty, GameManager.Instance.GameData.stamina);
            }
            else
            {
                SetRevengeDetail(revengeScore, stageClearNum, starList, staminaList, selectedDifficulty, GameManager.Instance.GameData.stamina);
            }
        }
    }



    /// <summary>
    /// Handler for difficulty 1; the other three differ only in the value they store. In revenge
    /// mode the same four handlers sit on the Hard, Ex, Hell and Heaven buttons.
    /// </summary>
    private void OnClickDifficulty1()
    {
        if (isOpenAnimating)
        {
            return;
        }

        SoundManager.Instance.PlaySE(SoundData.SE_UI_MAP_TAB);

        // Only stored here; the panel is redrawn the next time a builder runs.
        selectedDifficulty = 1;
        SelectDifficultyEvent.Invoke();
    }

    private void OnClickDifficulty2()
    {
        if (isOpenAnimating)
        {
            return;
        }

        SoundManager.Instance.PlaySE(SoundData.SE_UI_MAP_TAB);

        selectedDifficulty = 2;
        SelectDifficultyEvent.Invoke();
    }

    private void OnClickDifficulty3()
    {
        if (isOpenAnimating)
        {
            return;
        }

        SoundManager.Instance.PlaySE(SoundData.SE_UI_MAP_TAB);

        selectedDifficulty = 3;
        SelectDifficultyEvent.Invoke();
    }

    private void OnClickDifficulty4()
    {
        if (isOpenAnimating)
        {
            return;
        }

        SoundManager.Instance.PlaySE(SoundData.SE_UI_MAP_TAB);

        selectedDifficulty = 4;
        SelectDifficultyEvent.Invoke();
    }

    /// <summary>
    /// Ignored during the open animation, in which case the listener stays in place for a later
    /// tap.
    /// </summary>
    private void OnClickPlayBall()
    {
        if (isOpenAnimating)
        {
            return;
        }

        CustomDebug.log("[StageDetail]OnClickPlayBall");
        // Removed before raising the event, so further taps do nothing until PlayButtonSet adds it
        // back.
        ButtonPlayBall.onClick.RemoveListener(OnClickPlayBall);
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_DECIDE);
        PlayClickEvent.Invoke();
    }

    /// <summary>
    /// One-shot like the play button: it removes itself and is re-armed only by the next
    /// short-stamina PlayButtonSet. Unlike the other handlers, it does not check isOpenAnimating.
    /// </summary>
    private void OnClickAd()
    {
        CustomDebug.log("[StageDetail] OnClickAd");
        fukidashiController.myEvent.RemoveListener(OnClickAd);
        AdClickEvent.Invoke();
    }

    public void HideAdFukidashi()
    {
        fukidashiController.HideFukidashi();
    }

    /// <summary>
    /// Refreshes only the play button and the balloon against currentStageCost from the last build;
    /// the difficulty buttons are untouched.
    /// </summary>
    public void ReSetStamina(int currentStamina)
    {
        CustomDebug.log("[StageDetail] ReSetStamina");
        PlayButtonSet(currentStamina);
    }

    /// <summary>
    /// Gates the difficulty and play handlers, but not OnClickAd.
    /// </summary>
    public void SetIsAnimating(bool isAnimating)
    {
        isOpenAnimating = isAnimating;
    }

    /// <summary>
    /// Builds the revenge layout. Difficulties 1 to 4 appear on the Hard, Ex, Hell and Heaven
    /// objects, with Hard and Ex first moved into the Easy and Normal slots. The top frames still
    /// follow Easy, Normal, Hard and Ex. The unlock rule by stageClearNum matches SetStageDetail,
    /// and the mission panel also receives the score.
    /// </summary>
    public void SetRevengeDetail(int score, int stageClearNum, List<List<int>> starList, List<int> staminaList, int lastDifficulty, int currentStamina)
    {
        CustomDebug.log("[StageDetail] SetRevengeDetail / score = " + score);
        CustomDebug.log("[StageDetail] stageClearNum = " + stageClearNum + " / lastDifficulty = " + lastDifficulty + " / currentStamina = " + currentStamina);

        isRevenge = true;

        // The moves happen before anything is shown. ButtonHardDisable is not moved because this
        // layout never shows it: difficulty 1 is never locked.
        ButtonHard.gameObject.transform.localPosition = ButtonEasy.gameObject.transform.localPosition;
        FrameHard.gameObject.transform.localPosition = FrameEasy.gameObject.transform.localPosition;
        ButtonEx.gameObject.transform.localPosition = ButtonNormal.gameObject.transform.localPosition;
        ButtonExDisable.gameObject.transform.localPosition = ButtonNormalDisable.gameObject.transform.localPosition;
        FrameEx.gameObject.transform.localPosition = FrameNormal.gameObject.transform.localPosition;

        // Hides the normal mission panel and buttons; AllButtonDisable below then strips every
        // listener of both modes.
        HideStageDetail();

        missionRevengeController.Show();
        AllButtonDisable();

        revengeScore = score;
        this.stageClearNum = stageClearNum;
        this.starList = starList;
        this.staminaList = staminaList;

        selectedDifficulty = lastDifficulty;

        if (lastDifficulty == 1)
        {
            FrameHard.gameObject.SetActive(true);
            FrameTopEasy.gameObject.SetActive(true);
            // Example: difficulty 1 with stageClearNum 1 activates Ex for difficulty 2 and greys
            // out Hell and Heaven.
            if (stageClearNum >= 3)
            {
                ButtonEx.gameObject.SetActive(true);
                ButtonEx.onClick.AddListener(OnClickDifficulty2);
                ButtonHell.gameObject.SetActive(true);
                ButtonHell.onClick.AddListener(OnClickDifficulty3);
                ButtonHeaven.gameObject.SetActive(true);
                ButtonHeaven.onClick.AddListener(OnClickDifficulty4);
            }
            else if (stageClearNum == 2)
            {
                ButtonEx.gameObject.SetActive(true);
                ButtonEx.onClick.AddListener(OnClickDifficulty2);
                ButtonHell.gameObject.SetActive(true);
                ButtonHell.onClick.AddListener(OnClickDifficulty3);
                ButtonHeavenDisable.gameObject.SetActive(true);
            }
            else if (stageClearNum == 1)
            {
                ButtonEx.gameObject.SetActive(true);
                ButtonEx.onClick.AddListener(OnClickDifficulty2);
                ButtonHellDisable.gameObject.SetActive(true);
                ButtonHeavenDisable.gameObject.SetActive(true);
            }
            else if (stageClearNum == 0)
            {
                ButtonExDisable.gameObject.SetActive(true);
                ButtonHellDisable.gameObject.SetActive(true);
                ButtonHeavenDisable.gameObject.SetActive(true);
            }
            // starList and staminaList are indexed by difficulty - 1, as in normal mode.
            missionRevengeController.SetMissionAndScore(score, starList[0]);
            currentStageCost = staminaList[0];
        }
        else if (lastDifficulty == 2)
        {
            FrameEx.gameObject.SetActive(true);
            FrameTopNormal.gameObject.SetActive(true);
            if (stageClearNum >= 3)
            {
                ButtonHard.gameObject.SetActive(true);
                ButtonHard.onClick.AddListener(OnClickDifficulty1);
                ButtonHell.gameObject.SetActive(true);
                ButtonHell.onClick.AddListener(OnClickDifficulty3);
                ButtonHeaven.gameObject.SetActive(true);
                ButtonHeaven.onClick.AddListener(OnClickDifficulty4);
            }
            else if (stageClearNum == 2)
            {
                ButtonHard.gameObject.SetActive(true);
                ButtonHard.onClick.AddListener(OnClickDifficulty1);
                ButtonHell.gameObject.SetActive(true);
                ButtonHell.onClick.AddListener(OnClickDifficulty3);
                ButtonHeavenDisable.gameObject.SetActive(true);
            }
            else if (stageClearNum <= 1)
            {
                ButtonHard.gameObject.SetActive(true);
                ButtonHard.onClick.AddListener(OnClickDifficulty1);
                ButtonHellDisable.gameObject.SetActive(true);
                ButtonHeavenDisable.gameObject.SetActive(true);
            }
            missionRevengeController.SetMissionAndScore(score, starList[1]);
            currentStageCost = staminaList[1];
        }
        else if (lastDifficulty == 3)
        {
            FrameHell.gameObject.SetActive(true);
            FrameTopHard.gameObject.SetActive(true);
            if (stageClearNum >= 3)
            {
                ButtonHard.gameObject.SetActive(true);
                ButtonHard.onClick.AddListener(OnClickDifficulty1);
                ButtonEx.gameObject.SetActive(true);
                ButtonEx.onClick.AddListener(OnClickDifficulty2);
                ButtonHeaven.gameObject.SetActive(true);
                ButtonHeaven.onClick.AddListener(OnClickDifficulty4);
            }
            else if (stageClearNum <= 2)
            {
                ButtonHard.gameObject.SetActive(true);
                ButtonHard.onClick.AddListener(OnClickDifficulty1);
                ButtonEx.gameObject.SetActive(true);
                ButtonEx.onClick.AddListener(OnClickDifficulty2);
                ButtonHeavenDisable.gameObject.SetActive(true);
            }
            missionRevengeController.SetMissionAndScore(score, starList[2]);
            currentStageCost = staminaList[2];
        }
        else if (lastDifficulty == 4)
        {
            FrameHeaven.gameObject.SetActive(true);
            FrameTopEx.gameObject.SetActive(true);
            ButtonHard.gameObject.SetActive(true);
            ButtonHard.onClick.AddListener(OnClickDifficulty1);
            ButtonEx.gameObject.SetActive(true);
            ButtonEx.onClick.AddListener(OnClickDifficulty2);
            ButtonHell.gameObject.SetActive(true);
            ButtonHell.onClick.AddListener(OnClickDifficulty3);
            missionRevengeController.SetMissionAndScore(score, starList[3]);
            currentStageCost = staminaList[3];
        }

        // Replacing all listeners keeps exactly one OnRanking after repeated builds;
        // HideRevengeDetail removes it again.
        missionRevengeController.EventRanking.RemoveAllListeners();
        missionRevengeController.EventRanking.AddListener(OnRanking);

        PlayButtonSet(currentStamina);
    }

    void OnRanking()
    {
        CustomDebug.log("[StageDetailController] OnRanking");
        EventOnRanking.Invoke();
    }

    /// <summary>
    /// Leaves revenge mode by copying the Hell and Heaven slot positions back onto Hard and Ex. The
    /// layout therefore relies on those slots sitting where Hard and Ex belong in normal mode. This
    /// runs on every SetStageDetail, including the first.
    /// </summary>
    private void HideRevengeDetail()
    {
        missionRevengeController.EventRanking.RemoveAllListeners();
        missionRevengeController.Hide();

        ButtonHard.gameObject.transform.localPosition = ButtonHell.gameObject.transform.localPosition;
        ButtonHardDisable.gameObject.transform.localPosition = ButtonHellDisable.gameObject.transform.localPosition;
        FrameHard.gameObject.transform.localPosition = FrameHell.gameObject.transform.localPosition;
        ButtonEx.gameObject.transform.localPosition = ButtonHeaven.gameObject.transform.localPosition;
        ButtonExDisable.gameObject.transform.localPosition = ButtonHeavenDisable.gameObject.transform.localPosition;
        FrameEx.gameObject.transform.localPosition = FrameHeaven.gameObject.transform.localPosition;

        ButtonHell.onClick.RemoveAllListeners();
        ButtonHell.gameObject.SetActive(false);
        ButtonHellDisable.gameObject.SetActive(false);
        FrameHell.gameObject.SetActive(false);
        ButtonHeaven.onClick.RemoveAllListeners();
        ButtonHeaven.gameObject.SetActive(false);
        ButtonHeavenDisable.gameObject.SetActive(false);
        FrameHeaven.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the normal mission panel and difficulty objects but leaves the FrameTop images alone;
    /// the AllButtonDisable call that follows in SetRevengeDetail hides those.
    /// </summary>
    private void HideStageDetail()
    {
        missionStageController.Hide();

        ButtonEasy.onClick.RemoveListener(OnClickDifficulty1);
        ButtonEasy.gameObject.SetActive(false);
        ButtonNormal.onClick.RemoveListener(OnClickDifficulty2);
        ButtonNormal.gameObject.SetActive(false);
        ButtonHard.onClick.RemoveListener(OnClickDifficulty3);
        ButtonHard.gameObject.SetActive(false);
        ButtonEx.onClick.RemoveListener(OnClickDifficulty4);
        ButtonEx.gameObject.SetActive(false);
        ButtonNormalDisable.gameObject.SetActive(false);
        ButtonHardDisable.gameObject.SetActive(false);
        ButtonExDisable.gameObject.SetActive(false);
        FrameEasy.gameObject.SetActive(false);
        FrameNormal.gameObject.SetActive(false);
        FrameHard.gameObject.SetActive(false);
        FrameEx.gameObject.SetActive(false);
    }
}

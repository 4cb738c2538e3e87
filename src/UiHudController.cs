/*
 * Runs the shared header, footer and black-screen transition of the menu screen. Awake finds these
 * by object name, and Start fades the black screen out. Each frame, Update pushes stamina from
 * GameManager to the header. Footer buttons are forwarded as this class's own events. The one-shot
 * animation callbacks subscribe before they start an animation and remove themselves when it
 * reports back. Starting play fades to black and shows a running animation, then loads GameScene
 * in the background and activates it after a fixed wait.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class UiHudController : MonoBehaviour
{
    public UnityEvent StaminaGetAnimationEvent = new UnityEvent();
    public UnityEvent TransitionEndEvent = new UnityEvent();

    public UnityEvent EventOnBattle = new UnityEvent();
    public UnityEvent EventOnWeapon = new UnityEvent();
    public UnityEvent EventOnMission = new UnityEvent();
    public UnityEvent EventOnSetting = new UnityEvent();

    // HUDのシーン遷移用
    public UnityEvent EventOnShop = new UnityEvent();
    public UnityEvent EventInTransition = new UnityEvent();
    public UnityEvent EventEndTransition = new UnityEvent();

    HeaderController headerController;
    FooterController footerController;
    TransitionBlackController transitionBlackController;
    GameObject runAnimation;

    void Awake()
    {
        // The transition is a child of this object, while the header, footer and run animation are
        // looked up scene-wide, so those names must exist in the loaded scene.
        transitionBlackController = this.gameObject.transform.Find("Transition").GetComponent<TransitionBlackController>();

        var header = GameObject.Find("Header");
        headerController = header.GetComponent<HeaderController>();

        var fotter = GameObject.Find("Fotter");
        footerController = fotter.GetComponent<FooterController>();

        runAnimation = GameObject.Find("runAnimation");
        // Hidden at startup and shown only by OnPlayBall.
        runAnimation.SetActive(false);

    }

    void Start()
    {
        // Subscribing before OutTransition makes sure the completion callback cannot be missed.
        this.transitionBlackController.myEvent.AddListener(OnHideTransition);
        this.transitionBlackController.OutTransition();
    }

    void OnHideTransition()
    {
        this.transitionBlackController.myEvent.RemoveListener(OnHideTransition);
        this.transitionBlackController.Hide();
    }

    /// <summary>
    /// Runs every frame so the stamina display and recovery countdown follow GameData without
    /// callers pushing updates.
    /// </summary>
    void Update()
    {
        headerController.SetStamina(GameManager.Instance.GameData.stamina, GameManager.Instance.GameData.staminaMax);

        // When stamina is at or above its cap, the header gets this flag along with the rest time.
        bool isStaminaMax = GameManager.Instance.GameData.stamina >= GameManager.Instance.GameData.staminaMax;
        headerController.SetStaminaRecoveryTime(GameManager.Instance.GameData.staminaRestTime, isStaminaMax);
    }

    public void InitHeader(GameData gameData)
    {
        CustomDebug.log("[UiHudController] InitHeader");
        CustomDebug.log(gameData.coin);
        headerController.SetCoin(gameData.coin);
    }

    public void InitFooter(GameData gameData)
    {
        // Each footer event is cleared before its handler is added, so calling InitFooter again
        // does not forward a click twice.
        footerController.EventOnBattle.RemoveAllListeners();
        footerController.EventOnBattle.AddListener(FooterOnBattle);

        footerController.EventOnWeapon.RemoveAllListeners();
        footerController.EventOnWeapon.AddListener(FooterOnWeapon);
        
        footerController.EventOnMission.RemoveAllListeners();
        footerController.EventOnMission.AddListener(FooterOnMission);

        footerController.EventOnSetting.RemoveAllListeners();
        footerController.EventOnSetting.AddListener(FooterOnSetting);

        footerController.EventInTransition.RemoveAllListeners();
        footerController.EventInTransition.AddListener(FooterInTransition);

        footerController.EventEndTransition.RemoveAllListeners();
        footerController.EventEndTransition.AddListener(FooterEndTransition);

        footerController.EventOnShop.RemoveAllListeners();
        footerController.EventOnShop.AddListener(FooterOnShop);

        footerController.Init(gameData.missionList);
    }

    public void OnPlayBall()
    {
        CustomDebug.log("[UiHudController] OnPlayball");
        // The listener fires once the fade to black completes, and only then does scene loading
        // begin.
        transitionBlackController.myEvent.AddListener(OnShowTranstion);
        transitionBlackController.InTransition();
        runAnimation.SetActive(true);
        runAnimation.transform.localPosition = new Vector3(240f, 0, 0);
        // The runner crosses from x = 240 to x = -240 at constant speed over 2 seconds after a 0.2
        // second delay, so it finishes 2.2 seconds after the call.
        runAnimation.transform.DOLocalMove(new Vector3(-240f, 0, 0), 2f).SetEase(Ease.Linear).SetDelay(0.2f);
    }

    void OnShowTranstion()
    {
        transitionBlackController.myEvent.RemoveListener(OnShowTranstion);
        StartCoroutine(LoadGameScene());
    }

    IEnumerator LoadGameScene()
    {
        CustomDebug.log("[UiHudController] LoadGameScene");

        AsyncOperation asyncOperation;
        asyncOperation = SceneManager.LoadSceneAsync("GameScene");
        // Holding activation lets the scene load in the background during the wait; the switch
        // happens once loading is done and the flag is set.
        asyncOperation.allowSceneActivation = false;

        // Activation is held for at least 1.5 seconds after the black screen is fully shown.
        yield return new WaitForSeconds(1.5f);

        asyncOperation.allowSceneActivation = true;
    }

    public void ShowStaminaGetAnimation()
    {
        // One-shot: OnStaminaPlus removes itself when the header reports that its animation has
        // ended.
        headerController.myEvent.AddListener(OnStaminaPlus);
        headerController.ShowStaminaGetAnimation();
    }

    void OnStaminaPlus()
    {
        headerController.myEvent.RemoveListener(OnStaminaPlus);
        StaminaGetAnimationEvent.Invoke();
    }

    void FooterInTransition()
    {
        EventInTransition.Invoke();
    }

    void FooterEndTransition()
    {
        EventEndTransition.Invoke();
    }

    void FooterOnBattle()
    {
        // The footer is told which mode was chosen (true for battle, false for weapon) before
        // listeners of the forwarded event run.
        footerController.SetMode(true);
        EventOnBattle.Invoke();
    }

    void FooterOnWeapon()
    {
        footerController.SetMode(false);
        EventOnWeapon.Invoke();
    }
    void FooterOnMission()
    {
        EventOnMission.Invoke();
    }

    void FooterOnSetting()
    {
        EventOnSetting.Invoke();
    }

    void FooterOnShop()
    {
        EventOnShop.Invoke();
    }

    public void SetCoin(int coinNum)
    {
        headerController.SetCoin(coinNum);
    }

    public void SetIsDisable(bool isDisable)
    {
        // Writes the footer's flag directly; this class keeps no copy of it.
        footerController.isDisable = isDisable;
    }

    public void SetMissionAlert(List<int> missionList)
    {
        footerController.SetMissionAlert(missionList);
    }

    public void ShowTransitionRestartGame()
    {
        transitionBlackController.myEvent.AddListener(OnShowTranstionRestartGame);
        transitionBlackController.InTransition();
    }

    void OnShowTranstionRestartGame()
    {
        // Clears every listener on the transition event, not only this handler, before raising
        // TransitionEndEvent.
        transitionBlackController.myEvent.RemoveAllListeners();
        TransitionEndEvent.Invoke();
    }
}

/*
 * Runs the title scene: it waits for sounds and master data, then loads the next scene behind
 * transitions. A returning player (FirstPlay not 0) skips the opening animation and, once Update
 * sees all five load flags, goes to MapScene. A first-time player watches the opening; its end
 * event, then the transition's event, lead into a run animation and the loading of GameScene. Both
 * loaders start loading the scene in the background but hold activation until their timed
 * animations end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class TitleController : MonoBehaviour {


    private TransitionBlackController transitionBlackController;
    private SimpleAnimation loadingAnimation;
    private OpAnimationController opAnimation;
    private GameObject runAnimation;
    private bool isLoadedAssets = false;

    void Awake()
    {
        // Objects are looked up by name, so renaming these scene objects breaks the lookups;
        // runAnimation stays hidden until OnTransitionBlack.
        transitionBlackController = GameObject.Find("Transition").GetComponent<TransitionBlackController>();
        loadingAnimation = GameObject.Find("Loading").GetComponent<SimpleAnimation>();
        opAnimation = GameObject.Find("OpAnimation").GetComponent<OpAnimationController>();
        runAnimation = GameObject.Find("runAnimation");
        runAnimation.SetActive(false);
    }

    private void Start()
    {
        if (GameManager.Instance.FirstPlay != 0)
        {
            opAnimation.gameObject.SetActive(false);
            transitionBlackController.OutTransition();
        }
        else
        {
            transitionBlackController.gameObject.SetActive(false);
            loadingAnimation.gameObject.SetActive(false);
            opAnimation.myEvent.AddListener(EndOpAnimation);
        }
    }

    void EndOpAnimation()
    {
        CustomDebug.log("[TitleController] EndOpAnimation");

        // Removing the listener on the first call means this handler runs once per subscription.
        opAnimation.myEvent.RemoveListener(EndOpAnimation);
        GameManager.Instance.SaveDataLoad();

        // A saved value of 0 means muted; any other value unmutes.
        bool isMuteBgm = GameManager.Instance.GameData.bgm == 0 ? true : false;
        SoundManager.Instance.ChangeBgmVolume(isMuteBgm);

        bool isMuteSe = GameManager.Instance.GameData.se == 0 ? true : false;
        SoundManager.Instance.ChangeSeVolume(isMuteSe);

        transitionBlackController.gameObject.SetActive(true);
        transitionBlackController.myEvent.AddListener(OnTransitionBlack);
        transitionBlackController.InTransition();

    }

    private void Update()
    {

        if (isLoadedAssets == false)
        {
            if (SoundManager.Instance.isLoadedBgm
            && SoundManager.Instance.isLoadedSe
            && GameManager.Instance.isBatMasterDataLoaded
            && GameManager.Instance.isEnemyMasterDataLoaded
            && GameManager.Instance.isMissionMasterDataLoaded
          )
            {
                // Set once so LoadMapScene starts at most once; on the first-play path the flag is
                // set, but GameScene is loaded from OnTransitionBlack instead.
                isLoadedAssets = true;

                if (GameManager.Instance.FirstPlay != 0)
                {
                    StartCoroutine(LoadMapScene());
                }
            }
        }
    }

    IEnumerator LoadMapScene()
    {
        CustomDebug.log("[TitleController] LoadMapScene");

        GameManager.Instance.SaveDataLoad();

        bool isMuteBgm = GameManager.Instance.GameData.bgm == 0 ? true : false;
        SoundManager.Instance.ChangeBgmVolume(isMuteBgm);

        bool isMuteSe = GameManager.Instance.GameData.se == 0 ? true : false;
        SoundManager.Instance.ChangeSeVolume(isMuteSe);

        AsyncOperation async = SceneManager.LoadSceneAsync("MapScene");

        // With activation held, the switch to MapScene waits for the timed steps below: 3 s, 0.2 s
        // and 0.8 s, about 4 s in all.
        async.allowSceneActivation = false;

        yield return new WaitForSeconds(3.0f);

        loadingAnimation.PlayAnimation("loopEnd");

        yield return new WaitForSeconds(0.2f);

        transitionBlackController.InTransition();

        yield return new WaitForSeconds(0.8f);

        async.allowSceneActivation = true;
    }


    void OnTransitionBlack()
    {
        transitionBlackController.myEvent.RemoveListener(OnTransitionBlack);

        runAnimation.SetActive(true);

        // ゲームスタート
        runAnimation.transform.localPosition = new Vector3(240, 0, 0);
        // Slides from x 240 to 0 over 2 s at a constant speed while the loading indicator fades in
        // over 0.5 s.
        runAnimation.transform.DOLocalMove(Vector3.zero, 2f, false).SetEase(Ease.Linear);

        loadingAnimation.gameObject.SetActive(true);
        CanvasGroup cg = loadingAnimation.gameObject.GetComponent<CanvasGroup>();
        cg.alpha = 0;
        cg.DOFade(1, 0.5f);

        StartCoroutine(LoadGameSceneFirst());
    }

    IEnumerator LoadGameSceneFirst()
    {
        CustomDebug.log("[TitleController] LoadGameSceneFirst");

        AsyncOperation async = SceneManager.LoadSceneAsync("GameScene");

        async.allowSceneActivation = false;

        // Timeline: 5 s idle, then a 2 s slide out to -240 while the loading indicator fades out,
        // then activation, about 7 s after the transition.
        yield return new WaitForSeconds(5.0f);

        runAnimation.transform.DOLocalMove(new Vector3(-240, 0, 0), 2f, false).SetEase(Ease.Linear);

        loadingAnimation.gameObject.GetComponent<CanvasGroup>().DOFade(0f, 0.5f);

        yield return new WaitForSeconds(2.0f);

        async.allowSceneActivation = true;
    }

}

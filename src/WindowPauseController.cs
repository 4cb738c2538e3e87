/*
 * Runs the pause window's sound toggles and its close, play and home buttons. SetWindowPause reads
 * the stored bgm and se values to set each toggle, adds one listener per toggle and wires the
 * buttons. The toggle listener sits on EventOn when the toggle is shown on and on EventOff when it
 * is shown off, and each handler swaps it to the other event. OnClose and OnHome strip all
 * listeners before raising EventOnClose or EventOnHome, so nothing here responds until
 * SetWindowPause is called again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class WindowPauseController : MonoBehaviour
{
    // 親クラス追従 //
    private OnOffToggleController ToggleBgm;
    private OnOffToggleController ToggleSe;
    private Button ButtonHome;
    private Button ButtonPlay;
    private Button ButtonClose;

    // Unity標準メソッド //
    private void Awake()
    {
        ToggleBgm = gameObject.transform.Find("ToggleBgm").GetComponent<OnOffToggleController>();
        ToggleSe = gameObject.transform.Find("ToggleSe").GetComponent<OnOffToggleController>();
        ButtonHome = gameObject.transform.Find("ButtonHome").GetComponent<Button>();
        ButtonPlay = gameObject.transform.Find("ButtonPlay").GetComponent<Button>();
        ButtonClose = gameObject.transform.Find("ButtonClose").GetComponent<Button>();
    }

    // パブリック変数 //
    public UnityEvent EventOnClose = new UnityEvent();
    public UnityEvent EventOnHome = new UnityEvent();

    // パブリックメソッド //
    public void SetWindowPause()
    {
        //マスター音量設定
        ToggleBgm.EventOn.RemoveAllListeners();
        ToggleBgm.EventOff.RemoveAllListeners();
        // Only a value of exactly 1 takes this branch. 0 or any other value arms EventOff and
        // shows the toggle off.
        if (GameManager.Instance.GameData.bgm == 1)
        {
            ToggleBgm.EventOn.AddListener(ChangeBgmOff);
            ToggleBgm.SetToggle(true);
        }
        else
        {
            ToggleBgm.EventOff.AddListener(ChangeBgmOn);
            ToggleBgm.SetToggle(false);
        }
        // Makes the same choice for the SE toggle, using GameData.se.
        if (GameManager.Instance.GameData.se == 1)
        {
            ToggleSe.EventOn.AddListener(ChangeSeOff);
            ToggleSe.SetToggle(true);
        }
        else
        {
            ToggleSe.EventOff.AddListener(ChangeSeOn);
            ToggleSe.SetToggle(false);
        }
        ButtonClose.onClick.RemoveAllListeners();
        ButtonClose.onClick.AddListener(OnClose);

        // When FirstPlay is 0, the home button is hidden and the play button moves to x = 0 so it
        // sits in the center. The button is never shown again or moved back.
        if (GameManager.Instance.FirstPlay == 0)
        {
            ButtonHome.gameObject.SetActive(false);
            var pos = ButtonPlay.gameObject.transform.localPosition;
            ButtonPlay.gameObject.transform.localPosition = new Vector3(0, pos.y, pos.z);
        }
        else
        {
            // The home button gets its handler only when FirstPlay is not 0. In the other branch
            // it is hidden and left unwired.
            ButtonHome.onClick.RemoveAllListeners();
            ButtonHome.onClick.AddListener(OnHome);
        }
        ButtonPlay.onClick.RemoveAllListeners();
        ButtonPlay.onClick.AddListener(OnPlay);
    }

    // プライベートメソッド //
    private void ChangeBgmOff()
    {
        // Hooked to EventOn, this removes itself, passes true to SetGameDataBgm and
        // ChangeBgmVolume, then arms ChangeBgmOn on EventOff and shows the toggle off. As long as
        // each press raises the armed event, presses starting from bgm 1 alternate ChangeBgmOff,
        // ChangeBgmOn, ChangeBgmOff.
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);
        ToggleBgm.EventOn.RemoveAllListeners();
        GameManager.Instance.SetGameDataBgm(true);
        SoundManager.Instance.ChangeBgmVolume(true);
        ToggleBgm.EventOff.AddListener(ChangeBgmOn);
        ToggleBgm.SetToggle(false);
    }

    private void ChangeBgmOn()
    {
        // Mirrors ChangeBgmOff: it passes false and re-arms EventOn with ChangeBgmOff.
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);
        ToggleBgm.EventOff.RemoveAllListeners();
        GameManager.Instance.SetGameDataBgm(false);
        SoundManager.Instance.ChangeBgmVolume(false);
        ToggleBgm.EventOn.AddListener(ChangeBgmOff);
        ToggleBgm.SetToggle(true);
    }

    private void ChangeSeOff()
    {
        // Makes the same swap for the SE toggle, passing true to SetGameDataSe and ChangeSeVolume.
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);
        ToggleSe.EventOn.RemoveAllListeners();
        GameManager.Instance.SetGameDataSe(true);
        SoundManager.Instance.ChangeSeVolume(true);
        ToggleSe.EventOff.AddListener(ChangeSeOn);
        ToggleSe.SetToggle(false);
    }

    private void ChangeSeOn()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);
        ToggleSe.EventOff.RemoveAllListeners();
        GameManager.Instance.SetGameDataSe(false);
        SoundManager.Instance.ChangeSeVolume(false);
        ToggleSe.EventOn.AddListener(ChangeSeOff);
        ToggleSe.SetToggle(true);
    }

    private void OnPlay()
    {
        // The press shrinks the button to 0.8 over 0.25 s on unscaled time, but OnClose runs at
        // once without waiting for the tween.
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);
        var PlayTransform = ButtonPlay.gameObject.GetComponent<RectTransform>();
        var endValue = new Vector3(0.8f, 0.8f, 1.0f);
        PlayTransform.DOScale(endValue, 0.25f).SetUpdate(true);
        OnClose();
    }

    private void OnClose()
    {
        // Every listener is cleared before the event is raised, so repeated presses cannot reach a
        // handler again while the parent's close animation runs.
        ToggleBgm.EventOn.RemoveAllListeners();
        ToggleBgm.EventOff.RemoveAllListeners();
        ToggleSe.EventOn.RemoveAllListeners();
        ToggleSe.EventOff.RemoveAllListeners();
        ButtonClose.onClick.RemoveAllListeners();
        ButtonHome.onClick.RemoveAllListeners();
        ButtonPlay.onClick.RemoveAllListeners();

        EventOnClose.Invoke();
    }

    private void OnHome()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);
        ToggleBgm.EventOn.RemoveAllListeners();
        ToggleBgm.EventOff.RemoveAllListeners();
        ToggleSe.EventOn.RemoveAllListeners();
        ToggleSe.EventOff.RemoveAllListeners();
        ButtonClose.onClick.RemoveAllListeners();
        ButtonHome.onClick.RemoveAllListeners();
        ButtonPlay.onClick.RemoveAllListeners();

        // The shrink tween starts after the listeners are cleared and runs alongside whatever the
        // EventOnHome listeners do.
        var HomeTransform = ButtonHome.gameObject.GetComponent<RectTransform>();
        var endValue = new Vector3(0.8f, 0.8f, 1.0f);
        HomeTransform.DOScale(endValue, 0.25f).SetUpdate(true);

        EventOnHome.Invoke();
    }
}

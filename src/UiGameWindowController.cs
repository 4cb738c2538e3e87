/*
 * Shows and hides the pause window over a darkening backdrop. Both are found as children in Awake
 * and hidden in Start. OpenWindowPause fades and scales them in and routes the window's close and
 * home events back to this class. CloseWindowPause animates them out, and only when its scale
 * tween ends does OnCloseWindowPause deactivate both and raise EventOnClose. OnHome raises
 * EventOnHome at once and leaves the window shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class UiGameWindowController : MonoBehaviour
{
    // 親クラス追従 //
    private Image BlackAlpha;
    private WindowPauseController WindowPause;

    // Unity標準メソッド //
    private void Awake()
    {
        // Both children must exist under these names. The methods below also need a CanvasGroup on
        // each child and a RectTransform on the window, or their GetComponent results are null.
        BlackAlpha = gameObject.transform.Find("BlackAlpha").GetComponent<Image>();
        WindowPause = gameObject.transform.Find("WindowPause").GetComponent<WindowPauseController>();
    }

    private void Start()
    {
        BlackAlpha.gameObject.SetActive(false);
        WindowPause.gameObject.SetActive(false);
    }

    // パブリック変数 //
    public UnityEvent EventOnClose = new UnityEvent();
    public UnityEvent EventOnHome = new UnityEvent();

    // パブリックメソッド //
    public void OpenWindowPause()
    {
        BlackAlpha.gameObject.SetActive(true);
        var BlackAlphaFade = BlackAlpha.gameObject.GetComponent<CanvasGroup>();
        BlackAlphaFade.alpha = 0.0f;
        // SetUpdate(true) runs the tween on unscaled time, so it still plays when Time.timeScale
        // is zero.
        BlackAlphaFade.DOFade(1.0f, 0.5f).SetUpdate(true);

        WindowPause.gameObject.SetActive(true);
        // Listeners are cleared before they are added, so repeated opens register each handler
        // only once.
        WindowPause.EventOnClose.RemoveAllListeners();
        WindowPause.EventOnHome.RemoveAllListeners();
        WindowPause.EventOnClose.AddListener(CloseWindowPause);
        WindowPause.EventOnHome.AddListener(OnHome);
        WindowPause.SetWindowPause();
        var WindowPauseFade = WindowPause.GetComponent<CanvasGroup>();
        WindowPauseFade.alpha = 0.0f;
        WindowPauseFade.DOFade(1.0f, 0.3f).SetUpdate(true);
        var WindowPauseTransform = WindowPause.GetComponent<RectTransform>();
        // The window starts at half size, and Ease.OutBack overshoots past 1 before settling, over
        // 0.5 s.
        WindowPauseTransform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
        WindowPauseTransform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetUpdate(true);
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_OPEN);
    }

    public void CloseWindowPause()
    {
        CustomDebug.log("[UiGameWindowController] CloseWindowPause");
        // Because the listeners are removed first, a further close or home press during the 0.5 s
        // fade reaches nothing here.
        WindowPause.EventOnClose.RemoveAllListeners();
        WindowPause.EventOnHome.RemoveAllListeners();
        var BlackAlphaFade = BlackAlpha.gameObject.GetComponent<CanvasGroup>();
        BlackAlphaFade.DOFade(0.0f, 0.5f).SetUpdate(true);
        var WindowPauseFade = WindowPause.GetComponent<CanvasGroup>();
        WindowPauseFade.DOFade(0.0f, 0.5f).SetUpdate(true);
        var WindowPauseTransform = WindowPause.GetComponent<RectTransform>();
        var endValue = new Vector3(0.5f, 0.5f, 1.0f);
        WindowPauseTransform.DOScale(endValue, 0.5f).SetEase(Ease.OutBack).OnComplete(OnCloseWindowPause).SetUpdate(true);
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_WINDOW_CLOSE);
    }

    // プライベートメソッド //
    private void OnCloseWindowPause()
    {
        BlackAlpha.gameObject.SetActive(false);
        WindowPause.gameObject.SetActive(false);

        EventOnClose.Invoke();
    }

    private void OnHome()
    {
        WindowPause.EventOnClose.RemoveAllListeners();
        WindowPause.EventOnHome.RemoveAllListeners();

        EventOnHome.Invoke();
    }
}

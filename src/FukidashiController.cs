using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The speech bubble that offers a video; a tap on it raises myEvent.
/// </summary>
public class FukidashiController : MonoBehaviour
{
    public UnityEvent myEvent = new UnityEvent();

    void Awake()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(OnClick);
    }

    /// <summary>
    /// With isFade the bubble fades in by itself; the result screens move and fade it themselves.
    /// </summary>
    public void ShowFukidashi(bool isFade = false)
    {
        gameObject.SetActive(true);
        if (isFade)
        {
            CanvasGroup cg = gameObject.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.DOFade(1, 0.25f);
        }
    }

    public void HideFukidashi()
    {
        gameObject.SetActive(false);
    }

    void OnClick()
    {
        CustomDebug.log("[FukidashiController] OnClick");
        myEvent.Invoke();
    }
}

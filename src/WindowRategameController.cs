using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A window asking for a review: the rate-game window and the congratulations window. Review
/// records the request and opens the store page, as in the settings; Close raises EventClose.
/// </summary>
public class WindowRategameController : MonoBehaviour
{
    public UnityEvent EventClose = new UnityEvent();

    private Button ButtonReview;
    private Button ButtonClose;

    void Awake()
    {
        ButtonReview = gameObject.transform.Find("ButtonReview").GetComponent<Button>();
        ButtonClose = gameObject.transform.Find("ButtonClose").GetComponent<Button>();
    }

    public void SetSettingWindow()
    {
        ButtonReview.onClick.RemoveAllListeners();
        ButtonReview.onClick.AddListener(OnReview);

        ButtonClose.onClick.RemoveAllListeners();
        ButtonClose.onClick.AddListener(Close);
    }

    void OnReview()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);
        GameManager.Instance.SetGameDataIsReview();
        GameManager.Instance.ReviewPlease();
    }

    /// <summary>
    /// Removed before raising EventClose so a second press cannot close twice.
    /// </summary>
    void Close()
    {
        ButtonClose.onClick.RemoveAllListeners();
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);
        EventClose.Invoke();
    }
}

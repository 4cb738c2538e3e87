/*
 * Awake finds the two child buttons by name. Show wires them to OnYes and OnNo. Either press runs
 * Disarm, which strips both buttons' listeners and plays the click sound before the matching event
 * fires, so the window stays inert until Show is called again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A yes/no notice: the restart and quit windows. Yes raises EventYes, No raises EventClose; each
/// Show arms both once.
/// </summary>
public class WindowNoticeController : MonoBehaviour
{
    public UnityEvent EventClose = new UnityEvent();
    public UnityEvent EventYes = new UnityEvent();

    private Button ButtonYes;
    private Button ButtonNo;

    void Awake()
    {
        ButtonYes = gameObject.transform.Find("ButtonYes").GetComponent<Button>();
        ButtonNo = gameObject.transform.Find("ButtonNo").GetComponent<Button>();
    }

    public void Show()
    {
        // Clearing before adding keeps repeated Show calls from stacking handlers, so one press
        // raises its event once.
        ButtonYes.onClick.RemoveAllListeners();
        ButtonYes.onClick.AddListener(OnYes);
        ButtonNo.onClick.RemoveAllListeners();
        ButtonNo.onClick.AddListener(OnNo);
    }

    void OnYes()
    {
        Disarm();
        EventYes.Invoke();
    }

    void OnNo()
    {
        Disarm();
        EventClose.Invoke();
    }

    void Disarm()
    {
        ButtonYes.onClick.RemoveAllListeners();
        ButtonNo.onClick.RemoveAllListeners();
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);
    }
}

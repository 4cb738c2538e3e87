/*
 * Fills the mission window with the player's star total and the mission list, and passes the
 * list's Get clicks and the close button on to its owner as UnityEvents. SetMissionWindow clears
 * each listener before adding it, so opening the window again never adds a second handler. After a
 * Get click, the owner reads currentMissionNum and can call GetDone to pass that on to the list;
 * OnHide drops the list's listener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The mission window: the player's star count and the mission list (MissionScroll). Get on a
/// claimable row raises EventOnGetClick with that mission's number in currentMissionNum.
/// </summary>
public class WindowMissionController : MonoBehaviour
{
    public UnityEvent EventClose = new UnityEvent();
    public UnityEvent EventOnGetClick = new UnityEvent();

    public int currentMissionNum;

    private Button ButtonClose;
    private NumberController StarAllNum1;
    private NumberController StarAllNum10;
    private NumberController StarAllNum100;
    private MissionScrollController missionScrollController;

    void Awake()
    {
        ButtonClose = gameObject.transform.Find("ButtonClose").GetComponent<Button>();
        StarAllNum1 = gameObject.transform.Find("StarAllNum1").GetComponent<NumberController>();
        StarAllNum10 = gameObject.transform.Find("StarAllNum10").GetComponent<NumberController>();
        StarAllNum100 = gameObject.transform.Find("StarAllNum100").GetComponent<NumberController>();
        missionScrollController = gameObject.transform.Find("MissionScroll").GetComponent<MissionScrollController>();
    }

    public void SetMissionWindow(int starAllNum, List<int> stateList, List<MissionMasterData> dataList)
    {
        CustomDebug.log("[WindowMissionController] SetMissionWindow / starAllNum = " + starAllNum);

        SetStarAllNum(starAllNum);

        // RemoveAllListeners runs first, so the handler is attached once however often the window
        // is set.
        missionScrollController.EventOnGetClick.RemoveAllListeners();
        missionScrollController.EventOnGetClick.AddListener(OnGetClick);
        missionScrollController.SetMissionUnit(stateList, dataList);

        ButtonClose.onClick.RemoveAllListeners();
        ButtonClose.onClick.AddListener(Close);
    }

    void OnGetClick()
    {
        // Copied from the list before the event fires, so listeners read the clicked mission's
        // number.
        currentMissionNum = missionScrollController.currentMissionNum;
        EventOnGetClick.Invoke();
    }

    public void GetDone()
    {
        missionScrollController.GetDone();
    }

    public void OnHide()
    {
        missionScrollController.EventOnGetClick.RemoveAllListeners();
        missionScrollController.OnHide();
    }

    void Close()
    {
        // Removed so that a second tap before the window hides does not raise EventClose again.
        ButtonClose.onClick.RemoveAllListeners();
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);
        EventClose.Invoke();
    }

    /// <summary>
    /// Up to three digits (the missions go up to 168 stars), leading zeros hidden.
    /// </summary>
    void SetStarAllNum(int num)
    {
        // Example: 7 shows only the ones digit, 45 shows 4 and 5, and 123 shows 1, 2 and 3. A
        // value of 1000 or more shows only its last three digits.
        StarAllNum100.gameObject.SetActive(num >= 100);
        if (num >= 100)
        {
            StarAllNum100.SetNum(num / 100 % 10, false);
        }
        StarAllNum10.gameObject.SetActive(num >= 10);
        if (num >= 10)
        {
            StarAllNum10.SetNum(num / 10 % 10, false);
        }
        // The ones digit always shows, so 0 displays as 0.
        StarAllNum1.SetNum(num % 10, false);
    }
}

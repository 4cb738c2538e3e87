/*
 * Rebuilds a scrolling list of mission rows from two lists of states and mission data that share
 * the same indices. Rows are grouped by state: SEE rows first, then KEEP, then DONE, each group in
 * input order. Only SEE rows get a click handler. A click records the mission index and the row's
 * position and raises EventOnGetClick; a listener is then expected to call GetDone to update that
 * row. OnHide removes the listeners and destroys every row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MissionScrollController : MonoBehaviour
{
    [SerializeField] private GameObject Content;
    [SerializeField] private GameObject MissionScrollUnit;
    List<MissionScrollUnitController> UnitList;

    public int currentMissionNum;
    int currentIndex;
    public UnityEvent EventOnGetClick = new UnityEvent();
    
    public void SetMissionUnit(List<int> StateList, List<MissionMasterData> DataList)
    {
        CustomDebug.log("[MissionScrollController] SetMissionUnit");
        // Clearing first keeps repeated calls from stacking rows, and DestroyImmediate leaves the
        // content empty before the new rows are added.
        OnHide();
        UnitList = new List<MissionScrollUnitController>();
        // DataList must be at least as long as StateList. States other than SEE, KEEP and DONE get
        // no row.
        int numRecords = StateList.Count;

        CustomDebug.log("[MissionScrollController] len = " + numRecords);

        for (int i = 0; i < numRecords; i++)
        {
            var state = StateList[i];
            if (state == (int) Status.SEE)
            {
                var mData = DataList[i];
                var unit = Instantiate(MissionScrollUnit, Content.transform).GetComponent<MissionScrollUnitController>();
                unit.EventOnGetClick.RemoveAllListeners();
                // The values are copied into locals for the lambda to capture. missionNum is the
                // input index and index is the row's place in UnitList. Because SEE rows are added
                // first, states [KEEP, SEE, SEE] give mission 1 row 0 and mission 2 row 1.
                int missionNum = i;
                UnitList.Add(unit);
                int index = UnitList.Count - 1;
                unit.EventOnGetClick.AddListener(() =>
                {
                    OnGetClick(missionNum, index);
                });
                unit.SetMissionUnitParameter(state, mData.starNum, mData.type, mData.value);
            }
        }
        for (int i = 0; i < numRecords; i++)
        {
            var state = StateList[i];
            if (state == (int) Status.KEEP)
            {
                var mData = DataList[i];
                var unit = Instantiate(MissionScrollUnit, Content.transform).GetComponent<MissionScrollUnitController>();
                unit.EventOnGetClick.RemoveAllListeners();
                unit.SetMissionUnitParameter(state, mData.starNum, mData.type, mData.value);
                UnitList.Add(unit);
            }
        }
        for (int i = 0; i < numRecords; i++)
        {
            var state = StateList[i];
            if (state == (int) Status.DONE)
            {
                var mData = DataList[i];
                var unit = Instantiate(MissionScrollUnit, Content.transform).GetComponent<MissionScrollUnitController>();
                unit.EventOnGetClick.RemoveAllListeners();
                unit.SetMissionUnitParameter(state, mData.starNum, mData.type, mData.value);
                UnitList.Add(unit);
            }
        }
    }

    void OnGetClick(int missionNum, int index)
    {
        CustomDebug.log("[MissinoScrollController] OnGetClick");
        CustomDebug.log("No." + missionNum + " のインセンティブのGETボタン押したよ！");
        CustomDebug.log("上から" + index + " 番目のインセンティブだよ！");
        // currentIndex and currentMissionNum are set before Invoke because listeners read them.
        // Clearing the row's listeners stops a second click on that row from firing again.
        currentIndex = index;
        UnitList[index].EventOnGetClick.RemoveAllListeners();
        currentMissionNum = missionNum;
        EventOnGetClick.Invoke();
    }

    public void GetDone()
    {
        CustomDebug.log("[MissinoScrollController] GetDone");
        // Acts on the row of the most recent click, so SetMissionUnit and a click must come first.
        UnitList[currentIndex].GetDone();
    }

    public void OnHide()
    {
        if (UnitList != null)
        {
            int cellNum = UnitList.Count;
            for (int i = 0; i < cellNum; i++)
            {
                UnitList[i].EventOnGetClick.RemoveAllListeners();
            }
            UnitList = null;
        }

        if (Content.transform.childCount > 0)
        {
            // The loop runs backwards because DestroyImmediate removes a child at once, which
            // shifts the indices of the children after it.
            for (int i = Content.transform.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(Content.transform.GetChild(i).gameObject);
            }
        }
    }

}

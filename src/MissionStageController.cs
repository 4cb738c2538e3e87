/*
 * Shows four mission star indicators and slides them in one after another. Awake finds the four
 * children and records their layout positions. SetMissionClear sets each star from a list, Show
 * activates the panel and snaps the indicators back to those positions, and ShowAnimation fades
 * the panel in while each indicator slides from 15 units right to its recorded spot.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MissionStageController : MonoBehaviour
{
    private MissionViewController mission1Con;
    private MissionViewController mission2Con;
    private MissionViewController mission3Con;
    private MissionViewController mission4Con;
    private List<MissionViewController> missionConList;
    
    private Vector3 m1Pos;
    private Vector3 m2Pos;
    private Vector3 m3Pos;
    private Vector3 m4Pos;

    private void Awake() {
        mission1Con = gameObject.transform.Find("Mission1").GetComponent<MissionViewController>();
        mission2Con = gameObject.transform.Find("Mission2").GetComponent<MissionViewController>();
        mission3Con = gameObject.transform.Find("Mission3").GetComponent<MissionViewController>();
        mission4Con = gameObject.transform.Find("Mission4").GetComponent<MissionViewController>();
        // The order here matches the order of the entries read by SetMissionClear.
        missionConList = new List<MissionViewController>{mission1Con,mission2Con,mission3Con,mission4Con};

        m1Pos = mission1Con.gameObject.transform.localPosition;
        m2Pos = mission2Con.gameObject.transform.localPosition;
        m3Pos = mission3Con.gameObject.transform.localPosition;
        m4Pos = mission4Con.gameObject.transform.localPosition;
    }

    /// <summary>
    /// Reads exactly the first four entries; a shorter list throws ArgumentOutOfRangeException, and
    /// only a value of 1 counts as cleared.
    /// </summary>
    public void SetMissionClear(List<int> missionClearList){
         // ミッション
        for(int i = 0; i < 4; i++){
            var clearNum = missionClearList[i];
            missionConList[i].SetStar(clearNum);
        }
    }

    public void Show(){
        this.gameObject.SetActive(true);
        
        // Restores the Awake positions so an offset left by ShowAnimation does not remain.
        mission1Con.gameObject.transform.localPosition = m1Pos;
        mission2Con.gameObject.transform.localPosition = m2Pos;
        mission3Con.gameObject.transform.localPosition = m3Pos;
        mission4Con.gameObject.transform.localPosition = m4Pos;
    }

    public void Hide(){
        this.gameObject.SetActive(false);
    }

    public void ShowAnimation(){
        // Needs a CanvasGroup on this object. The panel fades from 0 to 1 over 0.5 s while the
        // indicators slide in over 0.2 s each, starting 0.1, 0.15, 0.2 and 0.25 s in.
        CanvasGroup cg = this.gameObject.GetComponent<CanvasGroup>();
        cg.alpha = 0f;
        cg.DOFade(1f,0.5f);
        
        mission1Con.gameObject.transform.localPosition = new Vector3(m1Pos.x + 15f, m1Pos.y, m1Pos.z);
        mission1Con.gameObject.transform.DOLocalMoveX(m1Pos.x, 0.2f).SetDelay(0.1f);
        mission2Con.gameObject.transform.localPosition = new Vector3(m2Pos.x + 15f, m2Pos.y, m2Pos.z);
        mission2Con.gameObject.transform.DOLocalMoveX(m2Pos.x, 0.2f).SetDelay(0.15f);
        mission3Con.gameObject.transform.localPosition = new Vector3(m3Pos.x + 15f, m3Pos.y, m3Pos.z);
        mission3Con.gameObject.transform.DOLocalMoveX(m3Pos.x, 0.2f).SetDelay(0.2f);
        mission4Con.gameObject.transform.localPosition = new Vector3(m4Pos.x + 15f, m4Pos.y, m4Pos.z);
        mission4Con.gameObject.transform.DOLocalMoveX(m4Pos.x, 0.2f).SetDelay(0.25f);
    }
}

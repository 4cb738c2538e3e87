/*
 * Runs the four mission rows on the result screen as one timed sequence. Awake caches the rows and
 * parks them at local x 219. SetMissionAndShow sets stars from the before list and slides the rows
 * back in, and the last tween starts StarAnimation. StarAnimation calls StarAnimation on each row
 * whose status went from 0 to 1, then shows the Next button. A press slides everything out, fires
 * myEvent and deactivates this object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System.Collections.Generic;

public class ResultMissionController : MonoBehaviour
{
    private MissionViewController mission1Con;
    private MissionViewController mission2Con;
    private MissionViewController mission3Con;
    private MissionViewController mission4Con;
    /// <summary>
    /// Order matches the status list indices: index 0 is Mission1 through index 3 is Mission4.
    /// </summary>
    private List<MissionViewController> missionConList;

    private Button ButtonNext;

    /// <summary>
    /// Resting local positions taken in Awake; they are the x targets of the slide-in.
    /// </summary>
    private Vector3 m1Pos;
    private Vector3 m2Pos;
    private Vector3 m3Pos;
    private Vector3 m4Pos;


    public UnityEvent myEvent = new UnityEvent();

    /// <summary>
    /// Kept from SetMissionAndShow until the tween callback StarAnimation reads them.
    /// </summary>
    private List<int> beforeMissionList;
    private List<int> afterMissionList;

    public ResultMissionController()
    {

    }
    private void Awake()
    {
        // Each child must exist under exactly this name; Transform.Find returns null otherwise and
        // the GetComponent call throws.
        mission1Con = gameObject.transform.Find("Mission1").GetComponent<MissionViewController>();
        mission2Con = gameObject.transform.Find("Mission2").GetComponent<MissionViewController>();
        mission3Con = gameObject.transform.Find("Mission3").GetComponent<MissionViewController>();
        mission4Con = gameObject.transform.Find("Mission4").GetComponent<MissionViewController>();

        missionConList = new List<MissionViewController>() { mission1Con, mission2Con, mission3Con, mission4Con };


        ButtonNext = gameObject.transform.Find("ButtonNext").GetComponent<Button>();
        ButtonNext.gameObject.SetActive(false);

        // Captured before the lines below overwrite x; otherwise the slide-in target would be 219
        // itself.
        m1Pos = mission1Con.gameObject.transform.localPosition;
        m2Pos = mission2Con.gameObject.transform.localPosition;
        m3Pos = mission3Con.gameObject.transform.localPosition;
        m4Pos = mission4Con.gameObject.transform.localPosition;

        mission1Con.gameObject.transform.localPosition = new Vector3(219, m1Pos.y, m1Pos.z);
        mission2Con.gameObject.transform.localPosition = new Vector3(219, m2Pos.y, m2Pos.z);
        mission3Con.gameObject.transform.localPosition = new Vector3(219, m3Pos.y, m3Pos.z);
        mission4Con.gameObject.transform.localPosition = new Vector3(219, m4Pos.y, m4Pos.z);
    }

    /// <summary>
    /// ミッションのステータスを渡して、その後処理内でアニメーション
    /// </summary>
    /// <param name="before"></param>
    /// <param name="after"></param>
    public void SetMissionAndShow(List<int> before, List<int> after)
    {
        this.beforeMissionList = before;
        this.afterMissionList = after;

        // Both lists need at least four entries; any beyond index 3 are ignored.
        for (int i = 0; i < 4; i++)
        {
            var status = before[i];
            missionConList[i].SetStar(status);
        }


        // Delays 0, 0.1, 0.15 and 0.2 with 0.3 s each, so the fourth row ends last at 0.5 s and is
        // the only one that starts StarAnimation.
        mission1Con.gameObject.transform.DOLocalMoveX(m1Pos.x, 0.3f); ;
        mission2Con.gameObject.transform.DOLocalMoveX(m2Pos.x, 0.3f).SetDelay(0.1f);
        mission3Con.gameObject.transform.DOLocalMoveX(m3Pos.x, 0.3f).SetDelay(0.15f);
        mission4Con.gameObject.transform.DOLocalMoveX(m4Pos.x, 0.3f).SetDelay(0.2f).OnComplete(StarAnimation); ; ;

    }

    /// <summary>
    /// スターアニメーション進行
    /// </summary>
    private void StarAnimation()
    {
        for (int i = 0; i < 4; i++)
        {
            var before = beforeMissionList[i];
            var after = afterMissionList[i];

            // Only a change from 0 to 1 animates; a row with 1 and 1, or 0 and 0, keeps the stars
            // set in SetMissionAndShow.
            if (before == 0 && after == 1)
            {
                // Copied to a local so each closure holds its own row and not the shared loop
                // index.
                var missionCon = missionConList[i];
                // Row i starts at 0.1 + 0.1·i s, so row 3 starts at 0.4 s.
                DOVirtual.DelayedCall(0.1f + i * 0.1f, () =>
                {
                    missionCon.StarAnimation();
                });
            }
        }

        // A fixed 0.5 s from the end of the slide-in, however many rows animate.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            ShowNextButton();
        });

    }

    /// <summary>
    /// Nextボタンを押せるように
    /// </summary>
    private void ShowNextButton()
    {
        ButtonNext.gameObject.SetActive(true);

        CanvasGroup nextButtonAlpha = ButtonNext.gameObject.GetComponent<CanvasGroup>();
        // Alpha is set to 0 so the fade starts from invisible; the button needs a CanvasGroup.
        nextButtonAlpha.alpha = 0;
        nextButtonAlpha.DOFade(1, 0.25f);
        ButtonNext.onClick.AddListener(Hide);
    }

    /// <summary>
    /// ボタン押下で画面外に出る
    /// </summary>
    private void Hide()
    {
        // Removed first so further presses do not start the exit tweens again.
        ButtonNext.onClick.RemoveListener(Hide);
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);


        // Same stagger as the entry, so the fourth row ends last at 0.5 s and calls OnHide.
        mission1Con.gameObject.transform.DOLocalMoveX(-219, 0.3f); ;
        mission2Con.gameObject.transform.DOLocalMoveX(-219, 0.3f).SetDelay(0.1f);
        mission3Con.gameObject.transform.DOLocalMoveX(-219, 0.3f).SetDelay(0.15f);
        mission4Con.gameObject.transform.DOLocalMoveX(-219, 0.3f).SetDelay(0.2f).OnComplete(OnHide); ; ;

        // The button moves to local x 158 from 0.2 s to 0.35 s, ending before the rows.
        ButtonNext.gameObject.transform.DOLocalMoveX(158, 0.15f).SetDelay(0.2f);
    }

    /// <summary>
    /// Hide後の Nextボタに渡されているAction
    /// </summary>
    private void OnHide()
    {
        // Listeners run before deactivation, while this object is still active.
        myEvent.Invoke();
        gameObject.SetActive(false);
    }
}

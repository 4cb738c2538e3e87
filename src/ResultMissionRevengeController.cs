/*
 * Runs the same show, star and exit sequence as the four-row result missions, here for two rows.
 * Awake parks both rows at local x 219. SetMissionAndShow slides them back to their recorded x and
 * starts StarAnimation when the second row arrives. After that the Next button appears, and a
 * press slides the rows out, fires myEvent and deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System.Collections.Generic;

public class ResultMissionRevengeController : MonoBehaviour
{

    private MissionViewController mission1Con;
    private MissionViewController mission2Con;
    /// <summary>
    /// Index 0 is MissionRevenge1 and index 1 is MissionRevenge2, matching the status lists.
    /// </summary>
    private List<MissionViewController> missionConList;

    private Button ButtonNext;

    private Vector3 m1Pos;
    private Vector3 m2Pos;

    public UnityEvent myEvent = new UnityEvent();

    private List<int> beforeMissionList;
    private List<int> afterMissionList;

    private void Awake()
    {
        // Both children must exist under these names, or Find returns null and GetComponent
        // throws.
        mission1Con = gameObject.transform.Find("MissionRevenge1").GetComponent<MissionViewController>();
        mission2Con = gameObject.transform.Find("MissionRevenge2").GetComponent<MissionViewController>();

        missionConList = new List<MissionViewController>() { mission1Con, mission2Con };

        ButtonNext = gameObject.transform.Find("ButtonNext").GetComponent<Button>();
        ButtonNext.gameObject.SetActive(false);

        // Taken before x is overwritten below, so they hold the slide-in targets.
        m1Pos = mission1Con.gameObject.transform.localPosition;
        m2Pos = mission2Con.gameObject.transform.localPosition;

        mission1Con.gameObject.transform.localPosition = new Vector3(219, m1Pos.y, m1Pos.z);
        mission2Con.gameObject.transform.localPosition = new Vector3(219, m2Pos.y, m2Pos.z);
    }

    /// <summary>
    /// ミッションのステータスを渡して、その後処理内でアニメーション
    /// </summary>
    /// <param name="before"></param>
    /// <param name="after"></param>
    public void SetMissionAndShow(List<int> before, List<int> after)
    {
        CustomDebug.log("[ResultMissionRevengeController] SetMissionAndSHow");

        this.beforeMissionList = before;
        this.afterMissionList = after;

        // Both lists need at least two entries; later entries are ignored.
        for (int i = 0; i < 2; i++)
        {
            var status = before[i];
            missionConList[i].SetStar(status);
        }


        // Delays 0 and 0.15 with 0.3 s each, so the second row ends last at 0.45 s and starts
        // StarAnimation.
        mission1Con.gameObject.transform.DOLocalMoveX(m1Pos.x, 0.3f); ;
        mission2Con.gameObject.transform.DOLocalMoveX(m2Pos.x, 0.3f).SetDelay(0.15f).OnComplete(StarAnimation); ;

    }

    private void StarAnimation()
    {
        for (int i = 0; i < 2; i++)
        {
            var before = beforeMissionList[i];
            var after = afterMissionList[i];

            // Rows whose status stays the same, or changes in any way except 0 to 1, keep their
            // stars unanimated.
            if (before == 0 && after == 1)
            {
                var missionCon = missionConList[i];
                // Row 0 starts at 0.1 s and row 1 at 0.2 s; the local copy keeps each closure on
                // its own row.
                DOVirtual.DelayedCall(0.1f + i * 0.1f, () =>
                {
                    missionCon.StarAnimation();
                });
            }
        }

        // The button comes 0.5 s after the slide-in ends, after both row calls have started.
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

        // Reset to alpha 0 so the 0.25 s fade always starts from invisible; a CanvasGroup is
        // required.
        CanvasGroup nextButtonAlpha = ButtonNext.gameObject.GetComponent<CanvasGroup>();
        nextButtonAlpha.alpha = 0;
        nextButtonAlpha.DOFade(1, 0.25f);
        ButtonNext.onClick.AddListener(Hide);
    }

    /// <summary>
    /// ボタン押下で画面外に出る
    /// </summary>
    private void Hide()
    {
        // Taken off first so a second press cannot rerun the exit.
        ButtonNext.onClick.RemoveListener(Hide);
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);

        mission1Con.gameObject.transform.DOLocalMoveX(-219, 0.3f); ;
        // The second row ends last at 0.45 s and calls OnHide.
        mission2Con.gameObject.transform.DOLocalMoveX(-219, 0.3f).SetDelay(0.15f).OnComplete(OnHide); ;

        // The button moves to x 158 between 0.2 s and 0.35 s.
        ButtonNext.gameObject.transform.DOLocalMoveX(158, 0.15f).SetDelay(0.2f);
    }

    /// <summary>
    /// Hide後の Nextボタに渡されているAction
    /// </summary>
    private void OnHide()
    {
        // myEvent fires before the object is deactivated.
        myEvent.Invoke();
        gameObject.SetActive(false);
    }
}

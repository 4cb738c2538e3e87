using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The ranking of one difficulty: its label, the player's own rank (YourRank) and the top twenty
/// (RankingScroll). Rename on the player's rank raises EventRename, Close raises EventClose.
/// </summary>
public class WindowRanking : MonoBehaviour
{
    public UnityEvent EventClose = new UnityEvent();
    public UnityEvent EventRename = new UnityEvent();

    private Button ButtonClose;
    private List<Image> difficultyList;
    private YourRank yourRank;
    private RankingScroll rankingScroll;

    void Awake()
    {
        ButtonClose = gameObject.transform.Find("ButtonClose").GetComponent<Button>();
        difficultyList = new List<Image>();
        for (int i = 1; i <= 4; i++)
        {
            difficultyList.Add(gameObject.transform.Find("Difficulty" + i).GetComponent<Image>());
        }
        yourRank = gameObject.transform.Find("YourRank").GetComponent<YourRank>();
        rankingScroll = gameObject.transform.Find("RankingScroll").GetComponent<RankingScroll>();
    }

    /// <summary>
    /// difficulty is 1 to 4; the top list may hold fewer than twenty rows.
    /// </summary>
    public void SetRanking(int difficulty, string nickName, int rankNum, int scoreNum, List<RankingData> list)
    {
        for (int i = 0; i < difficultyList.Count; i++)
        {
            difficultyList[i].gameObject.SetActive(i == difficulty - 1);
        }

        yourRank.EventRename.RemoveAllListeners();
        yourRank.EventRename.AddListener(OnRename);
        yourRank.SetYourRank(nickName, rankNum, scoreNum);
        rankingScroll.SetRanking(list);

        ButtonClose.onClick.RemoveAllListeners();
        ButtonClose.onClick.AddListener(Close);
    }

    void OnRename()
    {
        ButtonClose.onClick.RemoveAllListeners();
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);
        EventRename.Invoke();
    }

    void Close()
    {
        ButtonClose.onClick.RemoveAllListeners();
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);
        EventClose.Invoke();
    }

    /// <summary>
    /// Disarms the buttons while the window is hidden.
    /// </summary>
    public void OnHide()
    {
        ButtonClose.onClick.RemoveAllListeners();
        yourRank.EventRename.RemoveAllListeners();
        yourRank.OnHide();
    }
}

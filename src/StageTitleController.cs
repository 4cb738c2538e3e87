/*
 * Shows one stage title image at a time. Awake finds the ten numbered titles and the challenge
 * title by child name and puts them in a list whose order fixes the mapping: stage n shows list
 * index n-1, so stage 11 shows the challenge title. SetTitle switches that one image on and the
 * rest off, can play a DOTween scale-in on it, and shows the challenge background only for stage
 * 11.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageTitleController : MonoBehaviour
{
    Image title1;
    Image title2;
    Image title3;
    Image title4;
    Image title5;
    Image title6;
    Image title7;
    Image title8;
    Image title9;
    Image title10;
    Image titleChallenge;
    List<Image> titleList;
    Image titleChallengeBg;

    void Awake()
    {
        this.title1 = this.gameObject.transform.Find("title1").GetComponent<Image>();
        this.title2 = this.gameObject.transform.Find("title2").GetComponent<Image>();
        this.title3 = this.gameObject.transform.Find("title3").GetComponent<Image>();
        this.title4 = this.gameObject.transform.Find("title4").GetComponent<Image>();
        this.title5 = this.gameObject.transform.Find("title5").GetComponent<Image>();
        this.title6 = this.gameObject.transform.Find("title6").GetComponent<Image>();
        this.title7 = this.gameObject.transform.Find("title7").GetComponent<Image>();
        this.title8 = this.gameObject.transform.Find("title8").GetComponent<Image>();
        this.title9 = this.gameObject.transform.Find("title9").GetComponent<Image>();
        this.title10 = this.gameObject.transform.Find("title10").GetComponent<Image>();
        this.titleChallenge = this.gameObject.transform.Find("titleChallenge").GetComponent<Image>();

        // List position equals stage number minus one, so this order must match the stage
        // numbering used by callers.
        this.titleList = new List<Image>() { title1, title2, title3, title4, title5, title6, title7, title8, title9, title10, titleChallenge };
        this.titleChallengeBg = this.gameObject.transform.Find("titleChallengeBg").GetComponent<Image>();
    }

    /// <summary>
    /// Turns on exactly the title at index stageNum-1. A stageNum outside 1 to 11 matches no entry
    /// and hides all titles.
    /// </summary>
    public void SetTitle(int stageNum, bool isAnime = true)
    {
        var length = titleList.Count;
        for (var i = 0; i < length; i++)
        {
            var title = titleList[i];
            if (i == stageNum - 1)
            {
                title.gameObject.SetActive(true);
                if (isAnime)
                {
                    var rectTrans = title.GetComponent<RectTransform>();
                    // Starts at 1.5 times size and eases back to normal over half a second with an
                    // OutBack overshoot, so the title pops in.
                    rectTrans.localScale = new Vector3(1.5f, 1.5f, 0);
                    rectTrans.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
                }
            }
            else
            {
                title.gameObject.SetActive(false);
            }
        }

        // The challenge background goes with the challenge title, the one at index 10.
        if (stageNum != 11)
        {
            titleChallengeBg.gameObject.SetActive(false);
        }
        else
        {
            titleChallengeBg.gameObject.SetActive(true);
        }
    }
}

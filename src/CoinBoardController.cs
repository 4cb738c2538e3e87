using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A result board showing a number of up to six digits (the coins, or a count such as the max
/// combo). ShowCoin counts from a start value up to the number, then raises myEvent.
/// </summary>
public class CoinBoardController : MonoBehaviour
{
    public UnityEvent myEvent = new UnityEvent();

    private List<NumberController> digitList;

    private void Awake()
    {
        // Ones first: CoinNum1, CoinNum10 ... CoinNum100000.
        digitList = new List<NumberController>();
        for (int place = 1; place <= 100000; place *= 10)
        {
            digitList.Add(gameObject.transform.Find("CoinNum" + place).GetComponent<NumberController>());
        }
        SetCoin(0);
    }

    /// <summary>
    /// Counts from startNum up to num over 10 frames with the count sound; a rise under 10 is set
    /// at once.
    /// </summary>
    public void ShowCoin(int num, int startNum)
    {
        CustomDebug.log("[CoinBoardController] ShowCoin / num = " + num + " / startNum = " + startNum);
        if (num - startNum >= 10)
        {
            SetCoin(startNum);
            StartCoroutine(PlusCoinAnimation(num, startNum));
        }
        else
        {
            SetCoin(num);
            myEvent.Invoke();
        }
    }

    private IEnumerator PlusCoinAnimation(int num, int startNum)
    {
        int p = (num - startNum) / 10;
        int plusCoinNum = startNum;
        for (int i = 0; i < 10; i++)
        {
            SoundManager.Instance.PlaySE(SoundData.SE_UI_RESULT_COIN_COUNT);
            yield return null;
            plusCoinNum += p;
            if (plusCoinNum < num)
            {
                SetCoin(plusCoinNum);
            }
        }
        SetCoin(num);
        myEvent.Invoke();
    }

    /// <summary>
    /// Leading zeros are hidden; the ones digit always shows.
    /// </summary>
    private void SetCoin(int cNum)
    {
        int place = 1;
        for (int i = 0; i < digitList.Count; i++)
        {
            bool isShow = i == 0 || cNum >= place;
            digitList[i].gameObject.SetActive(isShow);
            if (isShow)
            {
                digitList[i].SetNum(cNum / place % 10);
            }
            place *= 10;
        }
    }
}

/*
 * Fades in a three-digit counter and then counts its value up. It raises myEvent when the final
 * value is shown. ShowCoin caps the value at 999, fades the object's CanvasGroup from 0 to 1, and
 * only then starts OnShow. Leading-zero digit slots stay hidden.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class TimingNumberController : MonoBehaviour
{
    private NumberController n1;
    private NumberController n10;
    private NumberController n100;

    /// <summary>
    /// This holds the capped value between ShowCoin and the fade-complete callback that displays
    /// it.
    /// </summary>
    private int num;

    public UnityEvent myEvent = new UnityEvent();

    private void Awake()
    {
        n1 = gameObject.transform.Find("Num1").GetComponent<NumberController>();
        n10 = gameObject.transform.Find("Num10").GetComponent<NumberController>();
        n100 = gameObject.transform.Find("Num100").GetComponent<NumberController>();
        n1.gameObject.SetActive(false);
        n10.gameObject.SetActive(false);
        n100.gameObject.SetActive(false);
    }


    /// <summary>
    /// 数値表示
    /// </summary>
    /// <param name="cNum">数値</param>
    public void ShowCoin(int cNum)
    {
        CustomDebug.log("[TimingNumberController] ShowCoin");

        num = cNum;
        // There are only three digit slots, so any value of 1000 or more is shown as 999.
        if (num >= 1000) num = 999;

        // The object must have a CanvasGroup. Counting waits until the 0.15 s fade-in completes.
        CanvasGroup mygroup = gameObject.GetComponent<CanvasGroup>();
        mygroup.alpha = 0f;
        mygroup.DOFade(1, 0.15f).OnComplete(delegate ()
        {
            OnShow();
        });
    }

    private void OnShow()
    {
        CustomDebug.log("[TimingNumberController] OnShow / num = " + num);

        // Values of 10 or more count up over 10 frames. Values from 0 to 9 are shown at once.
        if (num >= 10)
        {
            SetCoin(0);
            StartCoroutine(PlusCoinAnimation(num));
        }
        else
        {
            SetCoin(num);
            myEvent.Invoke();
        }
    }

    /// <summary>
    /// 数値プラスエフェクト開始
    /// </summary>
    private IEnumerator PlusCoinAnimation(int coinNum)
    {
        CustomDebug.log("[TimingNumberController] PlusCoinAnimation");
        int plusCoinNum = 0;
        // With 57, p = 5, so the frames show 5, 10, … 50, and the loop then sets 57.
        int p = (int)UnityEngine.Mathf.Floor(coinNum / 10);
        for (int i = 0; i < 10; i++)
        {
            SoundManager.Instance.PlaySE(SoundData.SE_UI_RESULT_COIN_COUNT);
            yield return null;
            plusCoinNum += p;
            if (plusCoinNum < coinNum)
            {
                SetCoin(plusCoinNum);
            }
        }
        SetCoin(coinNum);
        myEvent.Invoke();
    }


    /// <summary>
    /// 数値を表記
    /// </summary>
    /// <param name="cNum">数値</param>
    private void SetCoin(int cNum)
    {
        int d = Digit(cNum);

        // The digits come from hundreds down. For 305, d1 = 3 and d2 = 0, and the tens slot still
        // shows because Digit gives 3.
        int d1 = (int)UnityEngine.Mathf.Floor(cNum / 100);
        n100.gameObject.SetActive(d >= 3);
        if (n100.gameObject.activeInHierarchy)
        {
            n100.SetNum(d1);
        }

        int d2 = (int)UnityEngine.Mathf.Floor((cNum - (d1 * 100)) / 10);
        n10.gameObject.SetActive(d >= 2);
        if (n10.gameObject.activeInHierarchy)
        {
            n10.SetNum(d2);
        }

        int d3 = (cNum - (d1 * 100) - (d2 * 10));
        n1.gameObject.SetActive(true);
        n1.SetNum(d3);
    }

    /// <summary>
    /// 桁数取得
    /// </summary>
    /// <param name="n">数値</param>
    /// <returns></returns>
    private int Digit(int n)
    {
        if (n == 0)
        {
            return 1;
        }
        else
        {
            return (int)UnityEngine.Mathf.Log10(n) + 1;
        }
    }
}

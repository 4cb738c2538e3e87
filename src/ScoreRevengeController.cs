/*
 * Shows a score as up to eight digit sprites with thousands and millions separators, hiding the
 * slots for leading zeros. ShowScore either shows the value at once or counts it up from 0 over 45
 * frames. It raises myEvent when the final value is on screen, which the result screen uses to
 * move to its next step. Every slot is hidden in Awake until the first SetScore call.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ScoreRevengeController : MonoBehaviour
{
    private NumberController HighScoreNum1;
    private NumberController HighScoreNum10;
    private NumberController HighScoreNum100;
    private Image HighScoreNumComma1t;
    private NumberController HighScoreNum1t;
    private NumberController HighScoreNum10t;
    private NumberController HighScoreNum100t;
    private Image HighScoreNumComma1m;
    private NumberController HighScoreNum1m;
    private NumberController HighScoreNum10m;

    /// <summary>
    /// This event is raised exactly once per ShowScore call, either immediately or at the end of
    /// the count-up.
    /// </summary>
    public UnityEvent myEvent = new UnityEvent();

    private void Awake()
    {
        HighScoreNum1 = gameObject.transform.Find("HighScoreNum1").GetComponent<NumberController>();
        HighScoreNum10 = gameObject.transform.Find("HighScoreNum10").GetComponent<NumberController>();
        HighScoreNum100 = gameObject.transform.Find("HighScoreNum100").GetComponent<NumberController>();
        HighScoreNumComma1t = gameObject.transform.Find("HighScoreNumComma1t").GetComponent<Image>();
        HighScoreNum1t = gameObject.transform.Find("HighScoreNum1t").GetComponent<NumberController>();
        HighScoreNum10t = gameObject.transform.Find("HighScoreNum10t").GetComponent<NumberController>();
        HighScoreNum100t = gameObject.transform.Find("HighScoreNum100t").GetComponent<NumberController>();
        HighScoreNumComma1m = gameObject.transform.Find("HighScoreNumComma1m").GetComponent<Image>();
        HighScoreNum1m = gameObject.transform.Find("HighScoreNum1m").GetComponent<NumberController>();
        HighScoreNum10m = gameObject.transform.Find("HighScoreNum10m").GetComponent<NumberController>();
          
        // Every digit and comma starts hidden, so nothing shows until a score is set.
        HighScoreNum10m.gameObject.SetActive(false);
        HighScoreNum1m.gameObject.SetActive(false);
        HighScoreNumComma1m.gameObject.SetActive(false);
        HighScoreNum100t.gameObject.SetActive(false);
        HighScoreNum10t.gameObject.SetActive(false);
        HighScoreNum1t.gameObject.SetActive(false);
        HighScoreNumComma1t.gameObject.SetActive(false);
        HighScoreNum100.gameObject.SetActive(false);
        HighScoreNum10.gameObject.SetActive(false);
        HighScoreNum1.gameObject.SetActive(false);
    }

    /// <summary>
    /// スコア表示
    /// </summary>
    /// <param name="score">スコア</param>
    public void ShowScore(int score)
    {
        // Scores below 45 are too small to split into 45 non-zero steps, so they are shown
        // directly.
        if (score >= 45)
        {
            SetScore(0);
            StartCoroutine(PlusNumAnimation(score));
        }
        else
        {
            SetScore(score);
            myEvent.Invoke();
        }
    }

    /// <summary>
    /// スコアプラスエフェクト開始
    /// </summary>
    private IEnumerator PlusNumAnimation(int score)
    {
        int plusNum = 0;
        // score / 45 is integer division, so step is already whole. For 100, step = 2, and the
        // frames show 2, 4, … 90.
        int step = (int)UnityEngine.Mathf.Floor(score / 45);
        for (int i = 0; i < 45; i++)
        {
            SoundManager.Instance.PlaySE(SoundData.SE_UI_RESULT_COIN_COUNT);
            yield return null;
            plusNum += step;
            // The check stops a step from showing a value past the target. The exact score is
            // written after the loop, so for 100 the display jumps from 90 to 100.
            if (plusNum < score)
            {
                SetScore(plusNum);
            }
        }
        SoundManager.Instance.PlaySE(SoundData.SE_UI_RESULT_COIN_DECIDE);
        // Every count-up ends on the exact score, whatever was lost when step was rounded down.
        SetScore(score);
        myEvent.Invoke();
    }

    /// <summary>
    /// スコアを表記
    /// </summary>
    /// <param name="cNum">スコア</param>
    private void SetScore(int cNum)
    {
        // Digit decides which slots are visible. For 1,234,567 it gives 7, so the ten-million slot
        // stays hidden and the million slot and its comma show.
        int digit = Digit(cNum);
        // Each digit is found by removing the higher places already found, then dividing by its
        // place value. For 1,234,567 this gives 0, 1, 2, 3, 4, 5, 6, 7 from the top slot down.
        int num10m = (int)UnityEngine.Mathf.Floor(cNum / 10000000);
        HighScoreNum10m.gameObject.SetActive(digit >= 8);
        if (HighScoreNum10m.gameObject.activeInHierarchy)
        {
            HighScoreNum10m.SetNum(num10m);
        }

        int num1m = (int)UnityEngine.Mathf.Floor((cNum - (num10m * 10000000)) / 1000000);
        HighScoreNum1m.gameObject.SetActive(digit >= 7);
        // Each comma follows the visibility of the digit just to its left, so "1,234" shows only
        // the thousands comma.
        HighScoreNumComma1m.gameObject.SetActive(digit >= 7);
        if (HighScoreNum1m.gameObject.activeInHierarchy)
        {
            HighScoreNum1m.SetNum(num1m);
        }


        int num100t = (int)UnityEngine.Mathf.Floor((cNum - (num10m * 10000000) - (num1m * 1000000)) / 100000);
        HighScoreNum100t.gameObject.SetActive(digit >= 6);
        if (HighScoreNum100t.gameObject.activeInHierarchy)
        {
            HighScoreNum100t.SetNum(num100t);
        }

        int num10t = (int)UnityEngine.Mathf.Floor((cNum - (num10m * 10000000) - (num1m * 1000000) - (num100t * 100000)) / 10000);
        HighScoreNum10t.gameObject.SetActive(digit >= 5);
        if (HighScoreNum10t.gameObject.activeInHierarchy)
        {
            HighScoreNum10t.SetNum(num10t);
        }

        int num1t = (int)UnityEngine.Mathf.Floor((cNum - (num10m * 10000000) - (num1m * 1000000) - (num100t * 100000) - (num10t * 10000)) / 1000);
        HighScoreNum1t.gameObject.SetActive(digit >= 4);
        HighScoreNumComma1t.gameObject.SetActive(digit >= 4);
        if (HighScoreNum1t.gameObject.activeInHierarchy)
        {
            HighScoreNum1t.SetNum(num1t);
        }

        int num100 = (int)UnityEngine.Mathf.Floor((cNum - (num10m * 10000000) - (num1m * 1000000) - (num100t * 100000) - (num10t * 10000) - (num1t * 1000)) / 100);
        HighScoreNum100.gameObject.SetActive(digit >= 3);
        if (HighScoreNum100.gameObject.activeInHierarchy)
        {
            HighScoreNum100.SetNum(num100);
        }

        int num10 = (int)UnityEngine.Mathf.Floor((cNum - (num10m * 10000000) - (num1m * 1000000) - (num100t * 100000) - (num10t * 10000) - (num1t * 1000) - (num100 * 100)) / 10);
        HighScoreNum10.gameObject.SetActive(digit >= 2);
        if (HighScoreNum10.gameObject.activeInHierarchy)
        {
            HighScoreNum10.SetNum(num10);
        }

        // The ones slot is always visible, so 0 is drawn as a single 0.
        int num1 = (cNum - (num10m * 10000000) - (num1m * 1000000) - (num100t * 100000) - (num10t * 10000) - (num1t * 1000) - (num100 * 100) - (num10 * 10));
        HighScoreNum1.gameObject.SetActive(true);
        HighScoreNum1.SetNum(num1);
    }

    /// <summary>
    /// 桁数取得
    /// </summary>
    /// <param name="num">数値</param>
    /// <returns></returns>
    private int Digit(int num)
    {
        if (num == 0)
        {
            return 1;
        }
        else
        {
            // For n ≥ 1 the digit count is floor(log10 n) + 1, so 999 gives 3 and 1000 gives 4.
            // Zero is handled on its own above because log10(0) is undefined.
            return (int)UnityEngine.Mathf.Log10(num) + 1;
        }
    }
}

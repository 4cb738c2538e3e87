/*
 * Shows a weapon level as a number plus a row of ten segment images, or, for an evolved weapon,
 * one rainbow image in place of the row. SetLv sets both parts directly. ShowLvUpAnimation calls
 * SetLv and then bounces the number and the newest segment. ShowEvolutionAnimation hides the row
 * and fades the rainbow image in. Awake must run first, because it finds every child by name and
 * fills lvGaugeList with LvGauge1 to LvGauge10 in order.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponLvUnitController : MonoBehaviour
{
    NumberController LvNum1;
    Image LvNum10;
    Image LvGauge1;
    Image LvGauge2;
    Image LvGauge3;
    Image LvGauge4;
    Image LvGauge5;
    Image LvGauge6;
    Image LvGauge7;
    Image LvGauge8;
    Image LvGauge9;
    Image LvGauge10;
    List<Image> lvGaugeList;
    /// <summary>
    /// Local x positions for LvNum1: index 0 when the level has one digit, index 1 when LvNum10 is
    /// also shown.
    /// </summary>
    List<int> lvNum1xList = new List<int> { -37, -42 };
    Image LvGaugeRainbow;

    private void Awake()
    {
        LvNum1 = gameObject.transform.Find("LvNum1").GetComponent<NumberController>();
        LvNum10 = gameObject.transform.Find("LvNum10").GetComponent<Image>();
        LvGauge1 = gameObject.transform.Find("LvGauge1").GetComponent<Image>();
        LvGauge2 = gameObject.transform.Find("LvGauge2").GetComponent<Image>();
        LvGauge3 = gameObject.transform.Find("LvGauge3").GetComponent<Image>();
        LvGauge4 = gameObject.transform.Find("LvGauge4").GetComponent<Image>();
        LvGauge5 = gameObject.transform.Find("LvGauge5").GetComponent<Image>();
        LvGauge6 = gameObject.transform.Find("LvGauge6").GetComponent<Image>();
        LvGauge7 = gameObject.transform.Find("LvGauge7").GetComponent<Image>();
        LvGauge8 = gameObject.transform.Find("LvGauge8").GetComponent<Image>();
        LvGauge9 = gameObject.transform.Find("LvGauge9").GetComponent<Image>();
        LvGauge10 = gameObject.transform.Find("LvGauge10").GetComponent<Image>();
        lvGaugeList = new List<Image>() { LvGauge1, LvGauge2, LvGauge3, LvGauge4, LvGauge5, LvGauge6, LvGauge7, LvGauge8, LvGauge9, LvGauge10 };
        LvGaugeRainbow = gameObject.transform.Find("LvGaugeRainbow").GetComponent<Image>();
    }


    public void SetLv(int lvNum, bool isEvolution)
    {
        // Current position of LvNum1, kept so only x changes and y and z stay as they are.
        var Lv1tr = LvNum1.gameObject.transform.localPosition;

        // Any level of 10 or more shows 1 in LvNum1 together with the LvNum10 image, and LvNum1
        // moves to x = -42.
        if (lvNum >= 10)
        {
            LvNum1.gameObject.SetActive(true);
            LvNum10.gameObject.SetActive(true);
            LvNum1.SetNum(1);
            LvNum1.gameObject.transform.localPosition = new Vector3(lvNum1xList[1], Lv1tr.y, Lv1tr.z);
        }
        else if (lvNum > 0)
        {
            LvNum1.gameObject.SetActive(true);
            LvNum10.gameObject.SetActive(false);
            LvNum1.SetNum(lvNum);
            LvNum1.gameObject.transform.localPosition = new Vector3(lvNum1xList[0], Lv1tr.y, Lv1tr.z);
        }
        else
        {
            // A level of 0 or below hides both number parts.
            LvNum10.gameObject.SetActive(false);
            LvNum1.gameObject.SetActive(false);
        }

        if (isEvolution == false)
        {
            // Segment i is on when i < lvNum, so level 3 lights LvGauge1 to LvGauge3, and levels
            // of 10 or more light all ten.
            for (int i = 0; i < 10; i++)
            {
                Image gauge = lvGaugeList[i];
                bool isOn = i < lvNum;
                gauge.gameObject.SetActive(isOn);
            }
            LvGaugeRainbow.gameObject.SetActive(false);
        }
        else
        {
            // When evolved, the rainbow image replaces the whole row whatever lvNum is.
            for (int i = 0; i < 10; i++)
            {
                lvGaugeList[i].gameObject.SetActive(false);
            }
            LvGaugeRainbow.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// lvNum must be between 1 and 10, because it indexes lvGaugeList at lvNum - 1; other values
    /// throw when indexing the list.
    /// </summary>
    public void ShowLvUpAnimation(int lvNum)
    {
        SetLv(lvNum, false);
        RectTransform Lv1Rect = LvNum1.gameObject.GetComponent<RectTransform>();
        // Scales start at 1.5 and bounce back to 1 over 0.5 s with OutBounce easing.
        Lv1Rect.localScale = new Vector3(1.5f, 1.5f, 0);
        Lv1Rect.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
        // LvNum10 bounces only when exactly level 10 is reached.
        if (lvNum == 10)
        {
            RectTransform Lv10Rect = LvNum10.gameObject.GetComponent<RectTransform>();
            Lv10Rect.localScale = new Vector3(1.5f, 1.5f, 0);
            Lv10Rect.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
        }
        RectTransform gaugeRect = lvGaugeList[lvNum - 1].gameObject.GetComponent<RectTransform>();
        gaugeRect.localScale = new Vector3(1.5f, 1.5f, 0);
        gaugeRect.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
    }

    /// <summary>
    /// Ends in the same state as SetLv with isEvolution true for the row and rainbow, but leaves
    /// the number untouched.
    /// </summary>
    public void ShowEvolutionAnimation()
    {
        for (int i = 0; i < 10; i++)
        {
            lvGaugeList[i].gameObject.SetActive(false);
        }

        // 透明度０で点灯済みに
        LvGaugeRainbow.gameObject.SetActive(true);
        // Alpha is zeroed before the tween so the fade runs from transparent to opaque over 0.3 s.
        Color color = LvGaugeRainbow.color;
        color.a = 0;
        LvGaugeRainbow.color = color;

        // フェードインさせる
        DOTween.ToAlpha(
        () => LvGaugeRainbow.color,
        newColor => LvGaugeRainbow.color = newColor,
        1f,
        0.3f
    );
    }

    /// <summary>
    /// Needs a CanvasGroup on this object; alpha resets to 0 and fades to 1 over 0.3 s with no
    /// delay.
    /// </summary>
    public void FadeIn()
    {
        CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
        canvasGroup.DOFade(1, 0.3f);
    }
}

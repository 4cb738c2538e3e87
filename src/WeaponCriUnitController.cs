/*
 * Holds twelve crit gauges, one per weapon number, and shows only the one for the chosen weapon.
 * Awake finds the children CriGauge1 to CriGauge12 and keeps them in gaugeList in that order, so
 * list index i belongs to weapon i + 1. SetGauge switches the matching gauge on, passes it float
 * values, and hides every other gauge. FadeIn fades the whole unit in through its CanvasGroup.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class WeaponCriUnitController : MonoBehaviour
{
    StatusCriGaugeController gauge1;
    StatusCriGaugeController gauge2;
    StatusCriGaugeController gauge3;
    StatusCriGaugeController gauge4;
    StatusCriGaugeController gauge5;
    StatusCriGaugeController gauge6;
    StatusCriGaugeController gauge7;
    StatusCriGaugeController gauge8;
    StatusCriGaugeController gauge9;
    StatusCriGaugeController gauge10;
    StatusCriGaugeController gauge11;
    StatusCriGaugeController gauge12;
    /// <summary>
    /// Same twelve gauges as the fields above, in order, so they can be reached by index.
    /// </summary>
    List<StatusCriGaugeController> gaugeList;

    private void Awake()
    {
        gauge1 = gameObject.transform.Find("CriGauge1").GetComponent<StatusCriGaugeController>();
        gauge2 = gameObject.transform.Find("CriGauge2").GetComponent<StatusCriGaugeController>();
        gauge3 = gameObject.transform.Find("CriGauge3").GetComponent<StatusCriGaugeController>();
        gauge4 = gameObject.transform.Find("CriGauge4").GetComponent<StatusCriGaugeController>();
        gauge5 = gameObject.transform.Find("CriGauge5").GetComponent<StatusCriGaugeController>();
        gauge6 = gameObject.transform.Find("CriGauge6").GetComponent<StatusCriGaugeController>();
        gauge7 = gameObject.transform.Find("CriGauge7").GetComponent<StatusCriGaugeController>();
        gauge8 = gameObject.transform.Find("CriGauge8").GetComponent<StatusCriGaugeController>();
        gauge9 = gameObject.transform.Find("CriGauge9").GetComponent<StatusCriGaugeController>();
        gauge10 = gameObject.transform.Find("CriGauge10").GetComponent<StatusCriGaugeController>();
        gauge11 = gameObject.transform.Find("CriGauge11").GetComponent<StatusCriGaugeController>();
        gauge12 = gameObject.transform.Find("CriGauge12").GetComponent<StatusCriGaugeController>();
        gaugeList = new List<StatusCriGaugeController>() { gauge1, gauge2, gauge3, gauge4, gauge5, gauge6, gauge7, gauge8, gauge9, gauge10, gauge11, gauge12 };
    }


    /// <summary>
    /// batNum counts from 1; index batNum - 1 is shown. Any batNum outside 1 to 12 matches no
    /// index, so every gauge is hidden. Unlike the other units, the values here are floats.
    /// </summary>
    public void SetGauge(int batNum, float currentNum, float maxNum)
    {
        int listLength = gaugeList.Count;
        for (int i = 0; i < listLength; i++)
        {
            StatusCriGaugeController gauge = gaugeList[i];
            if (i == batNum - 1)
            {
                gauge.gameObject.SetActive(true);
                // Only the shown gauge gets the new values; hidden gauges keep their old ones.
                gauge.SetGauge(currentNum, maxNum);
            }
            else
            {
                gauge.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Needs a CanvasGroup on this object. Alpha is reset to 0 so the fade always starts from
    /// transparent and reaches 1 over 0.3 s.
    /// </summary>
    public void FadeIn()
    {
        CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
        // The 0.15 s delay places this unit after the attack unit (0.1 s) and before the Prt unit
        // (0.2 s) when they fade in together.
        canvasGroup.DOFade(1, 0.3f).SetDelay(0.15f);
    }
}

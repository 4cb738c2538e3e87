/*
 * Holds twelve HP gauges, one per weapon number, and shows only the one for the chosen weapon.
 * Awake finds the children HpGauge1 to HpGauge12 and keeps them in gaugeList in that order, so
 * list index i belongs to weapon i + 1. SetGauge switches the matching gauge on, forwards the
 * current and maximum values, and hides every other gauge. FadeIn fades the whole unit in through
 * its CanvasGroup.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class WeaponHpUnitController : MonoBehaviour
{
    StatusHpGaugeController gauge1;
    StatusHpGaugeController gauge2;
    StatusHpGaugeController gauge3;
    StatusHpGaugeController gauge4;
    StatusHpGaugeController gauge5;
    StatusHpGaugeController gauge6;
    StatusHpGaugeController gauge7;
    StatusHpGaugeController gauge8;
    StatusHpGaugeController gauge9;
    StatusHpGaugeController gauge10;
    StatusHpGaugeController gauge11;
    StatusHpGaugeController gauge12;
    /// <summary>
    /// Same twelve gauges as the fields above, in order, so they can be reached by index.
    /// </summary>
    List<StatusHpGaugeController> gaugeList;

    private void Awake()
    {
        gauge1 = gameObject.transform.Find("HpGauge1").GetComponent<StatusHpGaugeController>();
        gauge2 = gameObject.transform.Find("HpGauge2").GetComponent<StatusHpGaugeController>();
        gauge3 = gameObject.transform.Find("HpGauge3").GetComponent<StatusHpGaugeController>();
        gauge4 = gameObject.transform.Find("HpGauge4").GetComponent<StatusHpGaugeController>();
        gauge5 = gameObject.transform.Find("HpGauge5").GetComponent<StatusHpGaugeController>();
        gauge6 = gameObject.transform.Find("HpGauge6").GetComponent<StatusHpGaugeController>();
        gauge7 = gameObject.transform.Find("HpGauge7").GetComponent<StatusHpGaugeController>();
        gauge8 = gameObject.transform.Find("HpGauge8").GetComponent<StatusHpGaugeController>();
        gauge9 = gameObject.transform.Find("HpGauge9").GetComponent<StatusHpGaugeController>();
        gauge10 = gameObject.transform.Find("HpGauge10").GetComponent<StatusHpGaugeController>();
        gauge11 = gameObject.transform.Find("HpGauge11").GetComponent<StatusHpGaugeController>();
        gauge12 = gameObject.transform.Find("HpGauge12").GetComponent<StatusHpGaugeController>();
        gaugeList = new List<StatusHpGaugeController>() { gauge1, gauge2, gauge3, gauge4, gauge5, gauge6, gauge7, gauge8, gauge9, gauge10, gauge11, gauge12 };
    }

    /// <summary>
    /// batNum counts from 1; index batNum - 1 is shown. Any batNum outside 1 to 12 matches no
    /// index, so every gauge is hidden.
    /// </summary>
    public void SetGauge(int batNum, int currentNum, int maxNum)
    {
        int listLength = gaugeList.Count;
        for (int i = 0; i < listLength; i++)
        {
            StatusHpGaugeController gauge = gaugeList[i];
            if (i == batNum - 1)
            {
                // The gauge is activated before SetGauge is called on it; hidden gauges keep their
                // old values.
                gauge.gameObject.SetActive(true);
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
        // At 0.05 s this is the shortest delay among the HP, attack, crit and Prt units.
        canvasGroup.DOFade(1, 0.3f).SetDelay(0.05f);
    }
}

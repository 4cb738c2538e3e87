/*
 * Holds twelve Prt gauges, one per weapon number, and shows only the one for the chosen weapon.
 * Awake finds the children PrtGauge1 to PrtGauge12 and keeps them in gaugeList in that order, so
 * list index i belongs to weapon i + 1. SetGauge switches the matching gauge on, forwards the
 * current and maximum values, and hides every other gauge. FadeIn fades the whole unit in through
 * its CanvasGroup.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class WeaponPrtUnitController : MonoBehaviour
{
    StatusPrtGaugeController gauge1;
    StatusPrtGaugeController gauge2;
    StatusPrtGaugeController gauge3;
    StatusPrtGaugeController gauge4;
    StatusPrtGaugeController gauge5;
    StatusPrtGaugeController gauge6;
    StatusPrtGaugeController gauge7;
    StatusPrtGaugeController gauge8;
    StatusPrtGaugeController gauge9;
    StatusPrtGaugeController gauge10;
    StatusPrtGaugeController gauge11;
    StatusPrtGaugeController gauge12;
    /// <summary>
    /// Same twelve gauges as the fields above, in order, so they can be reached by index.
    /// </summary>
    List<StatusPrtGaugeController> gaugeList;

    private void Awake()
    {
        gauge1 = gameObject.transform.Find("PrtGauge1").GetComponent<StatusPrtGaugeController>();
        gauge2 = gameObject.transform.Find("PrtGauge2").GetComponent<StatusPrtGaugeController>();
        gauge3 = gameObject.transform.Find("PrtGauge3").GetComponent<StatusPrtGaugeController>();
        gauge4 = gameObject.transform.Find("PrtGauge4").GetComponent<StatusPrtGaugeController>();
        gauge5 = gameObject.transform.Find("PrtGauge5").GetComponent<StatusPrtGaugeController>();
        gauge6 = gameObject.transform.Find("PrtGauge6").GetComponent<StatusPrtGaugeController>();
        gauge7 = gameObject.transform.Find("PrtGauge7").GetComponent<StatusPrtGaugeController>();
        gauge8 = gameObject.transform.Find("PrtGauge8").GetComponent<StatusPrtGaugeController>();
        gauge9 = gameObject.transform.Find("PrtGauge9").GetComponent<StatusPrtGaugeController>();
        gauge10 = gameObject.transform.Find("PrtGauge10").GetComponent<StatusPrtGaugeController>();
        gauge11 = gameObject.transform.Find("PrtGauge11").GetComponent<StatusPrtGaugeController>();
        gauge12 = gameObject.transform.Find("PrtGauge12").GetComponent<StatusPrtGaugeController>();
        gaugeList = new List<StatusPrtGaugeController>() { gauge1, gauge2, gauge3, gauge4, gauge5, gauge6, gauge7, gauge8, gauge9, gauge10, gauge11, gauge12 };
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
            StatusPrtGaugeController gauge = gaugeList[i];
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
        // At 0.2 s this is the longest delay among the HP, attack, crit and Prt units, so this
        // unit appears last when they fade in together.
        canvasGroup.DOFade(1, 0.3f).SetDelay(0.2f);
    }
}

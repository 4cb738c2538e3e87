/*
 * Holds twelve attack gauges, one per weapon number, and shows only the one for the chosen weapon.
 * Awake finds the children AtkGauge1 to AtkGauge12 and keeps them in gaugeList in that order, so
 * list index i belongs to weapon i + 1. SetGauge switches the matching gauge on and passes it the
 * values, and switches every other gauge off. FadeIn fades the whole unit in through its
 * CanvasGroup.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class WeaponAtkUnitController : MonoBehaviour
{
    StatusAtkGaugeController gauge1;
    StatusAtkGaugeController gauge2;
    StatusAtkGaugeController gauge3;
    StatusAtkGaugeController gauge4;
    StatusAtkGaugeController gauge5;
    StatusAtkGaugeController gauge6;
    StatusAtkGaugeController gauge7;
    StatusAtkGaugeController gauge8;
    StatusAtkGaugeController gauge9;
    StatusAtkGaugeController gauge10;
    StatusAtkGaugeController gauge11;
    StatusAtkGaugeController gauge12;
    /// <summary>
    /// Same twelve gauges as the fields above, in order, so they can be reached by index.
    /// </summary>
    List<StatusAtkGaugeController> gaugeList;

    private void Awake()
    {
        gauge1 = gameObject.transform.Find("AtkGauge1").GetComponent<StatusAtkGaugeController>();
        gauge2 = gameObject.transform.Find("AtkGauge2").GetComponent<StatusAtkGaugeController>();
        gauge3 = gameObject.transform.Find("AtkGauge3").GetComponent<StatusAtkGaugeController>();
        gauge4 = gameObject.transform.Find("AtkGauge4").GetComponent<StatusAtkGaugeController>();
        gauge5 = gameObject.transform.Find("AtkGauge5").GetComponent<StatusAtkGaugeController>();
        gauge6 = gameObject.transform.Find("AtkGauge6").GetComponent<StatusAtkGaugeController>();
        gauge7 = gameObject.transform.Find("AtkGauge7").GetComponent<StatusAtkGaugeController>();
        gauge8 = gameObject.transform.Find("AtkGauge8").GetComponent<StatusAtkGaugeController>();
        gauge9 = gameObject.transform.Find("AtkGauge9").GetComponent<StatusAtkGaugeController>();
        gauge10 = gameObject.transform.Find("AtkGauge10").GetComponent<StatusAtkGaugeController>();
        gauge11 = gameObject.transform.Find("AtkGauge11").GetComponent<StatusAtkGaugeController>();
        gauge12 = gameObject.transform.Find("AtkGauge12").GetComponent<StatusAtkGaugeController>();
        gaugeList = new List<StatusAtkGaugeController>() { gauge1, gauge2, gauge3, gauge4, gauge5, gauge6, gauge7, gauge8, gauge9, gauge10, gauge11, gauge12 };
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
            StatusAtkGaugeController gauge = gaugeList[i];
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
    /// Needs a CanvasGroup on this object. Alpha is set to 0 first so the tween always starts from
    /// transparent, then it rises to 1 over 0.3 s.
    /// </summary>
    public void FadeIn()
    {
        CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
        // Delays are 0.05 s for HP, 0.1 s for attack, 0.15 s for crit and 0.2 s for Prt, so units
        // started in the same frame appear one after another.
        canvasGroup.DOFade(1, 0.3f).SetDelay(0.1f);
    }
}

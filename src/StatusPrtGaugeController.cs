/*
 * Shows a value on a slider scaled to maxNum and the same value as a number on the child PrtNum;
 * Awake must run before SetGauge.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusPrtGaugeController : MonoBehaviour
{
    private Slider gauge;
    private NumberController numCon;

    private void Awake()
    {
        gauge = gameObject.GetComponent<Slider>();
        numCon = gameObject.transform.Find("PrtNum").GetComponent<NumberController>();
    }

    public void SetGauge(int currentNum, int maxNum)
    {
        gauge.maxValue = maxNum;
        gauge.value = currentNum;
        numCon.SetNum(currentNum);
    }
}

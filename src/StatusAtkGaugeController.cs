/*
 * Shows an attack value as a slider plus up to three digit sprites. SetGauge sets the slider,
 * counts the value's decimal digits, and splits the value into single digits for the
 * NumberController children found by name in Awake. Two-digit values use the hundreds and tens
 * objects, with the ones object hidden. Three-digit values use all three.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusAtkGaugeController : MonoBehaviour
{
    Slider gauge;

    NumberController num1Con;
    NumberController num10Con;
    NumberController num100Con;

    void Awake()
    {
        this.gauge = this.gameObject.GetComponent<Slider>();

        this.num1Con = this.gameObject.transform.Find("AtkNum1").GetComponent<NumberController>();
        this.num10Con = this.gameObject.transform.Find("AtkNum10").GetComponent<NumberController>();
        this.num100Con = this.gameObject.transform.Find("AtkNum100").GetComponent<NumberController>();

    }

    public void SetGauge(int currentNum, int maxNum)
    {
        // The slider's maximum is raised to the current value when that is larger, so the bar is
        // full instead of clamped below the real value.
        this.gauge.maxValue = maxNum > currentNum ? maxNum : currentNum;
        this.gauge.value = currentNum;

        var curNumDigit = Digit(currentNum);

        // Two-digit values shift into the two left slots: 57 gives calc100 = 5 and calc10 = 7, and
        // the ones object is hidden.
        if (curNumDigit == 2)
        {
            num1Con.gameObject.SetActive(false);
            num10Con.gameObject.SetActive(true);
            num100Con.gameObject.SetActive(true);

            int calc100 = Mathf.FloorToInt(currentNum / 10);
            int calc10 = currentNum - (calc100 * 10);

            num100Con.SetNum(calc100, false);
            num10Con.SetNum(calc10, false);
        }
        else if (curNumDigit == 3)
        {
            num1Con.gameObject.SetActive(true);
            num10Con.gameObject.SetActive(true);
            num100Con.gameObject.SetActive(true);

            // For 348: calc100 = 3, calc10 = (348 - 300) / 10 = 4, and calc1 = 348 - 300 - 40 = 8.
            int calc100 = Mathf.FloorToInt(currentNum / 100);
            int calc10 = Mathf.FloorToInt((currentNum - (calc100 * 100)) / 10);
            int calc1 = currentNum - (calc100 * 100) - (calc10 * 10);

            num100Con.SetNum(calc100, false);
            num10Con.SetNum(calc10, false);
            num1Con.SetNum(calc1, false);
        }
    }

    int Digit(int num)
    {
        // Log10(0) is negative infinity, so zero is handled apart and counted as one digit.
        if (num == 0)
        {
            return 1;
        }
        // Floor of log10 plus one: 57 gives log10 ≈ 1.76, which yields 2.
        return (int)Mathf.Log10(num) + 1;
    }

}

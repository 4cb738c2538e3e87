/*
 * Shows a critical value with one decimal place as a slider plus digit sprites found by name in
 * Awake. SetGauge scales the value by ten and floors it to get an integer of tenths. Values under
 * 10 show one digit with an optional ".x", and 10 or more show two whole digits with no decimal.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusCriGaugeController : MonoBehaviour
{
    Slider gauge;

    NumberController num1Con;
    NumberController num10Con;
    NumberController num01Con;

    Image numDot;

    void Awake()
    {
        this.gauge = this.gameObject.GetComponent<Slider>();

        this.num1Con = this.gameObject.transform.Find("CriNum1").GetComponent<NumberController>();
        this.num10Con = this.gameObject.transform.Find("CriNum10").GetComponent<NumberController>();
        this.num01Con = this.gameObject.transform.Find("CriNum01").GetComponent<NumberController>();
        this.numDot = this.gameObject.transform.Find("CriNumDot").GetComponent<Image>();

    }

    public void SetGauge(float currentNum, float maxNum)
    {
        // As in the attack gauge, the maximum grows to the current value so the bar is not
        // clamped.
        this.gauge.maxValue = maxNum > currentNum ? maxNum : currentNum;
        this.gauge.value = currentNum;

        // Counts the value in tenths, discarding anything past the first decimal: 3.57 becomes 35.
        int calcCur = Mathf.FloorToInt(currentNum * 10);

        // 0.xの状態
        if(calcCur < 100)
        {
            this.num1Con.gameObject.SetActive(false);

            // Below 10, num10Con shows the ones digit: 35 gives calc10 = 3 and calc01 = 5, shown
            // as "3.5".
            int calc10 = Mathf.FloorToInt(calcCur / 10);
            this.num10Con.SetNum(calc10, false);

            int calc01 = calcCur - calc10 * 10;

            // A zero tenth hides both the dot and the decimal digit, so 2.0 is shown as "2".
            if (calc01 != 0)
            {
                this.numDot.gameObject.SetActive(true);
                this.num01Con.gameObject.SetActive(true);
                this.num01Con.SetNum(calc01, false);
            }else
            {
                this.numDot.gameObject.SetActive(false);
                this.num01Con.gameObject.SetActive(false);
            }

        }else
        {
            this.numDot.gameObject.SetActive(false);
            this.num01Con.gameObject.SetActive(false);

            // At 10 or more the tens and ones digits come straight from currentNum and the decimal
            // is dropped: 12.7 gives calc10 = 1 and calc1 = 2, shown as "12".
            int calc10 = Mathf.FloorToInt(currentNum / 10);
            this.num10Con.SetNum(calc10, false);

            int calc1 = Mathf.FloorToInt(currentNum - (calc10 * 10));
            this.num1Con.gameObject.SetActive(true);
            this.num1Con.SetNum(calc1, false);
        }

    }
}

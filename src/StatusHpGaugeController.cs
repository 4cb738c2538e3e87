/*
 * Shows a hit-point value on a slider and as up to five digit displays. SetGauge sets the bar,
 * counts the digits of currentNum with Digit, then splits the number into digits. The leading
 * digit always goes into num10000Con and the rest follow to the right, so only as many displays
 * are switched on as the number has digits. Awake must run first, because it finds the Slider and
 * the five child NumberControllers named HpNum1 to HpNum10000.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StatusHpGaugeController : MonoBehaviour
{
    /// <summary>
    /// Digit displays filled from the left: num10000Con takes the leading digit whatever the
    /// number's size, and num1Con is used only for five-digit values.
    /// </summary>
    private Slider gauge;
    private NumberController num1Con;
    private NumberController num10Con;
    private NumberController num100Con;
    private NumberController num1000Con;
    private NumberController num10000Con;

    private void Awake()
    {
        gauge = gameObject.GetComponent<Slider>();
        num1Con = gameObject.transform.Find("HpNum1").GetComponent<NumberController>();
        num10Con = gameObject.transform.Find("HpNum10").GetComponent<NumberController>();
        num100Con = gameObject.transform.Find("HpNum100").GetComponent<NumberController>();
        num1000Con = gameObject.transform.Find("HpNum1000").GetComponent<NumberController>();
        num10000Con = gameObject.transform.Find("HpNum10000").GetComponent<NumberController>();
    }

    /* +-------------------+
     * | ゲージをセットする |
     * +-------------------+*/
    public void SetGauge(int currentNum, int maxNum)
    {
        // Raises maxValue to currentNum when currentNum is the larger, so the slider's value never
        // exceeds its maximum and the bar shows full.
        gauge.maxValue = maxNum > currentNum ? maxNum : currentNum;
        gauge.value = currentNum;

        // Values of six or more digits match no case below, so the digit displays keep whatever
        // they showed before.
        int digit = Digit(currentNum);
        int n1 = 0, n10 = 0, n100 = 0, n1000 = 0, n10000 = 0;

        // Each case peels digits off from the top by dividing and subtracting. For 347, Digit
        // gives 3, n10000 = 3, n1000 = (347 - 300) / 10 = 4 and n100 = 347 - 300 - 40 = 7, shown
        // in num10000Con, num1000Con and num100Con.
        switch (digit)
        {
            // 一の位
            case 1:
                // A single digit, including 0, is shown alone in the leftmost display.
                num1Con.gameObject.SetActive(false);
                num10Con.gameObject.SetActive(false);
                num100Con.gameObject.SetActive(false);
                num1000Con.gameObject.SetActive(false);
                num10000Con.gameObject.SetActive(true);
                num10000Con.SetNum(currentNum);
                break;

            //十の位
            case 2:
                num1Con.gameObject.SetActive(false);
                num10Con.gameObject.SetActive(false);
                num100Con.gameObject.SetActive(false);
                num1000Con.gameObject.SetActive(true);
                num10000Con.gameObject.SetActive(true);
                // For 58: n10000 = 5 and n1000 = 58 - 50 = 8.
                n10000 = Mathf.FloorToInt(currentNum / 10);
                n1000 = currentNum - (n10000 * 10);
                num10000Con.SetNum(n10000);
                num1000Con.SetNum(n1000);
                break;

            //百の位
            case 3:
                num1Con.gameObject.SetActive(false);
                num10Con.gameObject.SetActive(false);
                num100Con.gameObject.SetActive(true);
                num1000Con.gameObject.SetActive(true);
                num10000Con.gameObject.SetActive(true);
                n10000 = Mathf.FloorToInt(currentNum / 100);
                n1000 = Mathf.FloorToInt((currentNum - (n10000 * 100)) / 10);
                n100 = currentNum - (n10000 * 100) - (n1000 * 10);
                num10000Con.SetNum(n10000);
                num1000Con.SetNum(n1000);
                num100Con.SetNum(n100);
                break;

            //千の位
            case 4:
                num1Con.gameObject.SetActive(false);
                num10Con.gameObject.SetActive(true);
                num100Con.gameObject.SetActive(true);
                num1000Con.gameObject.SetActive(true);
                num10000Con.gameObject.SetActive(true);
                n10000 = Mathf.FloorToInt(currentNum / 1000);
                n1000 = Mathf.FloorToInt((currentNum - (n10000 * 1000)) / 100); ;
                n100 = Mathf.FloorToInt((currentNum - (n10000 * 1000) - (n1000 * 100)) / 10);
                n10 = currentNum - (n10000 * 1000) - (n1000 * 100) - (n100 * 10);
                num10000Con.SetNum(n10000);
                num1000Con.SetNum(n1000);
                num100Con.SetNum(n100);
                num10Con.SetNum(n10);
                break;

            //万の位
            case 5:
                // All five displays are on; for 12345 the displays from num10000Con to num1Con get
                // 1, 2, 3, 4, 5.
                num1Con.gameObject.SetActive(true);
                num10Con.gameObject.SetActive(true);
                num100Con.gameObject.SetActive(true);
                num1000Con.gameObject.SetActive(true);
                num10000Con.gameObject.SetActive(true);
                n10000 = Mathf.FloorToInt(currentNum / 10000);
                n1000 = Mathf.FloorToInt((currentNum - (n10000 * 10000)) / 1000); ;
                n100 = Mathf.FloorToInt((currentNum - (n10000 * 10000) - (n1000 * 1000)) / 100);
                n10 = Mathf.FloorToInt((currentNum - (n10000 * 10000) - (n1000 * 1000) - (n100 * 100)) / 10);
                n1 = currentNum - (n10000 * 10000) - (n1000 * 1000) - (n100 * 100) - (n10 * 10);
                num10000Con.SetNum(n10000);
                num1000Con.SetNum(n1000);
                num100Con.SetNum(n100);
                num10Con.SetNum(n10);
                num1Con.SetNum(n1);
                break;
        }
    }

    /// <summary>
    /// Digit count as floor(log10(num)) + 1, so 347 gives floor(2.54) + 1 = 3.
    /// </summary>
    private int Digit(int num)
    {
        // Zero is handled apart because Log10(0) is negative infinity; it counts as one digit.
        if (num == 0) return 1;

        int dig = Mathf.FloorToInt(Mathf.Log10(num)) + 1;
        return dig;
    }
}

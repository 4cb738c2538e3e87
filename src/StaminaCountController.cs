/*
 * Displays a seconds count as one minute digit and two second digits, using three child
 * NumberControllers found by name.
 */
using UnityEngine;

public class StaminaCountController : MonoBehaviour
{
    private NumberController MinuteCon;
    private NumberController Second1Con;
    private NumberController Second10Con;

    void Awake()
    {
        MinuteCon = gameObject.transform.Find("NumStaminaCountMinute").GetComponent<NumberController>();
        Second1Con = gameObject.transform.Find("NumStaminaCountSecond1").GetComponent<NumberController>();
        Second10Con = gameObject.transform.Find("NumStaminaCountSecond10").GetComponent<NumberController>();
    }

    public void SetCount(int sec)
    {
        // Example: 135 seconds gives minute 2 and remainder 15, then tens 1 and ones 5. The int
        // divisions already truncate before FloorToInt.
        int minute = Mathf.FloorToInt(sec / 60);
        MinuteCon.SetNum(minute, false);

        int amariSec = sec - minute * 60;
        int second10 = Mathf.FloorToInt(amariSec / 10);
        Second10Con.SetNum(second10, false);
        int second = amariSec - second10 * 10;
        Second1Con.SetNum(second, false);
    }
}

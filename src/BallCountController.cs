using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The balls left in a stage, in sprite digits Num1 and Num10; the tens digit hides below 10.
/// </summary>
public class BallCountController : MonoBehaviour
{
    protected List<NumberObjController> digitList;

    protected virtual int DigitNum
    {
        get { return 2; }
    }

    private void Awake()
    {
        // Ones first: Num1, Num10, Num100.
        digitList = new List<NumberObjController>();
        for (int i = 0, place = 1; i < DigitNum; i++, place *= 10)
        {
            digitList.Add(gameObject.transform.Find("Num" + place).GetComponent<NumberObjController>());
        }
    }

    public void SetNum(int num)
    {
        int place = 1;
        for (int i = 0; i < digitList.Count; i++)
        {
            bool isShow = i == 0 || num >= place;
            digitList[i].gameObject.SetActive(isShow);
            if (isShow)
            {
                digitList[i].SetNum(num / place % 10);
            }
            place *= 10;
        }
    }
}

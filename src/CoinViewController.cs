using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A coin number drawn in digit sprites, CoinNum1 (ones) to CoinNum1000000, with leading zeros
/// hidden: the header's coin count.
/// </summary>
public class CoinViewController : MonoBehaviour
{
    private const int MAX_COIN = 9999999;

    private List<NumberController> numList;

    void Awake()
    {
        numList = new List<NumberController>();
        for (int place = 1; place <= 1000000; place *= 10)
        {
            numList.Add(gameObject.transform.Find("CoinNum" + place).GetComponent<NumberController>());
        }
    }

    /// <summary>
    /// The ones digit always shows, so 0 reads "0"; more than seven digits show as 9999999.
    /// </summary>
    public void SetCoin(int coin)
    {
        int num = coin > MAX_COIN ? MAX_COIN : coin;
        int place = 1;
        for (int i = 0; i < numList.Count; i++)
        {
            bool isShown = i == 0 || num >= place;
            numList[i].gameObject.SetActive(isShown);
            if (isShown)
            {
                numList[i].SetNum(num / place % 10, false);
            }
            place *= 10;
        }
    }
}

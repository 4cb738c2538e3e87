/*
 * Shows one mission reward on a panel: a coin amount spread over up to six digit displays, a
 * stamina reward, or one of three evolution images, with the other groups hidden. Awake caches the
 * child components by name. SetIncentive picks a group from the type string and hides the rest.
 * For coins, SetCoin works out how many digits the amount has, shows only that many displays and
 * gives each one its decimal digit.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MissionIncentiveController : MonoBehaviour
{
    Image CoinIcon;
    Image CoinNumX;
    NumberController CoinNum1;
    NumberController CoinNum10;
    NumberController CoinNum100;
    NumberController CoinNum1000;
    NumberController CoinNum10000;
    NumberController CoinNum100000;
    Image StaminaIcon;
    Image StaminaMaxPlus;
    Image StaminaMaxPlus1;
    Image Evolution1;
    Image Evolution2;
    Image Evolution3;

    private void Awake()
    {
        // Each child is looked up by its exact name under this object, so Awake must run before
        // SetIncentive; until it does, every field is null.
        CoinIcon = gameObject.transform.Find("CoinIcon").GetComponent<Image>();
        CoinNumX = gameObject.transform.Find("CoinNumX").GetComponent<Image>();
        CoinNum1 = gameObject.transform.Find("CoinNum1").GetComponent<NumberController>();
        CoinNum10 = gameObject.transform.Find("CoinNum10").GetComponent<NumberController>();
        CoinNum100 = gameObject.transform.Find("CoinNum100").GetComponent<NumberController>();
        CoinNum1000 = gameObject.transform.Find("CoinNum1000").GetComponent<NumberController>();
        CoinNum10000 = gameObject.transform.Find("CoinNum10000").GetComponent<NumberController>();
        CoinNum100000 = gameObject.transform.Find("CoinNum100000").GetComponent<NumberController>();
        StaminaIcon = gameObject.transform.Find("StaminaIcon").GetComponent<Image>();
        StaminaMaxPlus = gameObject.transform.Find("StaminaMaxPlus").GetComponent<Image>();
        StaminaMaxPlus1 = gameObject.transform.Find("StaminaMaxPlus1").GetComponent<Image>();
        Evolution1 = gameObject.transform.Find("Evolution1").GetComponent<Image>();
        Evolution2 = gameObject.transform.Find("Evolution2").GetComponent<Image>();
        Evolution3 = gameObject.transform.Find("Evolution3").GetComponent<Image>();

    }

    public void SetIncentive(string type, int value)
    {
        // Type strings are compared case-sensitively, and any type other than these three leaves
        // every child as it was. The coin and stamina branches only hide the other groups and
        // never switch on their own icons, so those icons must already be active.
        if (type == "coin")
        {
            StaminaIcon.gameObject.SetActive(false);
            StaminaMaxPlus.gameObject.SetActive(false);
            StaminaMaxPlus1.gameObject.SetActive(false);
            Evolution1.gameObject.SetActive(false);
            Evolution2.gameObject.SetActive(false);
            Evolution3.gameObject.SetActive(false);
            SetCoin(value);
        }
        else if (type == "stamina")
        {
            CoinIcon.gameObject.SetActive(false);
            CoinNumX.gameObject.SetActive(false);
            CoinNum1.gameObject.SetActive(false);
            CoinNum10.gameObject.SetActive(false);
            CoinNum100.gameObject.SetActive(false);
            CoinNum1000.gameObject.SetActive(false);
            CoinNum10000.gameObject.SetActive(false);
            CoinNum100000.gameObject.SetActive(false);
            Evolution1.gameObject.SetActive(false);
            Evolution2.gameObject.SetActive(false);
            Evolution3.gameObject.SetActive(false);
        }
        else if (type == "power")
        {
            CoinIcon.gameObject.SetActive(false);
            CoinNumX.gameObject.SetActive(false);
            CoinNum1.gameObject.SetActive(false);
            CoinNum10.gameObject.SetActive(false);
            CoinNum100.gameObject.SetActive(false);
            CoinNum1000.gameObject.SetActive(false);
            CoinNum10000.gameObject.SetActive(false);
            CoinNum100000.gameObject.SetActive(false);
            StaminaIcon.gameObject.SetActive(false);
            StaminaMaxPlus.gameObject.SetActive(false);
            StaminaMaxPlus1.gameObject.SetActive(false);
            // The power value picks exactly one of the three evolution images; a value outside 1
            // to 3 leaves all three in whatever state they had.
            if (value == 1)
            {
                Evolution1.gameObject.SetActive(true);
                Evolution2.gameObject.SetActive(false);
                Evolution3.gameObject.SetActive(false);
            }
            else if (value == 2)
            {
                Evolution1.gameObject.SetActive(false);
                Evolution2.gameObject.SetActive(true);
                Evolution3.gameObject.SetActive(false);
            }
            else if (value == 3)
            {
                Evolution1.gameObject.SetActive(false);
                Evolution2.gameObject.SetActive(false);
                Evolution3.gameObject.SetActive(true);
            }
        }
    }

    void SetCoin(int cNum)
    {
        // The digit count decides which leading displays are shown, so no leading zeros appear.
        // For example, 2500 has 4 digits, which hides the hundred-thousands and ten-thousands
        // displays.
        int digit = Digit(cNum);
        // 100000 => 6
        // 10000 => 5
        // 1000 => 4

        //第6桁
        if (digit >= 6)
        {
            CoinNum100000.gameObject.SetActive(true);
        }
        else
        {
            CoinNum100000.gameObject.SetActive(false);
        }
        // The division is integer division done before the float cast, so FloorToInt just returns
        // the quotient. For 2500 that is 0; amounts of 1,000,000 or more give a value above 9
        // here.
        int cNum100000 = Mathf.FloorToInt((float)(cNum / 100000));
        // activeInHierarchy is also false when any parent is inactive, so SetNum is skipped for
        // every digit if this panel is hidden when SetCoin runs.
        if (CoinNum100000.gameObject.activeInHierarchy)
        {
            CoinNum100000.SetNum(cNum100000);
        }

        //第5桁
        if (digit >= 5)
        {
            CoinNum10000.gameObject.SetActive(true);
        }
        else
        {
            CoinNum10000.gameObject.SetActive(false);
        }
        // Each lower digit takes the amount minus the higher digits' share and divides it. For
        // 123456 the top digit is 1, then (123456 - 100000) / 10000 gives 2.
        int cNum10000 = Mathf.FloorToInt((float)((cNum - cNum100000 * 100000) / 10000));
        if (CoinNum10000.gameObject.activeInHierarchy)
        {
            CoinNum10000.SetNum(cNum10000);
        }

        //第4桁
        if (digit >= 4)
        {
            CoinNum1000.gameObject.SetActive(true);
        }
        else
        {
            CoinNum1000.gameObject.SetActive(false);
        }
        // Continuing with 123456: (123456 - 100000 - 20000) / 1000 gives 3.
        int cNum1000 = Mathf.FloorToInt((float)((cNum - cNum100000 * 100000 - cNum10000 * 10000) / 1000));
        if (CoinNum1000.gameObject.activeInHierarchy)
        {
            CoinNum1000.SetNum(cNum1000);
        }

        //第3桁
        if (digit >= 3)
        {
            CoinNum100.gameObject.SetActive(true);
        }
        else
        {
            CoinNum100.gameObject.SetActive(false);
        }
        int cNum100 = Mathf.FloorToInt((float)((cNum - cNum100000 * 100000 - cNum10000 * 10000 - cNum1000 * 1000) / 100));
        if (CoinNum100.gameObject.activeInHierarchy)
        {
            CoinNum100.SetNum(cNum100);
        }

        //第2桁
        if (digit >= 2)
        {
            CoinNum10.gameObject.SetActive(true);
        }
        else
        {
            CoinNum10.gameObject.SetActive(false);
        }
        int cNum10 = Mathf.FloorToInt((float)((cNum - cNum100000 * 100000 - cNum10000 * 10000 - cNum1000 * 1000 - cNum100 * 100) / 10));
        if (CoinNum10.gameObject.activeInHierarchy)
        {
            CoinNum10.SetNum(cNum10);
        }

        //第1桁
        CoinNum1.gameObject.SetActive(true);
        // The ones digit is whatever is left, for example 6 for 123456. This display is always
        // shown, so an amount of zero still shows "0".
        int cNum1 = cNum - cNum100000 * 100000 - cNum10000 * 10000 - cNum1000 * 1000 - cNum100 * 100 - cNum10 * 10;
        CoinNum1.SetNum(cNum1);

    }

    /// <summary>
    /// The digit count is floor(log10) + 1, so 999 gives 2 + 1 = 3 and 1000 gives 3 + 1 = 4. Zero
    /// is handled on its own because Log10(0) is negative infinity.
    /// </summary>
    int Digit(int num)
    {
        if (num == 0)
        {
            return 1;
        }
        else
        {
            return (int)Mathf.Log10(num) + 1;
        }
    }
}

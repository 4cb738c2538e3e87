/*
 * Shows the name image for one of twelve weapons and plays a bounce on the name area. Awake finds
 * the children WeaponName1 to WeaponName12, keeps them in nameImageList in that order, and hides
 * them all, so no name shows until SetWeaponName is called. SetWeaponName turns on only the image
 * for the given weapon number and hides the rest. It then scales this object from 1.5 back to 1.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponNameController : MonoBehaviour
{
    Image WeaponName1;
    Image WeaponName2;
    Image WeaponName3;
    Image WeaponName4;
    Image WeaponName5;
    Image WeaponName6;
    Image WeaponName7;
    Image WeaponName8;
    Image WeaponName9;
    Image WeaponName10;
    Image WeaponName11;
    Image WeaponName12;
    /// <summary>
    /// Same twelve images as the fields above, in order; index i belongs to weapon i + 1.
    /// </summary>
    List<Image> nameImageList;

    private void Awake()
    {
        WeaponName1 = gameObject.transform.Find("WeaponName1").GetComponent<Image>();
        WeaponName2 = gameObject.transform.Find("WeaponName2").GetComponent<Image>();
        WeaponName3 = gameObject.transform.Find("WeaponName3").GetComponent<Image>();
        WeaponName4 = gameObject.transform.Find("WeaponName4").GetComponent<Image>();
        WeaponName5 = gameObject.transform.Find("WeaponName5").GetComponent<Image>();
        WeaponName6 = gameObject.transform.Find("WeaponName6").GetComponent<Image>();
        WeaponName7 = gameObject.transform.Find("WeaponName7").GetComponent<Image>();
        WeaponName8 = gameObject.transform.Find("WeaponName8").GetComponent<Image>();
        WeaponName9 = gameObject.transform.Find("WeaponName9").GetComponent<Image>();
        WeaponName10 = gameObject.transform.Find("WeaponName10").GetComponent<Image>();
        WeaponName11 = gameObject.transform.Find("WeaponName11").GetComponent<Image>();
        WeaponName12 = gameObject.transform.Find("WeaponName12").GetComponent<Image>();
        nameImageList = new List<Image>() { WeaponName1, WeaponName2, WeaponName3, WeaponName4, WeaponName5, WeaponName6, WeaponName7, WeaponName8, WeaponName9, WeaponName10, WeaponName11, WeaponName12 };
        int listLength = nameImageList.Count;
        // All names start hidden, so nothing shows before the first SetWeaponName call.
        for (int i = 0; i < listLength; i++)
        {
            nameImageList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// batNum counts from 1. A batNum outside 1 to 12 hides every image but still plays the bounce.
    /// </summary>
    public void SetWeaponName(int batNum)
    {
        int listLength = nameImageList.Count;
        int batIndex = batNum - 1;
        for (int i = 0; i < listLength; i++)
        {
            Image weaponNameImage = nameImageList[i];
            if (i == batIndex)
            {
                weaponNameImage.gameObject.SetActive(true);
            }
            else
            {
                weaponNameImage.gameObject.SetActive(false);
            }
        }
        // The bounce acts on this object's RectTransform, so every name image scales with it. The
        // start scale is 1.5 and it returns to 1 over 0.5 s.
        RectTransform weaponRect = gameObject.GetComponent<RectTransform>();
        weaponRect.localScale = new Vector3(1.5f, 1.5f, 0);
        weaponRect.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
    }
}

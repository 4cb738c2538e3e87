/*---------------------------------------*/
//GaugeIconController
//ゲージのアイコン制御をするスクリプト
//--
//Date:2022/11/10
/*---------------------------------------*/

using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GaugeIconController : MonoBehaviour
{
    /*
     *  SerializeField
     */
    [SerializeField]
    private Sprite Icon1;

    [SerializeField]
    private Sprite Icon1_1;

    [SerializeField]
    private Sprite Icon1_2;

    [SerializeField]
    private Sprite Icon2;

    [SerializeField]
    private Sprite Icon3;

    [SerializeField]
    private Sprite Icon4;

    [SerializeField]
    private Sprite Icon5;

    [SerializeField]
    private Sprite Icon6;

    [SerializeField]
    private Sprite Icon7;

    [SerializeField]
    private Sprite Icon8;

    [SerializeField]
    private Sprite Icon9;

    [SerializeField]
    private Sprite Icon10;

    [SerializeField]
    private Sprite Icon11;

    [SerializeField]
    private Sprite Icon12;

    [SerializeField]
    private Sprite Icon12_1;

    [SerializeField]
    private Sprite Icon12_2;


    /*
     *  private
     */
    private List<Sprite> IconSpriteList;

    private Image image;

    private void Awake()
    {
        // The list holds the twelve plain icons in order, so icon number n maps to index n - 1;
        // the _1 and _2 variants stay out of it and are chosen only in SetIcon.
        IconSpriteList = new List<Sprite>()
        {
            Icon1,
            Icon2,
            Icon3,
            Icon4,
            Icon5,
            Icon6,
            Icon7,
            Icon8,
            Icon9,
            Icon10,
            Icon11,
            Icon12
        };

        image = GetComponent<Image>();
    }

    /// <summary>
    /// iconNum must be from 1 to 12 or the list lookup throws. batterPos 3, the default, means no
    /// side variant; any other value lets icons 1 and 12 choose one.
    /// </summary>
    public void SetIcon(int iconNum, int batterPos = 3)
    {
        if (batterPos != 3)
        {
            //iconによって上下左右によって変わるもの
            switch (iconNum)
            {
                case 1:
                case 12:
                    // The inner checks repeat the shared case labels so the two icons can branch
                    // apart; batterPos 0 gives the _1 sprite and any other value but 3 gives _2,
                    // e.g. SetIcon(12, 1) shows Icon12_2.
                    if (iconNum == 1)
                    {
                        if (batterPos == 0)
                        {
                            image.sprite = Icon1_1;
                        }
                        else
                        {
                            image.sprite = Icon1_2;
                        }
                    }
                    else if (iconNum == 12)
                    {
                        if (batterPos == 0)
                        {
                            image.sprite = Icon12_1;
                        }
                        else
                        {
                            image.sprite = Icon12_2;
                        }
                    }
                    break;

                //iconによって上下左右に限らず共通なもの
                default:
                    // Icons 2 to 11 land here and ignore batterPos, e.g. SetIcon(5, 0) shows
                    // IconSpriteList[4], which is Icon5.
                    image.sprite = IconSpriteList[iconNum - 1];
                    break;
            }
        }
        else
        {
            // With batterPos 3, icons 1 and 12 also use their plain sprites from the list.
            image.sprite = IconSpriteList[iconNum - 1];
        }
    }
}

/*
 * Shows one digit on a UI Image by picking one of ten sprites and resizing the RectTransform. The
 * digit 1 gets its own width and, if asked, its own local x position; every other digit shares
 * NumWidth and NumX. Awake builds the sprite list, so SetNum works only after Awake has run.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumberController : MonoBehaviour
{
    [SerializeField]
    private Sprite Num0;
    [SerializeField]
    private Sprite Num1;
    [SerializeField]
    private Sprite Num2;
    [SerializeField]
    private Sprite Num3;
    [SerializeField]
    private Sprite Num4;
    [SerializeField]
    private Sprite Num5;
    [SerializeField]
    private Sprite Num6;
    [SerializeField]
    private Sprite Num7;
    [SerializeField]
    private Sprite Num8;
    [SerializeField]
    private Sprite Num9;

    /// <summary>
    /// Filled in Awake so that the sprite for digit n sits at index n, which lets the digit value
    /// itself be the index.
    /// </summary>
    private List<Sprite> NumSpriteList;

    [SerializeField]
    private float NumWidth;
    [SerializeField]
    private float Num1Width;
    [SerializeField]
    private float NumHeight;
    [SerializeField]
    private float NumX;
    [SerializeField]
    private float Num1X;

    private Image image;
    private RectTransform rectTransform;



    public void Awake()
    {
        NumSpriteList = new List<Sprite>() { Num0, Num1, Num2, Num3, Num4, Num5, Num6, Num7, Num8, Num9 };
        rectTransform = GetComponent<RectTransform>();
        image = GetComponent<Image>();
    }

    /// <summary>
    /// 数字指定
    /// </summary>
    /// <param name="value"></param>
    public void SetNum(int value, bool isSetX = false)
    {
        // value must be 0 to 9; anything else makes the List indexer throw
        // ArgumentOutOfRangeException.
        image.sprite = NumSpriteList[value];

        // For example, value 1 takes Num1Width and value 7 takes NumWidth, while all digits share
        // NumHeight.
        var width = value == 1 ? Num1Width : NumWidth;
        rectTransform.sizeDelta = new Vector2(width, NumHeight);

        if (isSetX)
        {
            // Only x is replaced; y and z keep their current local values.
            Vector3 pos = rectTransform.localPosition;
            var x = value == 1 ? Num1X : NumX;

            rectTransform.localPosition = new Vector3(x, pos.y, pos.z);
        }
    }
}

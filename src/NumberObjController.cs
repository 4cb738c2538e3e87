/*
 * Maps a digit to one of ten sprites on a SpriteRenderer, with no sizing or positioning. Awake
 * fills the index-ordered list and caches the renderer, so SetNum works only after Awake.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumberObjController : MonoBehaviour
{
    public Sprite Num0;
    public Sprite Num1;
    public Sprite Num2;
    public Sprite Num3;
    public Sprite Num4;
    public Sprite Num5;
    public Sprite Num6;
    public Sprite Num7;
    public Sprite Num8;
    public Sprite Num9;

    private List<Sprite> NumSpriteList;


    private SpriteRenderer sp;



    public void Awake()
    {
        NumSpriteList = new List<Sprite>() { Num0, Num1, Num2, Num3, Num4, Num5, Num6, Num7, Num8, Num9 };
        sp = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// 数字指定
    /// </summary>
    /// <param name="value"></param>
    public void SetNum(int value)
    {
        // value outside 0 to 9 throws from the list indexer.
        sp.sprite = NumSpriteList[value];
    }
}

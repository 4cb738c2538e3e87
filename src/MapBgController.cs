/*
 * Shows one of ten serialized background sprites on this object's SpriteRenderer, chosen by a
 * 1-based number. The whole object is hidden when the number is past the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapBgController : MonoBehaviour
{
    [SerializeField] private Sprite Bg1;
    [SerializeField] private Sprite Bg2;
    [SerializeField] private Sprite Bg3;
    [SerializeField] private Sprite Bg4;
    [SerializeField] private Sprite Bg5;
    [SerializeField] private Sprite Bg6;
    [SerializeField] private Sprite Bg7;
    [SerializeField] private Sprite Bg8;
    [SerializeField] private Sprite Bg9;
    [SerializeField] private Sprite Bg10;

    private List<Sprite> BgSpriteList;

    private SpriteRenderer sr;

    private void Awake()
    {
        BgSpriteList = new List<Sprite> { Bg1, Bg2, Bg3, Bg4, Bg5, Bg6, Bg7, Bg8, Bg9, Bg10 };
        sr = gameObject.GetComponent<SpriteRenderer>();
    }

    public void SetBg(int BgNum)
    {
        // The valid range is 1 to 10, mapped to list indices 0 to 9. For example, 3 shows Bg3,
        // while 11 or more hides the object.
        if (BgNum < 11)
        {
            Sprite sprite = BgSpriteList[BgNum - 1];
            sr.sprite = sprite;
            gameObject.SetActive(true);
        }
        else
        {
            HideBg();
        }
    }

    public void HideBg()
    {
        gameObject.SetActive(false);
    }
}

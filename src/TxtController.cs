/*
 * Sets the attached Image's sprite to the language-specific sprite chosen by the stored language
 * setting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TxtController : MonoBehaviour
{
    [SerializeField] private Sprite jp;
    [SerializeField] private Sprite en;
    [SerializeField] private Sprite cn;
    [SerializeField] private Sprite kr;
    [SerializeField] private Sprite tw;

    List<Sprite> sprList;

    void Awake() 
    {
        sprList = new List<Sprite>(){jp, en, cn, kr, tw};
    }

    public void SetTxt()
    {
        // Builds the list here when SetTxt runs before Awake, for example on an object that has
        // never been active.
        if( sprList == null )
        {
            sprList = new List<Sprite>(){jp, en, cn, kr, tw};
        }
        // The list order is jp, en, cn, kr, tw, so a language value outside 0 to 4 throws.
        Sprite nowSpr = sprList[GameManager.Instance.GameData.language];
        gameObject.GetComponent<Image>().sprite = nowSpr;
    }
}

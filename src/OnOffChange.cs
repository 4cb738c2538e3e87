/*
 * Swaps its Image's sprite between two serialized sprites; MapStageController uses it for the
 * label and number on selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnOffChange : MonoBehaviour
{
    [SerializeField]
    Sprite OnImage;
    [SerializeField]
    Sprite OffImage;

    Image img;
    
    void Awake()
    {
        img = this.gameObject.GetComponent<Image>();
    }

    public void SetOnOff(bool isOn){
        if(isOn){
            img.sprite = OnImage;
        }else{
            img.sprite = OffImage;
        }
    }
}

/*
 * Shows a stamina cost by choosing one of the serialized digit sprites for its Image. A cost of 4
 * or any other value without a sprite leaves the current sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaminaCostController : MonoBehaviour
{
    [SerializeField]
    Sprite Num1;
    [SerializeField]
    Sprite Num2;
    [SerializeField]
    Sprite Num3;
    [SerializeField]
    Sprite Num5;
    [SerializeField]
    Sprite Num6;
    [SerializeField]
    Sprite Num7;
    [SerializeField]
    Sprite Num8;
    
    public void SetStaminaCost(int cost){
        // The Image is looked up on every call.
        Image img = this.gameObject.GetComponent<Image>();
        if(cost == 1){
            img.sprite = Num1;
        }else if(cost == 2){
            img.sprite = Num2;
        }else if(cost == 3){
            img.sprite = Num3;
        }else if(cost == 5){
            img.sprite = Num5;
        }else if(cost == 6){
            img.sprite = Num6;
        }else if(cost == 7){
            img.sprite = Num7;
        }else if(cost == 8){
            img.sprite = Num8;
        }
    }
}

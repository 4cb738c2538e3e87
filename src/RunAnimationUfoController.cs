/*
 * Shows a UFO sprite picked by the last stage reached. On Start it takes one of the
 * inspector-assigned sprites, indexed by GameManager's lastStage, and puts it on this object's
 * Image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RunAnimationUfoController : MonoBehaviour
{
    /// <summary>
    /// Sprites set in the inspector, one per stage, in stage order.
    /// </summary>
    [SerializeField] private Sprite ufo0;
    [SerializeField] private Sprite ufo1;
    [SerializeField] private Sprite ufo2;
    [SerializeField] private Sprite ufo3;
    [SerializeField] private Sprite ufo4;
    [SerializeField] private Sprite ufo5;
    [SerializeField] private Sprite ufo6;
    [SerializeField] private Sprite ufo7;
    [SerializeField] private Sprite ufo8;
    [SerializeField] private Sprite ufo9;
    [SerializeField] private Sprite ufo10;

    public void Start()
    {
        // This list has 12 entries, so lastStage must be in 0..11. Stage 11 reuses ufo0, and any
        // other value throws.
        List<Sprite> ufoList = new List<Sprite> { ufo0, ufo1, ufo2, ufo3, ufo4, ufo5, ufo6, ufo7, ufo8, ufo9, ufo10, ufo0 };
        // The stage is read once, at Start, so a later change to lastStage does not update the
        // sprite.
        Sprite sprite = ufoList[GameManager.Instance.GameData.lastStage];
        // Needs an Image component on this same object.
        gameObject.GetComponent<Image>().sprite = sprite;
    }
}

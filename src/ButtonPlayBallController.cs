using UnityEngine;

/// <summary>
/// The play button of the stage detail (or its disabled twin) with the stamina a play costs.
/// </summary>
public class ButtonPlayBallController : MonoBehaviour
{
    private StaminaCostController staminaCost;

    void Awake()
    {
        staminaCost = gameObject.transform.Find("StaminaCost").GetComponent<StaminaCostController>();
    }

    public void SetStaminaCost(int cost)
    {
        staminaCost.SetStaminaCost(cost);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

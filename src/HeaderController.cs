/*
 * Passes header UI updates to three child controllers (stamina gauge, recovery countdown and coin
 * view), which Awake finds by child name. It also passes on the end of the gauge's stamina-get
 * animation through its own myEvent. It subscribes just before the animation starts and
 * unsubscribes when it ends.
 */
using UnityEngine;

public class HeaderController : MonoBehaviour
{
    private StaminaGaugeController staminaGaugeController;
    private StaminaCountController staminaCountController;
    private CoinViewController coinViewController;

    public UnityEngine.Events.UnityEvent myEvent = new UnityEngine.Events.UnityEvent();

    void Awake()
    {
        staminaGaugeController = gameObject.transform.Find("StaminaGauge").GetComponent<StaminaGaugeController>();
        staminaCountController = gameObject.transform.Find("StaminaCount").GetComponent<StaminaCountController>();
        coinViewController = gameObject.transform.Find("CoinView").GetComponent<CoinViewController>();
    }

    public void SetStamina(int currentStamina, int maxStamina)
    {
        staminaGaugeController.SetStamina(currentStamina, maxStamina);
    }

    public void SetStaminaRecoveryTime(int sec, bool isStaminaMax)
    {
        // When stamina is full the countdown is hidden and SetCount is skipped. Otherwise the
        // countdown is re-shown if hidden and given the remaining seconds.
        if (isStaminaMax)
        {
            staminaCountController.gameObject.SetActive(false);
            return;
        }
        if (!staminaCountController.gameObject.activeInHierarchy)
        {
            staminaCountController.gameObject.SetActive(true);
        }
        staminaCountController.SetCount(sec);
    }

    public void SetCoin(int cNum)
    {
        coinViewController.SetCoin(cNum);
    }

    public void ShowStaminaGetAnimation()
    {
        // The listener is attached before the animation starts so its completion is caught.
        // OnShowStaminaGetAnimation then detaches it, so repeated calls do not stack listeners.
        staminaGaugeController.myEvent.AddListener(OnShowStaminaGetAnimation);
        staminaGaugeController.ShowStaminaGetAnimation();
    }

    private void OnShowStaminaGetAnimation()
    {
        staminaGaugeController.myEvent.RemoveListener(OnShowStaminaGetAnimation);
        myEvent.Invoke();
    }
}

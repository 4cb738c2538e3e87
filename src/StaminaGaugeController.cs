/*
 * Draws the stamina slider with two-digit current and maximum readouts, and runs a stamina-get
 * animation that adds stamina in two steps. The steps are chained by swapping listeners on the
 * SimpleAnimation's myEvent. Its first firing calls StaminaGet1, which re-arms the event with
 * StaminaGet2. The second firing hides the animation and raises this object's myEvent, which
 * HeaderController passes on.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaminaGaugeController : MonoBehaviour
{
    private Slider StaminaGauge;
    private NumberController NumStamina1Con;
    private NumberController NumStamina10Con;

    private NumberController NumStaminaMax1Con;
    private NumberController NumStaminaMax10Con;

    private SimpleAnimation StaminaGetAnimation;

    private int currentStaminaNum;
    private int maxStaminaNum;

    public UnityEngine.Events.UnityEvent myEvent = new UnityEngine.Events.UnityEvent();

    void Awake()
    {
        // Unlike the other lookups, this searches the whole scene by name rather than this
        // object's children.
        StaminaGauge = GameObject.Find("StaminaGauge").GetComponent<Slider>();
        NumStamina1Con = gameObject.transform.Find("NumStamina1").GetComponent<NumberController>();
        NumStamina10Con = gameObject.transform.Find("NumStamina10").GetComponent<NumberController>();

        NumStaminaMax1Con = gameObject.transform.Find("NumStaminaMax1").GetComponent<NumberController>();
        NumStaminaMax10Con = gameObject.transform.Find("NumStaminaMax10").GetComponent<NumberController>();

        StaminaGetAnimation = gameObject.transform.Find("StaminaGetAnimation").GetComponent<SimpleAnimation>();
        // Hidden at startup until ShowStaminaGetAnimation activates it.
        StaminaGetAnimation.gameObject.SetActive(false);
    }

    public void SetStamina(int currentStamina, int maxStamina)
    {
        StaminaGauge.maxValue = maxStamina;
        StaminaGauge.value = currentStamina;

        // Example: 7 of 30 gives tens 0, so the tens digit is hidden and only 7 shows. The maximum
        // always shows both digits, here 3 and 0.
        int num10 = Mathf.FloorToInt(currentStamina / 10);
        if (num10 > 0)
        {
            NumStamina10Con.gameObject.SetActive(true);
            NumStamina10Con.SetNum(num10, false);
        }
        else
        {
            NumStamina10Con.gameObject.SetActive(false);
        }
        int num = currentStamina - num10 * 10;
        NumStamina1Con.SetNum(num, false);

        int maxStamina10 = Mathf.FloorToInt(maxStamina / 10);
        NumStaminaMax10Con.SetNum(maxStamina10, false);
        int maxStamina1 = maxStamina - maxStamina10 * 10;
        NumStaminaMax1Con.SetNum(maxStamina1, false);
    }

    public void ShowStaminaGetAnimation()
    {
        StaminaGetAnimation.gameObject.SetActive(true);
        StaminaGetAnimation.myEvent.AddListener(StaminaGet1);
        StaminaGetAnimation.PlayAnimation("staminaGet");
    }

    /// <summary>
    /// Each step plays the sound and adds 1 stamina through GameManager, so one full animation adds
    /// 2.
    /// </summary>
    private void StaminaGet1()
    {
        StaminaGetAnimation.myEvent.RemoveListener(StaminaGet1);
        StaminaGetAnimation.myEvent.AddListener(StaminaGet2);
        SoundManager.Instance.PlaySE(SoundData.SE_MAP_STAMINA_GET, 0f);

        GameManager.Instance.SetGameDataStamina(1, true);
    }

    private void StaminaGet2()
    {
        StaminaGetAnimation.myEvent.RemoveListener(StaminaGet2);
        StaminaGetAnimation.gameObject.SetActive(false);
        SoundManager.Instance.PlaySE(SoundData.SE_MAP_STAMINA_GET, 0f);
        GameManager.Instance.SetGameDataStamina(1, true);
        // Raised only after the second step, once the animation object is hidden again.
        myEvent.Invoke();
    }
}

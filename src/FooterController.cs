using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The footer. Battle and Weapon switch between the map and the armory: the current mode shows
/// its lit image in place of its button. Mission, Setting and Shop raise their events. The mission
/// button carries a badge while a mission waits to be claimed. Taps do nothing until Init, or
/// while isDisable is set.
/// </summary>
public class FooterController : MonoBehaviour
{
    /// <summary>
    /// The new screen's panels fade in over this time; a mode switch holds input until then.
    /// </summary>
    private const float TRANSITION_TIME = 0.3f;

    public UnityEvent EventOnBattle = new UnityEvent();
    public UnityEvent EventOnWeapon = new UnityEvent();
    public UnityEvent EventOnMission = new UnityEvent();
    public UnityEvent EventOnSetting = new UnityEvent();
    public UnityEvent EventOnShop = new UnityEvent();
    public UnityEvent EventInTransition = new UnityEvent();
    public UnityEvent EventEndTransition = new UnityEvent();

    public bool isDisable;

    private Button ButtonBattle;
    private Image ButtonBattleOn;
    private Button ButtonWeapon;
    private Image ButtonWeaponOn;
    private Button ButtonMission;
    private Image MissionAlert;
    private Button ButtonSetting;
    private Button ButtonShop;

    void Awake()
    {
        ButtonBattle = gameObject.transform.Find("ButtonBattle").GetComponent<Button>();
        ButtonBattleOn = gameObject.transform.Find("ButtonBattleOn").GetComponent<Image>();
        ButtonWeapon = gameObject.transform.Find("ButtonWeapon").GetComponent<Button>();
        ButtonWeaponOn = gameObject.transform.Find("ButtonWeaponOn").GetComponent<Image>();
        ButtonMission = gameObject.transform.Find("ButtonMission").GetComponent<Button>();
        MissionAlert = ButtonMission.gameObject.transform.Find("MissionAlert").GetComponent<Image>();
        ButtonSetting = gameObject.transform.Find("ButtonSetting").GetComponent<Button>();
        ButtonShop = gameObject.transform.Find("ButtonShop").GetComponent<Button>();

        SetMode(true);
        MissionAlert.gameObject.SetActive(false);
    }

    public void Init(List<int> missionList)
    {
        CustomDebug.log("[FooterController] Init");

        ButtonBattle.onClick.RemoveAllListeners();
        ButtonBattle.onClick.AddListener(OnBattle);
        ButtonWeapon.onClick.RemoveAllListeners();
        ButtonWeapon.onClick.AddListener(OnWeapon);
        ButtonMission.onClick.RemoveAllListeners();
        ButtonMission.onClick.AddListener(OnMission);
        ButtonSetting.onClick.RemoveAllListeners();
        ButtonSetting.onClick.AddListener(OnSetting);
        ButtonShop.onClick.RemoveAllListeners();
        ButtonShop.onClick.AddListener(OnShop);

        SetMissionAlert(missionList);
    }

    /// <summary>
    /// true = map, false = armory.
    /// </summary>
    public void SetMode(bool isMap)
    {
        ButtonBattle.gameObject.SetActive(!isMap);
        ButtonBattleOn.gameObject.SetActive(isMap);
        ButtonWeapon.gameObject.SetActive(isMap);
        ButtonWeaponOn.gameObject.SetActive(!isMap);
    }

    public void SetMissionAlert(List<int> missionList)
    {
        MissionAlert.gameObject.SetActive(missionList.Contains((int)Status.SEE));
    }

    void OnBattle()
    {
        SwitchMode(EventOnBattle);
    }

    void OnWeapon()
    {
        SwitchMode(EventOnWeapon);
    }

    void SwitchMode(UnityEvent modeEvent)
    {
        if (isDisable)
        {
            return;
        }
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);
        EventInTransition.Invoke();
        modeEvent.Invoke();
        DOVirtual.DelayedCall(TRANSITION_TIME, () => EventEndTransition.Invoke());
    }

    void OnMission()
    {
        Raise(EventOnMission);
    }

    void OnSetting()
    {
        Raise(EventOnSetting);
    }

    void OnShop()
    {
        Raise(EventOnShop);
    }

    void Raise(UnityEvent buttonEvent)
    {
        if (isDisable)
        {
            return;
        }
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);
        buttonEvent.Invoke();
    }
}

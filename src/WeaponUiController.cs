/*
 * Connects the weapon scroll and the weapon detail panel. Clicks and button presses from both
 * children pass a guard on isAnimating and isDisable and are raised again as public events.
 * Outside code updates GameData and calls the matching On method with it. That method either
 * refreshes the detail or starts an animation that blocks further requests until the scroll relays
 * its end to OnEndAnimation. Init must run first to wire the events and show the last weapon.
 */
using UnityEngine;
using UnityEngine.Events;

public class WeaponUiController : MonoBehaviour
{
    public UnityEvent EventBatSelect = new UnityEvent();
    public UnityEvent EventBatBuy = new UnityEvent();
    public UnityEvent EventBatLevelUp = new UnityEvent();
    public UnityEvent EventBatEvolution = new UnityEvent();
    public UnityEvent EventBatShop = new UnityEvent();

    private WeaponScrollController weaponScrollController;
    private WeaponDetailController weaponDetailController;
    public int selectedBatNum;
    /// <summary>
    /// True from the start of a buy, level-up, evolution or shop animation until OnEndAnimation;
    /// while it is true, every request is dropped.
    /// </summary>
    bool isAnimating;
    bool isDisable;

    void Awake()
    {
        weaponScrollController = gameObject.transform.Find("WeaponScroll").GetComponent<WeaponScrollController>();
        weaponDetailController = gameObject.transform.Find("WeaponDetail").GetComponent<WeaponDetailController>();
        isAnimating = false;
    }

    /// <summary>
    /// Every listener is cleared before it is added, so calling Init again does not double the
    /// handlers. lastBat is 1-based: a lastBat of 3 reads batList[2] and batEvolutionList[2].
    /// </summary>
    public void Init(GameData gameData)
    {
        selectedBatNum = gameData.lastBat;
        weaponScrollController.myEvent.RemoveAllListeners();
        weaponScrollController.myEvent.AddListener(BatSelect);
        weaponScrollController.SetBatState(gameData.batList, gameData.lastBat);
        weaponDetailController.EventBuy.RemoveAllListeners();
        weaponDetailController.EventBuy.AddListener(BatBuy);
        weaponDetailController.EventLevelUp.RemoveAllListeners();
        weaponDetailController.EventLevelUp.AddListener(BatLevelUp);
        weaponDetailController.EventEvolution.RemoveAllListeners();
        weaponDetailController.EventEvolution.AddListener(BatEvolution);
        weaponDetailController.EventShop.RemoveAllListeners();
        weaponDetailController.EventShop.AddListener(BatShop);
        weaponDetailController.SetBatDetail(gameData.lastBat, gameData.batList[gameData.lastBat - 1], gameData.coin, gameData.batEvolutionList[gameData.lastBat - 1]);
    }

    void BatSelect()
    {
        CustomDebug.log("[WeaponUiController] BatSelect / selectBatNum = " + weaponScrollController.selectedBatNum);
        // When a click is dropped here, the scroll has already moved its highlight and tween; only
        // selectedBatNum and the detail panel stay unchanged.
        if (isAnimating || isDisable)
        {
            return;
        }
        // OnBatSelect reads this copy, not gameData.lastBat.
        selectedBatNum = weaponScrollController.selectedBatNum;
        EventBatSelect.Invoke();
    }

    public void OnBatSelect(GameData gameData)
    {
        weaponDetailController.SetBatDetail(selectedBatNum, gameData.batList[selectedBatNum - 1], gameData.coin, gameData.batEvolutionList[selectedBatNum - 1]);
    }

    void BatBuy()
    {
        if (isAnimating || isDisable)
        {
            return;
        }
        EventBatBuy.Invoke();
    }

    public void OnBatBuy(GameData gameData)
    {
        // The flag is set before the animation starts so that requests during it are dropped. It
        // is cleared only when the scroll's EventEndAnimation reaches OnEndAnimation.
        isAnimating = true;
        weaponDetailController.SetIsAnimating(true);
        weaponScrollController.EventEndAnimation.RemoveAllListeners();
        weaponScrollController.EventEndAnimation.AddListener(OnEndAnimation);
        // The animation targets gameData.lastBat rather than selectedBatNum, so the caller must
        // have updated lastBat first.
        weaponScrollController.ShowLockOpenAnimation(gameData.lastBat);
        // Buy and shop pass false here, while level-up and evolution pass true.
        weaponDetailController.SetChangeStatus(gameData.lastBat, gameData.batList[gameData.lastBat - 1], gameData.coin, false, gameData.batEvolutionList[gameData.lastBat - 1]);
    }

    void BatLevelUp()
    {
        if (isAnimating || isDisable)
        {
            return;
        }
        EventBatLevelUp.Invoke();
    }

    public void OnBatLevelUp(GameData gameData)
    {
        isAnimating = true;
        weaponDetailController.SetIsAnimating(true);
        weaponScrollController.EventEndAnimation.RemoveAllListeners();
        weaponScrollController.EventEndAnimation.AddListener(OnEndAnimation);
        weaponScrollController.ShowLevelupAnimation(gameData.lastBat);
        weaponDetailController.SetChangeStatus(gameData.lastBat, gameData.batList[gameData.lastBat - 1], gameData.coin, true, gameData.batEvolutionList[gameData.lastBat - 1]);
    }

    void BatEvolution()
    {
        if (isAnimating || isDisable)
        {
            return;
        }
        EventBatEvolution.Invoke();
    }

    public void OnBatEvolution(GameData gameData)
    {
        isAnimating = true;
        weaponDetailController.SetIsAnimating(true);
        weaponScrollController.EventEndAnimation.RemoveAllListeners();
        weaponScrollController.EventEndAnimation.AddListener(OnEndAnimation);
        weaponScrollController.ShowEvolutionAnimation(gameData.lastBat);
        weaponDetailController.SetChangeStatus(gameData.lastBat, gameData.batList[gameData.lastBat - 1], gameData.coin, true, gameData.batEvolutionList[gameData.lastBat - 1]);
    }

    void BatShop()
    {
        if (isAnimating || isDisable)
        {
            return;
        }
        EventBatShop.Invoke();
    }

    public void OnBatShopBuy(GameData gameData)
    {
        isAnimating = true;
        weaponDetailController.SetIsAnimating(true);
        weaponScrollController.EventEndAnimation.RemoveAllListeners();
        weaponScrollController.EventEndAnimation.AddListener(OnEndAnimation);
        // A shop purchase plays the same unlock animation as BatBuy.
        weaponScrollController.ShowLockOpenAnimation(gameData.lastBat);
        weaponDetailController.SetChangeStatus(gameData.lastBat, gameData.batList[gameData.lastBat - 1], gameData.coin, false, gameData.batEvolutionList[gameData.lastBat - 1]);
    }

    void OnEndAnimation()
    {
        // Removing the listeners stops a later relay from the scroll from reaching this handler
        // until the next animation wires it again.
        weaponScrollController.EventEndAnimation.RemoveAllListeners();
        isAnimating = false;
        weaponDetailController.SetIsAnimating(false);
    }

    public void SetIsDisable(bool isDisable)
    {
        this.isDisable = isDisable;
    }

}

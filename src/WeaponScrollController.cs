/*
 * Runs a horizontal ScrollRect of twelve weapon units named Bat1 to Bat12; batList index is the
 * weapon number minus one. SetBatState marks the selected unit, wires every unit's click and jumps
 * the scroll to that weapon's entry in posList. A click re-selects, tweens the scroll to the
 * clicked weapon over 0.75 s and raises myEvent. The three Show methods start an animation on one
 * unit, keep it in currentUnit and relay its end event through EventEndAnimation.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WeaponScrollController : MonoBehaviour
{
    ScrollRect scrollRect;

    public UnityEvent myEvent = new UnityEvent();
    public UnityEvent EventEndAnimation = new UnityEvent();

    private WeaponUnitController bat1Con;
    private WeaponUnitController bat2Con;
    private WeaponUnitController bat3Con;
    private WeaponUnitController bat4Con;
    private WeaponUnitController bat5Con;
    private WeaponUnitController bat6Con;
    private WeaponUnitController bat7Con;
    private WeaponUnitController bat8Con;
    private WeaponUnitController bat9Con;
    private WeaponUnitController bat10Con;
    private WeaponUnitController bat11Con;
    private WeaponUnitController bat12Con;

    private List<WeaponUnitController> batList;

    private Tween currentTween;
    /// <summary>
    /// Holds a 1-based weapon number, set by SetBatState and by clicks; WeaponUiController reads it
    /// after myEvent.
    /// </summary>
    public int selectedBatNum;
    /// <summary>
    /// Scroll targets indexed by weapon number minus one, in ascending order as the weapons stand;
    /// keep this list in step with the layout.
    /// </summary>
    private List<float> posList = new List<float>(){0f, 0.0894f, 0.1811f, 0.2709f, 0.3631f, 0.4546f, 0.5457f, 0.6369f, 0.7272f, 0.8179f, 0.9095f, 1f};

    private WeaponUnitController currentUnit;

    void Awake()
    {
        scrollRect = gameObject.GetComponent<ScrollRect>();
        bat1Con = scrollRect.content.gameObject.transform.Find("Bat1").GetComponent<WeaponUnitController>();
        bat2Con = scrollRect.content.gameObject.transform.Find("Bat2").GetComponent<WeaponUnitController>();
        bat3Con = scrollRect.content.gameObject.transform.Find("Bat3").GetComponent<WeaponUnitController>();
        bat4Con = scrollRect.content.gameObject.transform.Find("Bat4").GetComponent<WeaponUnitController>();
        bat5Con = scrollRect.content.gameObject.transform.Find("Bat5").GetComponent<WeaponUnitController>();
        bat6Con = scrollRect.content.gameObject.transform.Find("Bat6").GetComponent<WeaponUnitController>();
        bat7Con = scrollRect.content.gameObject.transform.Find("Bat7").GetComponent<WeaponUnitController>();
        bat8Con = scrollRect.content.gameObject.transform.Find("Bat8").GetComponent<WeaponUnitController>();
        bat9Con = scrollRect.content.gameObject.transform.Find("Bat9").GetComponent<WeaponUnitController>();
        bat10Con = scrollRect.content.gameObject.transform.Find("Bat10").GetComponent<WeaponUnitController>();
        bat11Con = scrollRect.content.gameObject.transform.Find("Bat11").GetComponent<WeaponUnitController>();
        bat12Con = scrollRect.content.gameObject.transform.Find("Bat12").GetComponent<WeaponUnitController>();
        // This order must match the weapon numbers and the order of posList.
        batList = new List<WeaponUnitController>()
        {
            bat1Con,
            bat2Con,
            bat3Con,
            bat4Con,
            bat5Con,
            bat6Con,
            bat7Con,
            bat8Con,
            bat9Con,
            bat10Con,
            bat11Con,
            bat12Con
        };
    }

    public void SetBatState(List<int> batStates, int selectedBat)
    {
        selectedBatNum =selectedBat;
        int numRecords = batList.Count;
        for (int i = 0; i < numRecords; i++)
        {
            var unit = batList[i];
            // batStates needs at least twelve entries. A weapon in KEEP state is never marked
            // selected, so a selectedBat of 3 with batStates[2] equal to KEEP leaves no unit
            // selected.
            var state = batStates[i];
            // batNum is copied per iteration so that each lambda captures its own weapon number.
            int batNum = i + 1;
            if (state != (int) Status.KEEP)
            {
                var isSelected = selectedBat == batNum;
                unit.SetSelected(isSelected);
            }
            else
            {
                unit.SetSelected(false);
            }
            // Removing the old listeners first keeps repeated SetBatState calls from adding
            // duplicate handlers.
            unit.myEvent.RemoveAllListeners();
            unit.myEvent.AddListener(() =>
            {
                OnBatClick(batNum);
            });
            
        }
        CustomDebug.log("[WeaponScrollController] SetBatState selectedBat = " + selectedBat);
        // selectedBat must be between 1 and 12; for example, 5 gives 0.3631. The scroll jumps
        // there at once, without a tween.
        float posX = posList[selectedBat - 1];
        gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition = posX;
    }

    void OnBatClick(int batNum)
    {
        CustomDebug.log("[WeaponScrollController] OnBatClick batNum = " + batNum);
        selectedBatNum = batNum;
        int numRecords = batList.Count;
        int position = batNum - 1;
        for (int i = 0; i < numRecords; i++)
        {
            // Unlike SetBatState, this ignores weapon states, so a click selects any weapon.
            batList[i].SetSelected(i == position);
        }
        
        // Killing the running tween keeps two tweens from fighting over the scroll position when
        // clicks come quickly.
        if (currentTween != null)
        {
            currentTween.Kill();
        }

        float targetPos = posList[position];
        // The getter and setter fetch the ScrollRect on each access, and OutQuart slows the scroll
        // as it arrives. myEvent fires at once rather than when the tween ends.
        currentTween = DOTween.To(() => gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition, x => gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition = x, targetPos, 0.75f)
            .SetEase(Ease.OutQuart);
        myEvent.Invoke();
    }

    public void ShowLockOpenAnimation(int batNum)
    {
        // currentUnit is shared by all three Show methods, and each call replaces it. Clearing the
        // unit's end listeners leaves only this relay attached.
        currentUnit = batList[batNum - 1];
        currentUnit.EventEndAnimation.RemoveAllListeners();
        currentUnit.EventEndAnimation.AddListener(OnShowLockOpenAnimation);
        currentUnit.ShowLockOpenAnimation();
    }

    void OnShowLockOpenAnimation()
    {
        // The handler removes only itself and then relays the end. The level-up and evolution
        // handlers below follow the same pattern.
        currentUnit.EventEndAnimation.RemoveListener(OnShowLockOpenAnimation);
        EventEndAnimation.Invoke();
    }

    public void ShowLevelupAnimation(int batNum)
    {
        currentUnit = batList[batNum - 1];
        currentUnit.EventEndAnimation.RemoveAllListeners();
        currentUnit.EventEndAnimation.AddListener(OnShowLevelUpAnimation);
        currentUnit.ShowLevelUpAnimation();
    }

    void OnShowLevelUpAnimation()
    {
        currentUnit.EventEndAnimation.RemoveListener(OnShowLevelUpAnimation);
        EventEndAnimation.Invoke();
    }

    public void ShowEvolutionAnimation(int batNum)
    {
        currentUnit = batList[batNum - 1];
        currentUnit.EventEndAnimation.RemoveAllListeners();
        currentUnit.EventEndAnimation.AddListener(OnShowEvolutionAnimation);
        currentUnit.ShowEvolutionAnimation();
    }

    void OnShowEvolutionAnimation()
    {
        currentUnit.EventEndAnimation.RemoveListener(OnShowEvolutionAnimation);
        EventEndAnimation.Invoke();
    }
}

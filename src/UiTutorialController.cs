/*
 * Groups five tutorial panels, found as named children in Awake, under three step numbers so a
 * caller can show or hide a step with one call. Step 2 covers three panels. Numbers other than 1,
 * 2 or 3 match no case and do nothing.
 */
using UnityEngine;
using DG.Tweening;

public class UiTutorialController : MonoBehaviour
{
    // 親クラス追従 //
    private TutorialController Tutorial1;
    private TutorialController Tutorial2Ufo;
    private TutorialController Tutorial2Bat;
    private TutorialController Tutorial2Ball;
    private TutorialController Tutorial3;

    // Unity標準メソッド //
    private void Awake()
    {
        // Each named child must exist and carry a TutorialController, or the Show and Hide calls
        // below meet a null.
        Tutorial1 = gameObject.transform.Find("Tutorial1").GetComponent<TutorialController>();
        Tutorial2Ufo = gameObject.transform.Find("Tutorial2Ufo").GetComponent<TutorialController>();
        Tutorial2Bat = gameObject.transform.Find("Tutorial2Bat").GetComponent<TutorialController>();
        Tutorial2Ball = gameObject.transform.Find("Tutorial2Ball").GetComponent<TutorialController>();
        Tutorial3 = gameObject.transform.Find("Tutorial3").GetComponent<TutorialController>();
    }

    // パブリックメソッド //
    public void ShowTutorial(int num)
    {
        switch (num)
        {
            case 1:
                Tutorial1.Show();
                break;
            case 2:
                // ShowTutorial(2) calls Show on the Ball, Bat and Ufo panels in that order, and
                // HideTutorial(2) calls Hide on them in the same order.
                Tutorial2Ball.Show();
                Tutorial2Bat.Show();
                Tutorial2Ufo.Show();
                break;
            case 3:
                Tutorial3.Show();
                break;
        }
    }

    public void HideTutorial(int num)
    {
        switch (num)
        {
            case 1:
                Tutorial1.Hide();
                break;
            case 2:
                Tutorial2Ball.Hide();
                Tutorial2Bat.Hide();
                Tutorial2Ufo.Hide();
                break;
            case 3:
                Tutorial3.Hide();
                break;
        }
    }
}

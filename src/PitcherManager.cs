/*
 * Spawns one pitcher per stage from eleven serialized prefabs and passes animation commands to
 * that pitcher's PitcherController. SetPitcher must run first, since every other method uses the
 * instance and controller it stores. Pitching subscribes to the controller's event once and
 * re-raises it through myEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class PitcherManager : MonoBehaviour
{
    [SerializeField] GameObject pitcher1;
    [SerializeField] GameObject pitcher2;
    [SerializeField] GameObject pitcher3;

    [SerializeField] GameObject pitcher4;
    [SerializeField] GameObject pitcher5;
    [SerializeField] GameObject pitcher6;

    [SerializeField] GameObject pitcher7;
    [SerializeField] GameObject pitcher8;

    [SerializeField] GameObject pitcher9;
    [SerializeField] GameObject pitcher10;

    [SerializeField] GameObject pitcher11;

    List<GameObject> pitcherPrefabList;

    GameObject pitcher;
    PitcherController pitcherController;

    public UnityEvent myEvent = new UnityEvent();

    public void SetPitcher(int stageNum)
    {
        // Teardown runs only when both references are set; clearing listeners before Destroy drops
        // any BallThrow subscription still waiting.
        if(pitcher != null && pitcherController != null)
        {
            pitcherController.myEvent.RemoveAllListeners();
            pitcherController = null;
            Destroy(pitcher);
        }

        //インスタンス化
        pitcherPrefabList = new List<GameObject> { pitcher1, pitcher2, pitcher3, pitcher4, pitcher5, pitcher6, pitcher7, pitcher8, pitcher9, pitcher10, pitcher11 };

        // stageNum is 1-based: stage 1 picks pitcher1 and stage 11 picks pitcher11, while values
        // outside 1 to 11 throw an out-of-range exception.
        GameObject stagePitcher = pitcherPrefabList[stageNum - 1];

        pitcher = Instantiate(stagePitcher);

        pitcherController = pitcher.GetComponent<PitcherController>();
        pitcherController.stageNum = stageNum;
    }

    public void ShowPitcher()
    {
        pitcherController.ShowPitcher();
        Appear();
    }

    public void Appear()
    {
        pitcherController.Appear();
    }

    public void Idle()
    {
        pitcherController.Idle();
    }

    public void Pitching(string ballId = "")
    {
        // The subscription lasts until BallThrow fires, so each call relays one throw to myEvent.
        pitcherController.myEvent.AddListener(BallThrow);
        pitcherController.Pitching(ballId);
    }

    private void BallThrow()
    {
        // Removing itself first means each subscription forwards only the first event after
        // Pitching.
        pitcherController.myEvent.RemoveListener(BallThrow);

        myEvent.Invoke();
    }

    public void Hit()
    {
        pitcherController.Hit();
    }

    public void Damage()
    {
        pitcherController.Damage();
    }

    public void Lose()
    {
        pitcherController.Lose();
    }

    public void Strike()
    {
        pitcherController.Strike();
    }

    public void Win()
    {
        pitcherController.Win();
    }

    public void ReStart()
    {
        pitcherController.ReStart();
    }
}

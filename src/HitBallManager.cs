/*
 * Spawns a ball prefab chosen by a 1-based ID, plays its hit animation and a sound picked by the
 * animation ID, raises myEvent when the ball explodes, and destroys the ball when its animation
 * ends. SetBall must run before HitBall, because HitBall instantiates currentBallPrefab. Only the
 * latest ball and its controller are held, so a new HitBall replaces those references.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class HitBallManager : MonoBehaviour
{
    public UnityEvent myEvent = new UnityEvent();

    public GameObject ball1;
    public GameObject ball2;
    public GameObject ball3;
    public GameObject ball4;
    public GameObject ball5;
    public GameObject ball6;
    public GameObject ball7;
    public GameObject ball8;
    public GameObject ball9;
    public GameObject ball10;
    public GameObject ball11;
    public GameObject ball12;
    private List<GameObject> ballPrefabList;

    private GameObject currentBallPrefab;
    private GameObject ball;
    private HitBallController ballController;

    private bool isLastStage;

    public void SetBall(int batID, bool isLastStage = false)
    {
        ballPrefabList = new List<GameObject>()
        { ball1, ball2, ball3, ball4, ball5, ball6, ball7, ball8, ball9, ball10, ball11, ball12}; 
        // batID runs from 1 to 12, so batID 3 gives index 2, which is ball3. A value outside that
        // range throws ArgumentOutOfRangeException.
        currentBallPrefab = ballPrefabList[batID - 1];
        this.isLastStage = isLastStage;
    }

    public void HitBall(string animationID)
    {
        ball = Instantiate(currentBallPrefab);
        ballController = ball.GetComponent<HitBallController>();
        // Listeners are attached before PlayBall, so callbacks raised once playback starts are
        // caught.
        ballController.ExplotionEvent.AddListener(Explotion);
        ballController.EndEvent.AddListener(EndAnimation);
        ballController.PlayBall(animationID, isLastStage);

        // "s" plays two sounds and "p", "g" and "o" play one each. Any other ID plays no sound.
        switch (animationID)
        {
            case "s":
                {
                    SoundManager.Instance.PlaySE(SoundData.SE_GAME_BATTER_HIT_P_SP);
                    SoundManager.Instance.PlaySE(SoundData.SE_GAME_BATTER_HIT_SP);
                    break;
                }
            case "p":
                {
                    SoundManager.Instance.PlaySE(SoundData.SE_GAME_BATTER_HIT_P_SP);
                    break;
                }
            case "g":
                {
                    SoundManager.Instance.PlaySE(SoundData.SE_GAME_BATTER_HIT_G1);
                    break;
                }
            case "o":
                {
                    SoundManager.Instance.PlaySE(SoundData.SE_GAME_BATTER_HIT_G2);
                    break;
                }
        }

    }

    private void Explotion()
    {
        // Removing the listener first means a second explosion callback from the same ball does
        // not raise myEvent again.
        ballController.ExplotionEvent.RemoveListener(Explotion);
        myEvent.Invoke();
    }

    private void EndAnimation()
    {
        ballController.EndEvent.RemoveListener(EndAnimation);
        DeleteBall();
    }

    public void DeleteBall()
    {
            // With this guard, repeat calls do nothing once the ball has been cleared. Both
            // listeners are removed again here because DeleteBall can also be called from outside
            // before the animation ends.
            if (ballController != null && ball != null)
            {
                ballController.ExplotionEvent.RemoveListener(Explotion);
                ballController.EndEvent.RemoveListener(EndAnimation);
                ballController = null;
                Destroy(ball);
                ball = null;
            }

    }
}

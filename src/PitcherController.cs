/*
 * Drives an Animator-based pitcher whose public methods each play a named animation state.
 * BallThrow plays a throw sound chosen by stageNum and then fires myEvent. On stage 8, Pitching
 * picks both the animation and the sound from the ball id and stores the sound in seThrow8 for
 * BallThrow to use, so on that stage Pitching must run before BallThrow. Win reveals three sparkle
 * objects half a second apart, and ReStart stops that and hides them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class PitcherController : MonoBehaviour
{
    Animator animator;

    public UnityEvent myEvent = new UnityEvent();

    GameObject kira1;

    GameObject kira2;

    GameObject kira3;

    public int stageNum;

    List<SoundData> seThrowList;

    SoundData seThrow8;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        // GameObject.Find only returns active objects, so the kira objects must be active in the
        // scene when Awake runs.
        kira1 = GameObject.Find("kira1");
        kira2 = GameObject.Find("kira2");
        kira3 = GameObject.Find("kira3");
        kira1.SetActive(false);
        kira2.SetActive(false);
        kira3.SetActive(false);
        // Deactivating here delays Start, and so the building of seThrowList, until ShowPitcher
        // activates the object.
        gameObject.SetActive(false);
    }

    private void Start() {
        // Indexed as stageNum - 1, so stages 1 to 11 map onto these 11 entries in order.
        seThrowList = new List<SoundData>(){SoundData.SE_GAME_ENEMY_THROW_1,
                                            SoundData.SE_GAME_ENEMY_THROW_2,
                                            SoundData.SE_GAME_ENEMY_THROW_3,
                                            SoundData.SE_GAME_ENEMY_THROW_4,
                                            SoundData.SE_GAME_ENEMY_THROW_5,
                                            SoundData.SE_GAME_ENEMY_THROW_6,
                                            SoundData.SE_GAME_ENEMY_THROW_7,
                                            SoundData.SE_GAME_ENEMY_THROW_9,
                                            SoundData.SE_GAME_ENEMY_THROW_9,
                                            SoundData.SE_GAME_ENEMY_THROW_10,
                                            SoundData.SE_GAME_ENEMY_THROW_11};
    }

    public void ShowPitcher()
    {
        gameObject.SetActive(true);
    }

    public void Appear()
    {
        animator.Play("Idle");
    }

    public void Idle()
    {
        animator.Play("Form");
    }

    public void Pitching(string ballId = "")
    {
        if (stageNum != 8) {
            animator.Play("Pitching");
            return;
        }
        // An id such as "EnemyBall8_3" splits into "EnemyBall8" and "3", giving ballNum 3, the
        // animation "Pitching_Ball3" and the sound at index 2.
        var idParts = ballId.Split('_');
        int ballNum = int.Parse(idParts[1]);
        // Balls 8 to 10 reuse the animations and sounds of balls 5 to 7; for example
        // "EnemyBall8_9" sets ballNum to 6, which selects index 5.
        if(ballId == "EnemyBall8_8") {
            animator.Play("Pitching_Ball5");
            ballNum = 5;
        } else if(ballId == "EnemyBall8_9") {
            animator.Play("Pitching_Ball6");
            ballNum = 6;
        } else if(ballId == "EnemyBall8_10") {
            animator.Play("Pitching_Ball7");
            ballNum = 7;
        } else {
            animator.Play("Pitching_Ball" + idParts[1]);
        }
        seThrow8 =seThrowList[ballNum - 1];
    }

    private void BallThrow()
    {
        CustomDebug.log("[PitcherController] BallThrow");
        // On any stage other than 8, the sound comes straight from stageNum; on stage 8 it comes
        // from the last Pitching call.
        if(stageNum != 8) {
            SoundManager.Instance.PlaySE(seThrowList[stageNum - 1], 0f);
        } else {
            SoundManager.Instance.PlaySE(seThrow8, 0f);
        }
        myEvent.Invoke();
    }

    public void Hit()
    {
        animator.Play("Hit");
    }

    public void Damage()
    {
        animator.Play("Damage");
    }

    public void Lose()
    {
        animator.Play("Lose");
    }

    public void Strike()
    {
        animator.Play("Strike");
    }

    public void Win()
    {
        animator.Play("Win");
        StartCoroutine("ShowKira");
    }

	IEnumerator ShowKira()
	{
		yield return new WaitForSeconds(0.5f);
        kira1.SetActive(true);

		yield return new WaitForSeconds(0.5f);
        kira2.SetActive(true);

		yield return new WaitForSeconds(0.5f);
        kira3.SetActive(true);
	}

    public void ReStart()
    {
        // Stopping a pending ShowKira and hiding the sparkles lets a later Win show them again in
        // sequence.
        StopAllCoroutines();
        kira1.SetActive(false);
        kira2.SetActive(false);
        kira3.SetActive(false);
        Idle();
    }
}

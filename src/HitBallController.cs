/*
 * Plays one ball's animation on its own Animator and passes that animation's callbacks on as
 * UnityEvents. Each frame LateUpdate snaps the local position to whole units before drawing, and
 * OnRenderObject puts back the unrounded position afterwards, so the animation keeps its exact
 * values.
 */
using UnityEngine;
using UnityEngine.Events;

public class HitBallController : MonoBehaviour
{
    public UnityEvent ExplotionEvent = new UnityEvent();
    public UnityEvent EndEvent = new UnityEvent();
    private Animator animator;
    private Vector3 cashPosition;

    public void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void LateUpdate()
    {
        // The Animator's transform is the ball's own transform. For example, (1.6, -0.4, 2.5) is
        // drawn at (2, 0, 2), because RoundToInt rounds halves to the even integer.
        if (animator != null)
        {
            cashPosition = animator.transform.localPosition;
            animator.transform.localPosition = new Vector3(Mathf.RoundToInt(cashPosition.x),
                Mathf.RoundToInt(cashPosition.y),
                Mathf.RoundToInt(cashPosition.z));
        }
    }

    private void OnRenderObject()
    {
        if (animator != null)
        {
            animator.transform.localPosition = cashPosition;
        }
    }

    public void PlayBall(string animationID, bool isLastStage = false)
    {
        CustomDebug.log("[HitBallController] PlayBall");
        if (animator == null)
        {
            animator = gameObject.GetComponent<Animator>();
        }

        if (!isLastStage)
        {
            animator.Play(animationID);
        }
        else
        {
            // Last stage plays the state named animationID plus "_last", so for "g" it plays
            // "g_last".
            animator.Play(animationID + "_last");
        }
    }

    public void PauseBall()
    {
        // A speed of zero freezes the current pose, and nothing in this class sets the speed back.
        animator.speed = 0;
    }

    /// <summary>
    /// Raised by an animation event when the ball explodes.
    /// </summary>
    private void Explotion()
    {
        ExplotionEvent.Invoke();
    }

    private void EndAnimation()
    {
        EndEvent.Invoke();
    }
}

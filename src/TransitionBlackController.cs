/*
 * Drives a full-screen transition object through named Animator states: in, out, loading, idle and
 * two inner states. The outer calls activate the object before playing, and Hide returns it to
 * idle and deactivates it. EndAnimation fires myEvent so listeners can continue once a transition
 * has finished.
 */
using UnityEngine;
using UnityEngine.Events;

public class TransitionBlackController : MonoBehaviour { 

    public UnityEvent myEvent = new UnityEvent();

    Animator animator;

    void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
    }

    void EndAnimation()
    {
        CustomDebug.log("[TransitionBlackController] EndAnimation");

        myEvent.Invoke();
    }

    public void InTransition()
    {
        CustomDebug.log("[TransitionBlackController] InTransition");

        // Activating first also runs Awake on the first activation, which sets animator before
        // Play uses it.
        gameObject.SetActive(true);
        animator.Play("in");
    }

    public void OutTransition()
    {
        CustomDebug.log("[TransitionBlackController] OutTransition");

        gameObject.SetActive(true);
        animator.Play("out");
    }

    public void Hide()
    {
        CustomDebug.log("[TransitionBlackController] Hide");

        // Awake does not run while the object has never been active, so Hide fetches the Animator
        // itself in that case.
        if( animator == null )
        {
            animator = gameObject.GetComponent<Animator>();
        }

        animator.Play("idle");
        gameObject.SetActive(false);
    }

    public void ShowBlack()
    {
        CustomDebug.log("[TransitionBlackController] ShowBlack");
        
        gameObject.SetActive(true);
        animator.Play("loading");
    }

    public void InInnerTransition()
    {
        CustomDebug.log("[TransitionBlackController] InInnerTransition");

        // Unlike the outer transitions, this does not activate the object, so it expects the
        // object to be active already.
        animator.Play("InInner");
    }

    public void OutInnerTransition()
    {
        CustomDebug.log("[TransitionBlackController] InInnerTransition");

        animator.Play("OutInner");
    }
}

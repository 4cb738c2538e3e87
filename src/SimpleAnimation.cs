/*
 * Snaps the Animator's local position to whole units just before rendering, then puts back the
 * exact value afterwards. It also exposes myEvent for EndAnimation and a play call that restarts a
 * state from its beginning.
 */
using UnityEngine;
using UnityEngine.Events;

public class SimpleAnimation : MonoBehaviour { 

    public UnityEvent myEvent = new UnityEvent();

    Animator animator;
    Vector3 cashPosition;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void LateUpdate()
    {
        if( animator != null )
        {
            cashPosition = animator.transform.localPosition;
            animator.transform.localPosition = new Vector3(Mathf.RoundToInt(cashPosition.x), Mathf.RoundToInt(cashPosition.y), Mathf.RoundToInt(cashPosition.z));
        }
    }

    void OnRenderObject()
    {
        if (animator != null)
        {
            // Restoring the unrounded position keeps rounding from building up across frames of
            // movement.
            animator.transform.localPosition = cashPosition;
        }
    }

    void EndAnimation()
    {
        myEvent.Invoke();
    }

    public void PlayAnimation(string label)
    {
        animator.Play(label, 0, 0f);
    }
}

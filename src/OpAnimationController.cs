/*
 * Snaps an animated object to whole-unit local positions for drawing only, and gives hooks for
 * playback, an end event and fixed sound effects. LateUpdate stores the true position and writes a
 * rounded one; OnRenderObject puts the stored value back, so the Animator keeps working from
 * unrounded positions.
 */
using UnityEngine;
using UnityEngine.Events;

public class OpAnimationController : MonoBehaviour {
    public UnityEvent myEvent = new UnityEvent();

    private Animator animator;
    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private Vector3 cashPosition;

    // Pixel
    private void LateUpdate()
    {
        if (animator != null)
        {
            // Example: a position of 3.6, -1.4, 0 is drawn at 4, -1, 0 and is restored to 3.6,
            // -1.4, 0 afterwards.
            cashPosition = animator.transform.localPosition;

            animator.transform.localPosition = new Vector3(
                Mathf.RoundToInt(cashPosition.x),
                Mathf.RoundToInt(cashPosition.y),
                Mathf.RoundToInt(cashPosition.z)
            );
        }
    }

    // Pixel
    private void OnRenderObject()
    {
        if (animator != null)
        {
            animator.transform.localPosition = cashPosition;
        }
    }

    /// <summary>
    /// TitleController subscribes to myEvent to learn when the opening animation has ended.
    /// </summary>
    void EndAnimation()
    {
        myEvent.Invoke();
    }

    public void PlayAnimation(string label)
    {
        // Layer 0 and normalized time 0 restart the state from its first frame, even if it is
        // already playing.
        animator.Play(label, 0, 0);
    }

    void SeUfo()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_GAME_UFO_LIGHTUP);
    }

    void SeBomb()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_GAME_UFO_DAMAGE_SP, 0.2f);
    }

    void SeBomb2()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_GAME_BATTER_HIT_B_EXPLOSION, 0.2f);
    }

    void SeBomb3()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_GAME_UFO_DAMAGE_P, 0.2f);
    }

}

using System;
using UnityEngine;
using DG.Tweening;
using Random = System.Random;
using UnityEngine.Events;

public class UfoController : MonoBehaviour
{
    public UnityEvent myEvent = new UnityEvent();
    private Animator animator;

    private Vector3 cashPosition;

    

    void Awake()
    {
	    animator = GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    public void AppearUfo()
    {
	    animator.Play("Appear");
	    SoundManager.Instance.PlaySE(SoundData.SE_GAME_UFO_LIGHTUP, 0.0f);
    }

    private void AppearEnemy()
    {
	    
    }

    /// <summary>
    /// Raised by an animation event at the end of a clip; fires myEvent for listeners such as
    /// UfoManager.
    /// </summary>
    private void EndAnimation()
    {
	    myEvent.Invoke();
    }

    public void DestructionUfo()
    {
	    animator.Play("Destruction");
	    SoundManager.Instance.PlaySE(SoundData.SE_GAME_UFO_EXPLOSION_BEFORE, 0.0f);
    }

    /// <summary>
    /// Like EndAnimation, this is reached only through an animation event in the destruction clip.
    /// </summary>
    private void ExplosionUfo()
    {
	    SoundManager.Instance.PlaySE(SoundData.SE_GAME_UFO_EXPLOSION, 0.0f);
    }

    public void SetActiveUfo(bool isActive)
    {
	    this.gameObject.SetActive(isActive);
    }
    
    // animationのyとpositionの再生でUFOの運動がflickeringするのを抑制する.
    void LateUpdate ()
    {
	    if (animator != null)
	    {
		    // Caches the animated position so OnRenderObject can put it back after rendering; the
		    // animator keeps working from unrounded values.
		    cashPosition = animator.transform.localPosition;
		    //整数化して動かさないことで、揺れを抑制する。
		    animator.transform.localPosition = 
			    new Vector3(Mathf.RoundToInt(cashPosition.x), Mathf.RoundToInt(cashPosition.y), Mathf.RoundToInt(cashPosition.z));
	    }
    }
 
    /// <summary>
    /// Restores the unrounded position cached in LateUpdate, so rounding only affects what is drawn
    /// and never builds up from frame to frame.
    /// </summary>
    void OnRenderObject ()
    {
	    if (animator != null)
	    {
		    animator.transform.localPosition = cashPosition;
	    }
    }

    public void Damage()
    {
	    animator.Play("Damage1");
    }
    
    public void Idle()
    {
	    animator.Play("Idle");
    }
    
}

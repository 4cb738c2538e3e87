/*
 * Shows and hides a popup panel with DOTween, fading its CanvasGroup and, depending on the first
 * true flag, scaling it up or sliding it in by 15 units. Every tween uses SetUpdate(true), so it
 * runs even when Time.timeScale is 0.
 */
using UnityEngine;
using DG.Tweening;

public class TutorialController : MonoBehaviour {

	[SerializeField] private bool isCenter;
	[SerializeField] private bool isUp;
	[SerializeField] private bool isUnder;
	[SerializeField] private bool isLeft;

	private CanvasGroup cg;
	private RectTransform rc;

	/// <summary>
	/// The panel hides itself at start and stays inactive until Show is called.
	/// </summary>
	void Awake(){
		cg = gameObject.GetComponent<CanvasGroup> ();
		rc = gameObject.GetComponent<RectTransform> ();
		gameObject.SetActive (false);
	}

	public void Show () {
		gameObject.SetActive (true);
		cg.alpha = 0;
		cg.DOFade (1, 0.4f)
			.SetUpdate (true);

		// Only the first true flag in the order center, up, under, left is used; with none set the
		// panel just fades in.
		if (isCenter) {
			rc.localScale = new Vector3 (0.5f, 0.5f, 1);
			rc.DOScale (Vector3.one, 0.4f)
				.SetEase (Ease.OutBack)
				.SetUpdate (true);
		} else if (isUp) {
			// The panel starts 15 units below its current spot and moves up to it; this current
			// position is read anew on each Show.
			Vector3 defPos = rc.localPosition;
			rc.localPosition = new Vector3 (defPos.x, defPos.y - 15, defPos.z);
			rc.DOLocalMoveY (defPos.y, 0.4f)
				.SetUpdate (true);
		} else if (isUnder) {
			Vector3 defPos = rc.localPosition;
			rc.localPosition = new Vector3 (defPos.x, defPos.y + 15, defPos.z);
			rc.DOLocalMoveY (defPos.y, 0.4f)
				.SetUpdate (true);
		} else if (isLeft) {
			Vector3 defPos = rc.localPosition;
			rc.localPosition = new Vector3 (defPos.x + 15, defPos.y, defPos.z);
			rc.DOLocalMoveX (defPos.x, 0.4f)
				.SetUpdate (true);
		} 
	}

	/// <summary>
	/// The object is deactivated only after the 0.2 s fade-out ends.
	/// </summary>
	public void Hide () {
		cg.DOFade (0, 0.2f)
			.SetUpdate (true)
			.OnComplete(()=>{
				gameObject.SetActive(false);
			});
	}
}

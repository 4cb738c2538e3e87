/*
 * Sets the icon's sprite from a one-letter timing code. Each of the seven codes "p", "g", "o",
 * "t", "b", "c" and "s" picks its own serialized sprite, and any other code leaves the current
 * sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimingIconController : MonoBehaviour {

	[SerializeField] private Sprite P;
	[SerializeField] private Sprite G1;
	[SerializeField] private Sprite G2;
	[SerializeField] private Sprite B;
	[SerializeField] private Sprite X1;
	[SerializeField] private Sprite X2;
	[SerializeField] private Sprite S;

	private Image image;

	void Awake(){
		image = this.gameObject.GetComponent<Image> ();
	}

	public void SetTiming(string hitTiming){
		if (hitTiming == "p") {
			image.sprite = P;
		} else if (hitTiming == "g") {
			image.sprite = G1;
		} else if (hitTiming == "o") {
			image.sprite = G2;
		} else if (hitTiming == "t") {
			image.sprite = B;
		} else if (hitTiming == "b") {
			image.sprite = X1;
		} else if (hitTiming == "c") {
			image.sprite = X2;
		} else if (hitTiming == "s") {
			image.sprite = S;
		}
	}
}

/*
 * Shows one of two buttons for an on/off setting and turns a click on the visible one into EventOn
 * or EventOff. Each click clears its own listener, so the owner must call SetToggle again after
 * every event to re-arm the control.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class OnOffToggleController : MonoBehaviour {

	private Button ToggleOn;
	private Button ToggleOff;
	public UnityEvent EventOn = new UnityEvent();
	public UnityEvent EventOff = new UnityEvent();

	private void Awake () {
		ToggleOn = gameObject.transform.Find("ToggleOn").GetComponent<Button>();
		ToggleOff = gameObject.transform.Find("ToggleOff").GetComponent<Button>();
	}

	/// <summary>
	/// Only the visible button gets a listener; the hidden one is cleared as well.
	/// </summary>
	public void SetToggle (bool isOn) {
		if (isOn) {
			ToggleOn.gameObject.SetActive(true);
			ToggleOn.onClick.RemoveAllListeners();
			ToggleOn.onClick.AddListener(new UnityAction(OnClickOn));

			ToggleOff.gameObject.SetActive(false);
			ToggleOff.onClick.RemoveAllListeners();
		}
		else {
			ToggleOff.gameObject.SetActive(true);
			ToggleOff.onClick.RemoveAllListeners();
			ToggleOff.onClick.AddListener(new UnityAction(OnClickOff));

			ToggleOn.gameObject.SetActive(false);
			ToggleOn.onClick.RemoveAllListeners();
		}
	}

	private void OnClickOn () {
		ToggleOn.onClick.RemoveAllListeners();
		EventOn.Invoke();
	}

	private void OnClickOff () {
		ToggleOff.onClick.RemoveAllListeners();
		EventOff.Invoke();
	}
}

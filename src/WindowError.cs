/*
 * Error dialog whose OK and close buttons both run Close once Show has wired them. Close clears
 * both listeners before playing the sound and raising EventClose, so a double click raises the
 * event only once; Close can also be called directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class WindowError : MonoBehaviour {

	private Button ButtonClose;
	private Button ButtonOk;

	public UnityEvent EventClose = new UnityEvent();

	private void Awake () {
		ButtonClose = gameObject.transform.Find("ButtonClose").GetComponent<Button>();
		ButtonOk = gameObject.transform.Find("ButtonOk").GetComponent<Button>();
	}

	public void Show () {
		ButtonOk.onClick.RemoveAllListeners();
		ButtonOk.onClick.AddListener(new UnityAction(Close));

		ButtonClose.onClick.RemoveAllListeners();
		ButtonClose.onClick.AddListener(new UnityAction(Close));
	}

	public void Close () {
		ButtonOk.onClick.RemoveAllListeners();
		ButtonClose.onClick.RemoveAllListeners();

		SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);

        EventClose.Invoke();
	}
}

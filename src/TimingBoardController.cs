/*
 * Shows a row of up to 20 result icons, one per entry in a list of single-letter timing codes.
 * Awake collects the scene objects timing1 to timing20 and hides them. SetTiming then sets each
 * icon's sprite through its TimingIconController and fades it in one after another, playing the
 * sound for that code as each fade ends. When the last icon has faded in, myEvent fires so the
 * caller can go on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class TimingBoardController : MonoBehaviour {
	public UnityEvent myEvent = new UnityEvent();

	/// <summary>
	/// Index i holds the object named "timing" + (i + 1), so the list order is the display order.
	/// </summary>
	private List<GameObject> timingIconList;

	void Awake(){
		timingIconList = new List<GameObject> ();
		for (int i = 0; i < 20;i++){
			string iconName = "timing" + (i + 1);
			GameObject icon = GameObject.Find (iconName);
			icon.SetActive (false);
			timingIconList.Add (icon);
		}
	}

	public void SetTiming(List<string> timingList,bool isWin){
		// On a win the caller's list itself is padded with "c" up to 20 entries, so 12 entries
		// gain 8 and every slot is shown.
		if (isWin) {
			int subCount = 20 - timingList.Count;
			if (subCount > 0) {
				for (int i = 0;i < subCount;i++) {
					timingList.Add ("c");
				}
			}
		}

		// Each entry takes the icon at the same index, so the list may hold no more than 20
		// entries; an empty list shows nothing and never fires myEvent.
		int max = timingList.Count;
		for (int i = 0 ; i < max ; i++) {
			GameObject obj = timingIconList [i];
			TimingIconController tc = obj.GetComponent<TimingIconController> ();
			obj.SetActive (true);
			tc.SetTiming (timingList [i]);
			Image image = obj.GetComponent<Image> ();
			Color _color = image.color;
			_color.a = 0;
			image.color = _color;
			// Fades start 0.05 s apart: with 20 icons the last starts at 0.95 s and finishes at
			// 1.15 s.
			float t = i * 0.05f;
			SoundData seName = null;
			switch (timingList [i]) {
			case "s":
				seName = (SoundData.SE_UI_RESULT_SP);
				break;
			case "p":
				seName = (SoundData.SE_UI_RESULT_P);
				break;
			case "g":
				seName = (SoundData.SE_UI_RESULT_G1);
				break;
			case "o":
				seName = (SoundData.SE_UI_RESULT_G2);
				break;
			case "t":
				seName = (SoundData.SE_UI_RESULT_B);
				break;
			case "c":
				seName = (SoundData.SE_UI_RESULT_X1);
				break;
			case "b":
				seName = (SoundData.SE_UI_RESULT_X2);
				break;
			}

			// The last icon plays no sound and calls OnSet instead.
			if (i < max - 1) {
				//最後の一点以外
				image.DOFade (1, 0.2f)
					.SetDelay (t)
					.OnComplete (() => {
						//1点ごとにSE
						SoundManager.Instance.PlaySE (seName);
					});
			} else {
				//最後の一点
				image.DOFade (1, 0.2f)
					.SetDelay (0.05f * i)
					.OnComplete (OnSet);
			}


		}
	}

	private void OnSet(){
		CustomDebug.log ("[TimingBoardController] OnSet");
		myEvent.Invoke ();
	}
}

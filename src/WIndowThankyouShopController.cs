/*
 * Runs the thank-you window shown after a shop purchase. Show plays a sound, wires the close
 * button and shows the image of each item whose flag is true. It then uses the number of bought
 * items to pick one of three frame groups and to spread the shown images across fixed x positions.
 * Close clears its listener before raising EventClose, so one click raises it only once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class WIndowThankyouShopController : MonoBehaviour {
	private Button ButtonClose;

	private RectTransform Images1;
	private RectTransform Images2;
	private RectTransform Images3;

	/// <summary>
	/// Local x positions for one, two and three shown images, from left to right; all of them use
	/// the y value in cy.
	/// </summary>
	private int buy1 = 1;
	private List<int> buy2 = new List<int> { -24, 24 };
	private List<int> buy3 = new List<int> { -46, 0, 46 };

	private Image NoAd3xCoins;
	private Image ThunderBat;
	private Image LegendBat;

	public UnityEvent EventClose = new UnityEvent();

	private void Awake () {
		ButtonClose = gameObject.transform.Find("ButtonClose").GetComponent<Button>();
		Images1 = gameObject.transform.Find("Images1").GetComponent<RectTransform>();
		Images2 = gameObject.transform.Find("Images2").GetComponent<RectTransform>();
		Images3 = gameObject.transform.Find("Images3").GetComponent<RectTransform>();

		NoAd3xCoins = gameObject.transform.Find("NoAd3xCoins").GetComponent<Image>();
		ThunderBat = gameObject.transform.Find("ThunderBat").GetComponent<Image>();
		LegendBat = gameObject.transform.Find("LegendBat").GetComponent<Image>();
	}

	public void Show (bool isBuyNoAd3xCoinsNow, bool isBuyThunderBatNow, bool isBuyLegendBatNow) {
		SoundManager.Instance.PlaySE(SoundData.SE_UI_RESULT_HIGHSCORE);

		ButtonClose.onClick.RemoveAllListeners();
		ButtonClose.onClick.AddListener(new UnityAction(Close));

		int count = 0;
		if (isBuyNoAd3xCoinsNow) {
			count += 1;
		}
		if (isBuyThunderBatNow) {
			count += 1;
		}
		if (isBuyLegendBatNow) {
			count += 1;
		}

		// Apple審査対策で1つも買ってない時の暫定処理
		{
			NoAd3xCoins.gameObject.SetActive(isBuyNoAd3xCoinsNow);
			ThunderBat.gameObject.SetActive(isBuyThunderBatNow);
			LegendBat.gameObject.SetActive(isBuyLegendBatNow);
		}

        float cy = -13.5f;
		// A count of 0 falls through to default, so no positions change and the frame groups keep
		// whatever visibility they already had.
		switch (count) {
			case 1:
				Images1.gameObject.SetActive(true);
				Images2.gameObject.SetActive(false);
				Images3.gameObject.SetActive(false);
				// All three images go to the same spot because only the bought one is visible.
				Vector3 solo = new Vector3(buy1, cy, 0f);
				NoAd3xCoins.gameObject.transform.localPosition = solo;
				ThunderBat.gameObject.transform.localPosition = solo;
				LegendBat.gameObject.transform.localPosition = solo;
				break;
			case 2:
				Images1.gameObject.SetActive(false);
				Images2.gameObject.SetActive(true);
				Images3.gameObject.SetActive(false);
				Vector3 leftOfTwo = new Vector3(buy2[0], cy, 0f);
				Vector3 rightOfTwo = new Vector3(buy2[1], cy, 0f);
				// If NoAd3xCoins was bought, it takes the left slot and the other bought item the
				// right; both remaining images are moved right because the hidden one does not
				// show. Otherwise the pair must be ThunderBat on the left and LegendBat on the
				// right.
				if (isBuyNoAd3xCoinsNow) {
					NoAd3xCoins.gameObject.transform.localPosition = leftOfTwo;
					ThunderBat.gameObject.transform.localPosition = rightOfTwo;
					LegendBat.gameObject.transform.localPosition = rightOfTwo;
				}
				else {
					ThunderBat.gameObject.transform.localPosition = leftOfTwo;
					LegendBat.gameObject.transform.localPosition = rightOfTwo;
				}
				break;
			case 3:
				Images1.gameObject.SetActive(false);
				Images2.gameObject.SetActive(false);
				Images3.gameObject.SetActive(true);
				Vector3 leftOfThree = new Vector3(buy3[0], cy, 0f);
				Vector3 middleOfThree = new Vector3(buy3[1], cy, 0f);
				Vector3 rightOfThree = new Vector3(buy3[2], cy, 0f);
				NoAd3xCoins.gameObject.transform.localPosition = leftOfThree;
				ThunderBat.gameObject.transform.localPosition = middleOfThree;
				LegendBat.gameObject.transform.localPosition = rightOfThree;
				break;
			default:
				break;
		}
	}

	private void Close () {
		ButtonClose.onClick.RemoveAllListeners();

		SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);

		EventClose.Invoke();
	}
}

/*
 * Shows an integer score with up to eight digit sprites and two comma images under this object.
 * Awake looks up the child objects by name and caches their components, so it must run before
 * SetScore. SetScore gets the digit count from Digit once, then works from the ten-millions place
 * down. Each place is what remains after subtracting all higher places, divided by that place's
 * power of ten. A digit or comma is shown only when the digit count reaches its place, and only
 * shown digits get a new value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws a score of up to eight digits with thousand and million commas, hiding leading digits and
/// commas that are not needed.
/// </summary>
public class HighScoreNum : MonoBehaviour {
	private NumberController HighScoreNum1;
	private NumberController HighScoreNum10;
	private NumberController HighScoreNum100;

	private Image HighScoreNumComma1t;
	private NumberController HighScoreNum1t;
	private NumberController HighScoreNum10t;
	private NumberController HighScoreNum100t;

	private Image HighScoreNumComma1m;
	private NumberController HighScoreNum1m;
	private NumberController HighScoreNum10m;


	private void Awake () {
		// 一番下の位
		HighScoreNum1 = gameObject.transform.Find("ScoreNum1").GetComponent<NumberController>();
		HighScoreNum10 = gameObject.transform.Find("ScoreNum10").GetComponent<NumberController>();
		HighScoreNum100 = gameObject.transform.Find("ScoreNum100").GetComponent<NumberController>();

		// 千の位
		HighScoreNumComma1t = gameObject.transform.Find("ScoreComma1").GetComponent<Image>();
		HighScoreNum1t = gameObject.transform.Find("ScoreNum1000").GetComponent<NumberController>();
		HighScoreNum10t = gameObject.transform.Find("ScoreNum10000").GetComponent<NumberController>();
		HighScoreNum100t = gameObject.transform.Find("ScoreNum100000").GetComponent<NumberController>();

		// 百万の位
		HighScoreNumComma1m = gameObject.transform.Find("ScoreComma2").GetComponent<Image>();
		HighScoreNum1m = gameObject.transform.Find("ScoreNum1000000").GetComponent<NumberController>();
		HighScoreNum10m = gameObject.transform.Find("ScoreNum10000000").GetComponent<NumberController>();
	}

	/// <summary>
	/// Each step removes the digits above it, e.g. 1234567: 1m = 1, 100t = 2, 10t = 3, 1t = 4, 100
	/// = 5, 10 = 6, 1 = 7, with both commas shown.
	/// </summary>
	public void SetScore (int cNum) {
		int digit = Digit(cNum);

		// 1000万の位
		int num10m = Mathf.FloorToInt(cNum / 10000000);
		HighScoreNum10m.gameObject.SetActive(8 <= digit);
		// activeInHierarchy is also false when a parent is inactive, so in that case the digit
		// keeps its old value.
		if (HighScoreNum10m.gameObject.activeInHierarchy) {
			HighScoreNum10m.SetNum(num10m, false);
		}

		// 100万の位
		int num1m = Mathf.FloorToInt((cNum - (num10m * 10000000)) / 1000000);
		HighScoreNum1m.gameObject.SetActive(7 <= digit);
		// Commas follow the digit count, so 999 shows no comma and 1000 shows the first one.
		HighScoreNumComma1m.gameObject.SetActive(7 <= digit);
		if (HighScoreNum1m.gameObject.activeInHierarchy) {
			HighScoreNum1m.SetNum(num1m, false);
		}

		// 10万の位
		int num100t = Mathf.FloorToInt((cNum - (num10m * 10000000) - (num1m * 1000000)) / 100000);
		HighScoreNum100t.gameObject.SetActive(6 <= digit);
		if (HighScoreNum100t.gameObject.activeInHierarchy) {
			HighScoreNum100t.SetNum(num100t, false);
		}

		// 1万の位
		int num10t = Mathf.FloorToInt((cNum - (num10m * 10000000) - (num1m * 1000000) - (num100t * 100000)) / 10000);
		HighScoreNum10t.gameObject.SetActive(5 <= digit);
		if (HighScoreNum10t.gameObject.activeInHierarchy) {
			HighScoreNum10t.SetNum(num10t, false);
		}

		// 1000の位
		int num1t = Mathf.FloorToInt((cNum - (num10m * 10000000) - (num1m * 1000000) - (num100t * 100000) - (num10t * 10000)) / 1000);
		HighScoreNum1t.gameObject.SetActive(4 <= digit);
		HighScoreNumComma1t.gameObject.SetActive(4 <= digit);
		if (HighScoreNum1t.gameObject.activeInHierarchy) {
			HighScoreNum1t.SetNum(num1t, false);
		}

		// 100の位
		int num100 = Mathf.FloorToInt((cNum - (num10m * 10000000) - (num1m * 1000000) - (num100t * 100000) - (num10t * 10000) - (num1t * 1000)) / 100);
		HighScoreNum100.gameObject.SetActive(3 <= digit);
		if (HighScoreNum100.gameObject.activeInHierarchy) {
			HighScoreNum100.SetNum(num100, false);
		}

		// 10の位
		int num10 = Mathf.FloorToInt((cNum - (num10m * 10000000) - (num1m * 1000000) - (num100t * 100000) - (num10t * 10000) - (num1t * 1000) - (num100 * 100)) / 10);
		HighScoreNum10.gameObject.SetActive(2 <= digit);
		if (HighScoreNum10.gameObject.activeInHierarchy) {
			HighScoreNum10.SetNum(num10, false);
		}

		// 1の位
		int num = cNum - (num10m * 10000000) - (num1m * 1000000) - (num100t * 100000) - (num10t * 10000) - (num1t * 1000) - (num100 * 100) - (num10 * 10);
		// The ones place is always shown, so a score of 0 still draws a single 0.
		HighScoreNum1.gameObject.SetActive(true);
		HighScoreNum1.SetNum(num, false);
	}

	/// <summary>
	/// For a positive number, Log10 truncated plus 1 is the digit count: 1000 gives 3, plus 1 = 4.
	/// Zero has no logarithm, so it is counted as one digit.
	/// </summary>
	private int Digit (int num) {
		if (num != 0) {
			return (int)System.Math.Log10(num) + 1;
		}

		return 1;
	}
}

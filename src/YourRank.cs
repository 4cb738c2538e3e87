/*
 * Shows the player's own ranking row: nickname, rank, high score and a rename button. SetYourRank
 * fills the fields and arms the button. A click clears the listener and raises EventRename, while
 * OnHide clears it without raising anything. The rank is drawn by five digit objects filled from
 * the RankNum10000 slot downward, so the leading digit always sits there and the unused slots at
 * the other end are hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class YourRank : MonoBehaviour {
	private Text NameValue;
	private Button ButtonRename;

	private NumberController num1Con;
	private NumberController num10Con;
	private NumberController num100Con;
	private NumberController num1000Con;
	private NumberController num10000Con;

	private HighScoreNum highScoreNum;

	public UnityEvent EventRename = new UnityEvent();

	private void Awake() {
		NameValue = gameObject.transform.Find("NameValue").GetComponent<Text>();
		ButtonRename = gameObject.transform.Find("ButtonRename").GetComponent<Button>();

		num1Con = gameObject.transform.Find("RankNum1").GetComponent<NumberController>();
		num10Con = gameObject.transform.Find("RankNum10").GetComponent<NumberController>();
		num100Con = gameObject.transform.Find("RankNum100").GetComponent<NumberController>();
		num1000Con = gameObject.transform.Find("RankNum1000").GetComponent<NumberController>();
		num10000Con = gameObject.transform.Find("RankNum10000").GetComponent<NumberController>();

		highScoreNum = gameObject.transform.Find("ScoreFrame").GetComponent<HighScoreNum>();
	}

	public void SetYourRank(string nickName, int rankNum, int scoreNum) {

		NameValue.text = nickName;

        // Capped at five digits, the most the five slots can show; 123456 is shown as 99999.
        int rankNumDefault = rankNum > 99999 ? 99999 : rankNum;
		SetNum(rankNumDefault);

        highScoreNum.SetScore(scoreNum);

        ButtonRename.onClick.RemoveAllListeners();
        ButtonRename.onClick.AddListener(new UnityAction(OnRename));
	}

	/// <summary>
	/// Clearing first stops a second tap from raising EventRename again until SetYourRank re-arms
	/// the button.
	/// </summary>
	private void OnRename () {
        ButtonRename.onClick.RemoveAllListeners();
		EventRename.Invoke();
	}

	public void OnHide () {
		ButtonRename.onClick.RemoveAllListeners();
	}

	/// <summary>
	/// Example: 345 has 3 digits, so RankNum10000 gets 3, RankNum1000 gets 4 and RankNum100 gets 5,
	/// while RankNum10 and RankNum1 are hidden. The slot names do not match the place of the digit
	/// each one shows.
	/// </summary>
	private void SetNum (int currentNum) {
		int digit = Digit(currentNum);
		// 1の位
		if (digit == 1) {
			num1Con.gameObject.SetActive(false);
			num10Con.gameObject.SetActive(false);
			num100Con.gameObject.SetActive(false);
			num1000Con.gameObject.SetActive(false);
			num10000Con.gameObject.SetActive(true);
			num10000Con.SetNum(currentNum);

		}
		else if (digit == 2) {
			num1Con.gameObject.SetActive(false);
			num10Con.gameObject.SetActive(false);
			num100Con.gameObject.SetActive(false);
			num1000Con.gameObject.SetActive(true);

			int num10 = Mathf.FloorToInt(currentNum / 10);
			int num1 = currentNum - (num10 * 10);

			num10000Con.gameObject.SetActive(true);
			num10000Con.SetNum(num10);
			num1000Con.SetNum(num1);
		}
		else if (digit == 3) {
			num1Con.gameObject.SetActive(false);
			num10Con.gameObject.SetActive(false);
			num100Con.gameObject.SetActive(true);
			num1000Con.gameObject.SetActive(true);

			int num100 = Mathf.FloorToInt(currentNum / 100);
			int num10 = Mathf.FloorToInt((currentNum - (num100 * 100)) / 10);
			int num1 = currentNum - (num100 * 100) - (num10 * 10);

			num10000Con.gameObject.SetActive(true);
			num10000Con.SetNum(num100);
			num1000Con.SetNum(num10);
			num100Con.SetNum(num1);

		}
		else if (digit == 4) {
			num1Con.gameObject.SetActive(false);
			num10Con.gameObject.SetActive(true);
			num100Con.gameObject.SetActive(true);
			num1000Con.gameObject.SetActive(true);

			int num1000 = Mathf.FloorToInt(currentNum / 1000);
			int num100 = Mathf.FloorToInt((currentNum - (num1000 * 1000)) / 100);
			int num10 = Mathf.FloorToInt((currentNum - (num1000 * 1000) - (num100 * 100)) / 10);
			int num1 = currentNum - (num1000 * 1000) - (num100 * 100) - (num10 * 10);

			num10000Con.gameObject.SetActive(true);
			num10000Con.SetNum(num1000);
			num1000Con.SetNum(num100);
			num100Con.SetNum(num10);
			num10Con.SetNum(num1);
		}
		else if (digit == 5) {
			num1Con.gameObject.SetActive(true);
			num10Con.gameObject.SetActive(true);
			num100Con.gameObject.SetActive(true);
			num1000Con.gameObject.SetActive(true);

			// Each place is found by subtracting the higher places and dividing. All operands are
			// int, so the division already truncates before FloorToInt.
			int num10000 = Mathf.FloorToInt(currentNum / 10000);
			int num1000 = Mathf.FloorToInt((currentNum - (num10000 * 10000)) / 1000);
			int num100 = Mathf.FloorToInt((currentNum - (num10000 * 10000) - (num1000 * 1000)) / 100);
			int num10 = Mathf.FloorToInt((currentNum - (num10000 * 10000) - (num1000 * 1000) - (num100 * 100)) / 10);
			int num1 = currentNum - (num10000 * 10000) - (num1000 * 1000) - (num100 * 100) - (num10 * 10);

			num10000Con.gameObject.SetActive(true);
			num10000Con.SetNum(num10000);
			num1000Con.SetNum(num1000);
			num100Con.SetNum(num100);
			num10Con.SetNum(num10);
			num1Con.SetNum(num1);
		}
	}

	/// <summary>
	/// The same digit count as in the mission row: Log10 truncated, plus 1, with 0 counted as one
	/// digit so that it is still drawn.
	/// </summary>
	private int Digit (int num) {
		if (num != 0) {
			return (int)Mathf.Log10(num) + 1;
		}

		return 1;
	}
}

/*
 * Shows one ranking row: Awake caches the NickName text and the HighScoreNum under ScoreFrame, and
 * SetRank writes the name and passes the score on.
 */
using UnityEngine.UI;
using UnityEngine;

public class RankingScrollUnit : MonoBehaviour {
	private Text NickName;
	private HighScoreNum highScoreNum;

	private void Awake() {
		NickName = gameObject.transform.Find("NickName").GetComponent<Text>();
		highScoreNum = gameObject.transform.Find("ScoreFrame").GetComponent<HighScoreNum>();
	}

	public void SetRank(string nName, int scoreNum) {
		NickName.text = nName;
        highScoreNum.SetScore(scoreNum);
	}
}

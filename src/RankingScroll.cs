/*
 * Fills a fixed ranking list of twenty rows. Awake caches the units named Rank1Unit to Rank20Unit
 * under Content, and SetRanking writes entry i into row i.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankingScroll : MonoBehaviour {
	[SerializeField] private GameObject Content;

	private List<RankingScrollUnit> UnitList;

	private void Awake () {
		UnitList = new List<RankingScrollUnit>();

		for (int i = 0; i < 20; i++) {
			int num = i + 1;
			string unitName = "Rank" + num + "Unit";

			RankingScrollUnit Unit = Content.gameObject.transform.Find(unitName).GetComponent<RankingScrollUnit>();
			UnitList.Add(Unit);
		}
	}

	public void SetRanking (List<RankingData> rankDataList) {
        CustomDebug.log("[RankingScroll] SetRanking / rankDataList = " + rankDataList);
		int len = rankDataList.Count;
		CustomDebug.log("len = " + len);
		for (int i = 0; i < 20; i++) {
			RankingScrollUnit Unit = UnitList[i];
			// Entries past the twentieth are ignored, and rows without an entry are blanked with
			// an empty name and score 0. A null list fails at Count.
			if(len > i){
				RankingData data = rankDataList[i];

				string nName = data.nickName;
				int scoreNum = data.scoreNum;
				CustomDebug.log("[RankingScroll] " + i + "位 / nName = " + nName + " / scoreNum = " + scoreNum);
				Unit.SetRank(nName, scoreNum);
			}else{
				// 無いデータはブランクにする
				Unit.SetRank("", 0);
			}
		}
	}
}

/*
 * Fills in a result panel with a high score drawn as separate digit sprites and two mission star
 * indicators, and slides those parts in when shown. Awake finds each child by name and records its
 * layout position. SetMissionAndScore writes the score and stars and wires the ranking button.
 * Show and ShowAnimation both depend on the recorded positions: Show snaps everything back to
 * them, and ShowAnimation starts each part offset and tweens it home. Pressing the ranking button
 * plays a click sound and raises EventRanking for whoever subscribed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class MissionRevengeController : MonoBehaviour
{
    private Image HighScoreLabal;
    private Image HighScore;

    private NumberController HighScoreNum1;
    private NumberController HighScoreNum10;
    private NumberController HighScoreNum100;

    // サウザンド
    private Image HighScoreNumComma1t;
    private NumberController HighScoreNum1t;
    private NumberController HighScoreNum10t;
    private NumberController HighScoreNum100t;

    // ミリオン
    private Image HighScoreNumComma1m;
    private NumberController HighScoreNum1m;
    private NumberController HighScoreNum10m;

    private Button ButtonRanking;
    /// <summary>
    /// Raised by OnRanking after the click sound; this class only invokes it, and listeners are
    /// attached from outside.
    /// </summary>
    public UnityEvent EventRanking = new UnityEvent();
    
    private MissionViewController mission1Con;
    private MissionViewController mission2Con;
    private List<MissionViewController> missionConList;

    /// <summary>
    /// Layout positions captured once in Awake. Show restores them and ShowAnimation uses them as
    /// tween targets, so they must be read before any animation has moved the parts.
    /// </summary>
    private Vector3 labelPos;
    private Vector3 scorePos;
    private Vector3 buttonPos;
    private Vector3 m1Pos;
    private Vector3 m2Pos;

    private void Awake(){
        // Find looks for children by these exact names; a renamed or missing child returns null
        // and the GetComponent call then throws.
        HighScoreLabal = gameObject.transform.Find("HighScoreLabel").GetComponent<Image>();
        HighScore = gameObject.transform.Find("HighScore").GetComponent<Image>();
        // The digit and comma objects are looked up under HighScore, not directly under this
        // object.
        HighScoreNum1 = HighScore.gameObject.transform.Find("HighScoreNum1").GetComponent<NumberController>();
        HighScoreNum10 = HighScore.gameObject.transform.Find("HighScoreNum10").GetComponent<NumberController>();
        HighScoreNum100 = HighScore.gameObject.transform.Find("HighScoreNum100").GetComponent<NumberController>();
        HighScoreNumComma1t = HighScore.gameObject.transform.Find("HighScoreNumComma1t").GetComponent<Image>();
        HighScoreNum1t = HighScore.gameObject.transform.Find("HighScoreNum1t").GetComponent<NumberController>();
        HighScoreNum10t = HighScore.gameObject.transform.Find("HighScoreNum10t").GetComponent<NumberController>();
        HighScoreNum100t = HighScore.gameObject.transform.Find("HighScoreNum100t").GetComponent<NumberController>();
        HighScoreNumComma1m = HighScore.gameObject.transform.Find("HighScoreNumComma1m").GetComponent<Image>();
        HighScoreNum1m = HighScore.gameObject.transform.Find("HighScoreNum1m").GetComponent<NumberController>();
        HighScoreNum10m = HighScore.gameObject.transform.Find("HighScoreNum10m").GetComponent<NumberController>();

        ButtonRanking = gameObject.transform.Find("ButtonRanking").GetComponent<Button>();

        mission1Con = gameObject.transform.Find("MissionRevenge1").GetComponent<MissionViewController>();
        mission2Con = gameObject.transform.Find("MissionRevenge2").GetComponent<MissionViewController>();
        missionConList = new List<MissionViewController>{mission1Con,mission2Con};
        
        labelPos = HighScoreLabal.gameObject.transform.localPosition;
        scorePos = HighScore.gameObject.transform.localPosition;
        buttonPos =ButtonRanking.gameObject.transform.localPosition;
        m1Pos = mission1Con.gameObject.transform.localPosition;
        m2Pos = mission2Con.gameObject.transform.localPosition;
    }

    /// <summary>
    /// Expects missionClearList to hold at least two entries; only the first two are read, and a
    /// value of 1 shows that mission's star as cleared.
    /// </summary>
    public void SetMissionAndScore(int scoreNum, List<int> missionClearList){
        CustomDebug.log($"[MissionRevengeController] SetMissionAndScore / scoreNum = {scoreNum}");

        // スコア
        SetScore(scoreNum);

        // ミッション
        for(int i = 0; i < 2; i++){
            var clearNum = missionClearList[i];
            missionConList[i].SetStar(clearNum);
        }

        // ランキング
        ButtonRanking.onClick.RemoveAllListeners();
        ButtonRanking.onClick.AddListener(OnRanking);
    }

    public void Show(){
        // After activating, the parts are put back at their Awake positions, clearing any 15-unit
        // offset left by ShowAnimation.
        this.gameObject.SetActive(true);

        // 元の位置に戻す
        HighScoreLabal.gameObject.transform.localPosition = labelPos;
        HighScore.gameObject.transform.localPosition = scorePos;
        ButtonRanking.gameObject.transform.localPosition = buttonPos;
        mission1Con.gameObject.transform.localPosition = m1Pos;
        mission2Con.gameObject.transform.localPosition = m2Pos;
    }

    public void Hide(){
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// アニメーション
    /// </summary>
    public void ShowAnimation(){
        // Needs a CanvasGroup on this object. The panel starts fully transparent and fades in over
        // 0.5 s. Each part is placed 15 units right of its recorded position and slides back in
        // 0.2 s: the label, score and button after 0.1 s, then the two missions after 0.15 s and
        // 0.2 s, so they arrive in turn. The object is not activated here.
        CanvasGroup cg = this.gameObject.GetComponent<CanvasGroup>();
        cg.alpha = 0f;
        cg.DOFade(1f,0.5f);
        HighScoreLabal.gameObject.transform.localPosition = new Vector3(labelPos.x + 15f, labelPos.y, labelPos.z);
        HighScoreLabal.gameObject.transform.DOLocalMoveX(labelPos.x, 0.2f).SetDelay(0.1f);
        HighScore.gameObject.transform.localPosition = new Vector3(scorePos.x + 15f, scorePos.y, scorePos.z);
        HighScore.gameObject.transform.DOLocalMoveX(scorePos.x, 0.2f).SetDelay(0.1f);
        ButtonRanking.gameObject.transform.localPosition = new Vector3(buttonPos.x + 15f, buttonPos.y, buttonPos.z);
        ButtonRanking.gameObject.transform.DOLocalMoveX(buttonPos.x, 0.2f).SetDelay(0.1f);
        mission1Con.gameObject.transform.localPosition = new Vector3(m1Pos.x + 15f, m1Pos.y, m1Pos.z);
        mission1Con.gameObject.transform.DOLocalMoveX(m1Pos.x, 0.2f).SetDelay(0.15f);
        mission2Con.gameObject.transform.localPosition = new Vector3(m2Pos.x + 15f, m2Pos.y, m2Pos.z);
        mission2Con.gameObject.transform.DOLocalMoveX(m2Pos.x, 0.2f).SetDelay(0.2f);
    }
    
    private void OnRanking(){
        CustomDebug.log($"[MissionRevengeController] OnRanking");
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);
        EventRanking.Invoke();
    }

    /// <summary>
    /// Splits cNum into eight decimal places by subtracting the higher places and dividing, and
    /// shows only the slots the number's length needs. Example: 12345 has 5 digits, so the 10m, 1m
    /// and 100t slots and the 1m comma are hidden, n4..n8 come out as 1, 2, 3, 4, 5, and the 1t
    /// comma is shown, drawing 12,345.
    /// </summary>
    private void SetScore(int cNum){
        int numDigit = Digit(cNum);

        // 千万の位
        int n1 = Mathf.FloorToInt(cNum / 10000000);
        HighScoreNum10m.gameObject.SetActive((numDigit >= 8));
        // activeInHierarchy is also false while this panel or HighScore is inactive, so in that
        // case the slot is enabled but its digit is not rewritten.
        if(HighScoreNum10m.gameObject.activeInHierarchy){ HighScoreNum10m.SetNum(n1, false); }

        // 百万の位
        int n2 = Mathf.FloorToInt((cNum - n1 * 10000000) / 1000000 );
        HighScoreNum1m.gameObject.SetActive((numDigit >= 7));
        // The comma appears together with the millions digit, that is from seven digits up.
        HighScoreNumComma1m.gameObject.SetActive((numDigit >= 7));
        if(HighScoreNum1m.gameObject.activeInHierarchy){ HighScoreNum1m.SetNum(n2, false); }

        // 十万の位
        int n3 = Mathf.FloorToInt((cNum - n1 * 10000000 - n2 * 1000000) / 100000);
        HighScoreNum100t.gameObject.SetActive((numDigit >= 6));
        if(HighScoreNum100t.gameObject.activeInHierarchy){ HighScoreNum100t.SetNum(n3, false); }

        // 一万の位
        int n4 = Mathf.FloorToInt((cNum - n1 * 10000000 - n2 * 1000000 - n3 * 100000) / 10000 );
        HighScoreNum10t.gameObject.SetActive((numDigit >= 5));
        if(HighScoreNum10t.gameObject.activeInHierarchy){ HighScoreNum10t.SetNum(n4, false); }

        // 千の位
        int n5 = Mathf.FloorToInt((cNum - n1 * 10000000 - n2 * 1000000 - n3 * 100000 - n4 * 10000) / 1000 );
        HighScoreNum1t.gameObject.SetActive((numDigit >= 4));
        HighScoreNumComma1t.gameObject.SetActive((numDigit >= 4));
        if(HighScoreNum1t.gameObject.activeInHierarchy){ HighScoreNum1t.SetNum(n5, false); }

        // 百の位
        int n6 = Mathf.FloorToInt((cNum - n1 * 10000000 - n2 * 1000000 - n3 * 100000 - n4 * 10000 - n5 * 1000) / 100 );
        HighScoreNum100.gameObject.SetActive((numDigit >= 3));
        if(HighScoreNum100.gameObject.activeInHierarchy){ HighScoreNum100.SetNum(n6, false); }

        // 十の位
        int n7 = Mathf.FloorToInt((cNum - n1 * 10000000 - n2 * 1000000 - n3 * 100000 - n4 * 10000 - n5 * 1000 - n6 * 100) / 10 );
        HighScoreNum10.gameObject.SetActive((numDigit >= 2));
        if(HighScoreNum10.gameObject.activeInHierarchy){ HighScoreNum10.SetNum(n7, false); }

        // 一の位
        int n8 = cNum - n1 * 10000000 - n2 * 1000000 - n3 * 100000 - n4 * 10000 - n5 * 1000 - n6 * 100 - n7 * 10;
        // The ones slot is always shown, so a score of 0 draws a single 0.
        HighScoreNum1.gameObject.SetActive(true);
        HighScoreNum1.SetNum(n8, false);
    }

    /// <summary>
    /// 桁数を取得する
    /// </summary>
    private int Digit (int num) {
        // Log10(0) is negative infinity, so zero is handled apart and counted as one digit.
        if (num == 0) {
            return 1;
        }
        else {
            // Log10 gives the digit count minus one plus a fraction: 999 gives 2.999..., truncated
            // to 2, plus 1 is 3; 1000 gives 3, plus 1 is 4.
            return (int)(Mathf.Log10(num)) + 1;
        }
    }

}

/*
 * Drives one mission row of a scroll list. The owner passes state, star count and reward through
 * SetMissionUnitParameter. Start reads those fields to pick the frame sprite, draw the star count,
 * fill the incentive and show either the disabled button, the get button or the done label. A
 * click on the get button raises EventOnGetClick, and GetDone then switches the row to its
 * finished look.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MissionScrollUnitController : MonoBehaviour {
	[SerializeField] private Sprite FrameGet;
	[SerializeField] private Sprite FrameYet;
	[SerializeField] private Sprite FrameDone;

	/// <summary>
	/// Built in Start in the order Yet, Get, Done and indexed directly by state, so a state outside
	/// 0 to 2 makes that lookup throw.
	/// </summary>
	private List<Sprite> FrameSpriteList;
	private Image StarNum100;
	private NumberController StarNum10;
	private NumberController StarNum1;

	private MissionIncentiveController Incentive;
	private Button ButtonGet;
	private Image DoneLabel;
	private Image ButtonGetDisable;

	/// <summary>
	/// Local x positions for the digit objects, chosen by digit count: x1 for a single digit; in
	/// the two- and three-digit lists, index 0 is for the ones and index 1 for the tens.
	/// </summary>
	private float x1 = -60.5f;
	private List<float> x2List = new List<float>() { -52.5f, -60.5f };
	private List<float> x3List = new List<float>() { -48.5f, -56.5f };

	private int state;
	private int starNum;
	private string incentiveType;
	private int incentiveValue;

	public UnityEvent EventOnGetClick = new UnityEvent();

	private void Awake () {
		StarNum1 = gameObject.transform.Find("StarNum1").GetComponent<NumberController>();
		StarNum10 = gameObject.transform.Find("StarNum10").GetComponent<NumberController>();
		StarNum100 = gameObject.transform.Find("StarNum100").GetComponent<Image>();

		Incentive = gameObject.transform.Find("Incentive").GetComponent<MissionIncentiveController>();
		ButtonGet = gameObject.transform.Find("ButtonGet").GetComponent<Button>();
		DoneLabel = gameObject.transform.Find("DoneLabel").GetComponent<Image>();
		ButtonGetDisable = gameObject.transform.Find("ButtonGetDisable").GetComponent<Image>();
	}

	/// <summary>
	/// Only stores the values, which take effect in Start. It has to run before Start does, or
	/// Start sees state 0, starNum 0 and a null incentive type.
	/// </summary>
	public void SetMissionUnitParameter(int sState, int sStarNum, string sIncentivetype, int sIncentiveValue) {
		state = sState;
		starNum = sStarNum;
		incentiveType = sIncentivetype;
		incentiveValue = sIncentiveValue;
	}

	void Start () {
		Image FrameImage = gameObject.GetComponent<Image>();
		FrameSpriteList = new List<Sprite> { FrameYet, FrameGet, FrameDone };
		FrameImage.sprite = FrameSpriteList[state];


		SetNum(starNum);

		Incentive.SetIncentive(incentiveType, incentiveValue);

		// Cleared first so that only the GET branch leaves a listener. A state matching none of
		// the branches also leaves the three controls' visibility unchanged.
		ButtonGet.onClick.RemoveAllListeners();
		if (state == ((int)FenteniaDefine.MissionStatus.YET)) {
			// Get前
			ButtonGet.gameObject.SetActive(false);
			DoneLabel.gameObject.SetActive(false);
			ButtonGetDisable.gameObject.SetActive(true);
		}
		else if (state == ((int)FenteniaDefine.MissionStatus.GET)) {
			// Get後
			ButtonGet.gameObject.SetActive(true);
			DoneLabel.gameObject.SetActive(false);
			ButtonGetDisable.gameObject.SetActive(false);
			ButtonGet.onClick.AddListener(new UnityAction(OnGetClick));
		}
		else if (state == ((int)FenteniaDefine.MissionStatus.DONE)) {
			// 取得済
			ButtonGet.gameObject.SetActive(false);
			DoneLabel.gameObject.SetActive(true);
			ButtonGetDisable.gameObject.SetActive(false);
		}
	}

	private void OnGetClick () {
		// Removed before the event is raised, so a second tap cannot raise EventOnGetClick twice;
		// the button stays visible until GetDone hides it.
		ButtonGet.onClick.RemoveAllListeners();
		SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);

		EventOnGetClick.Invoke();
	}

	public void GetDone () {
		gameObject.GetComponent<Image>().sprite = FrameDone;
		ButtonGet.onClick.RemoveAllListeners();
		ButtonGet.gameObject.SetActive(false);
		DoneLabel.gameObject.SetActive(true);
		ButtonGetDisable.gameObject.SetActive(false);
	}

	private void SetNum (int cNum) {
		// Example: 57 gives digit 2, num100 0, num10 5 and num1 7. The hundreds object is only
		// shown or hidden and is given no digit value.
		int digit = Digit(cNum);

		// 100の位
		int num100 = Mathf.FloorToInt(cNum / 100);
		StarNum100.gameObject.SetActive(3 <= digit);

		// 10の位
		int num10 = Mathf.FloorToInt((cNum - (num100 * 100)) / 10);
		StarNum10.gameObject.SetActive(2 <= digit);
		// activeInHierarchy also needs every parent to be active, so the tens digit is only
		// written while the row itself is shown.
		if (StarNum10.gameObject.activeInHierarchy) {
			StarNum10.SetNum(num10, false);
		}

		// 1の位
		int num1 = cNum - (num100 * 100) - (num10 * 10);
		StarNum1.gameObject.SetActive(true);
		StarNum1.SetNum(num1, false);

		Vector3 originPoint1 = StarNum1.transform.localPosition;
		Vector3 originPoint10 = StarNum10.transform.localPosition;

		if (digit == 1) {
			// 位置補正
			StarNum1.transform.localPosition = new Vector3(x1, originPoint1.y, originPoint1.z);
		}
		else if (digit == 2) {
			// 位置補正
			StarNum1.transform.localPosition = new Vector3(x2List[0], originPoint1.y, originPoint1.z);
			StarNum10.transform.localPosition = new Vector3(x2List[1], originPoint10.y, originPoint10.z);
		}
		else if (digit == 3) {
			// 位置補正
			StarNum1.transform.localPosition = new Vector3(x3List[0], originPoint1.y, originPoint1.z);
			StarNum10.transform.localPosition = new Vector3(x3List[1], originPoint10.y, originPoint10.z);
		}
	}

	/// <summary>
	/// Counts decimal digits with Log10: 9 gives 0.95, truncated to 0, plus 1 is 1; 100 gives 3.
	/// Zero is handled separately because Log10(0) is negative infinity.
	/// </summary>
	private int Digit (int n) {
		if (n != 0) {
			return (int)Mathf.Log10(n) + 1;
		}

		return 1;
	}
}

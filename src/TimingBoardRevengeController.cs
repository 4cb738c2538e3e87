/*
 * Runs a six-step count display in a fixed order: AllBall, Special, Perfect, Great, Good, then
 * Bad. Each step shows one child TimingNumberController and starts its ShowCoin, and that
 * counter's myEvent starts the next step. After Bad, this component's own myEvent fires. The chain
 * moves on only if each counter raises its myEvent once its display is done.
 */
using UnityEngine;
using UnityEngine.Events;

public class TimingBoardRevengeController : MonoBehaviour {
	public UnityEvent myEvent = new UnityEvent();

	private TimingNumberController AllBall;
	private TimingNumberController Special;
	private TimingNumberController Perfect;
	private TimingNumberController Great;
	private TimingNumberController Good;
	private TimingNumberController Bad;

	/// <summary>
	/// The counts are kept in fields because the listener methods take no arguments and read their
	/// value from here.
	/// </summary>
	private int numAll;
	private int numS;
	private int numP;
	private int numG1;
	private int numG2;
	private int numB;

	/// <summary>
	/// The six children are looked up by name under this object, and all of them start hidden until
	/// their turn.
	/// </summary>
	void Awake(){
		AllBall = gameObject.transform.Find ("AllBall").GetComponent<TimingNumberController> ();
		Special = gameObject.transform.Find ("Special").GetComponent<TimingNumberController> ();
		Perfect = gameObject.transform.Find ("Perfect").GetComponent<TimingNumberController> ();
		Great = gameObject.transform.Find ("Great").GetComponent<TimingNumberController> ();
		Good = gameObject.transform.Find ("Good").GetComponent<TimingNumberController> ();
		Bad = gameObject.transform.Find ("Bad").GetComponent<TimingNumberController> ();
		AllBall.gameObject.SetActive (false);
		Special.gameObject.SetActive (false);
		Perfect.gameObject.SetActive (false);
		Great.gameObject.SetActive (false);
		Good.gameObject.SetActive (false);
		Bad.gameObject.SetActive (false);
	}

	public void SetTiming(int nAll, int nS, int nP, int nG1, int nG2, int nB){
		numAll = nAll;
		numS = nS;
		numP = nP;
		numG1 = nG1;
		numG2 = nG2;
		numB = nB;
		AllBall.gameObject.SetActive (true);
		// Listeners are cleared before one is added, so a repeated SetTiming or an extra event
		// cannot start the next step twice.
		AllBall.myEvent.RemoveAllListeners ();
		AllBall.myEvent.AddListener (ShowSpecial);
		AllBall.ShowCoin (numAll);
	}

	private void ShowSpecial(){
		// Each step first detaches from the counter that called it, so a later event from that
		// counter does not run this step again.
		AllBall.myEvent.RemoveAllListeners ();
		Special.gameObject.SetActive (true);
		Special.myEvent.RemoveAllListeners ();
		Special.myEvent.AddListener (ShowPerfect);
		Special.ShowCoin (numS);
	}
	private void ShowPerfect(){
		Special.myEvent.RemoveAllListeners ();
		Perfect.gameObject.SetActive (true);
		Perfect.myEvent.RemoveAllListeners ();
		Perfect.myEvent.AddListener (ShowGreat);
		Perfect.ShowCoin (numP);
	}
	private void ShowGreat(){
		Perfect.myEvent.RemoveAllListeners ();
		Great.gameObject.SetActive (true);
		Great.myEvent.RemoveAllListeners ();
		Great.myEvent.AddListener (ShowGood);
		Great.ShowCoin (numG1);
	}
	private void ShowGood(){
		Great.myEvent.RemoveAllListeners ();
		Good.gameObject.SetActive (true);
		Good.myEvent.RemoveAllListeners ();
		Good.myEvent.AddListener (ShowBad);
		Good.ShowCoin (numG2);
	}
	private void ShowBad(){
		Good.myEvent.RemoveAllListeners ();
		Bad.gameObject.SetActive (true);
		Bad.myEvent.RemoveAllListeners ();
		Bad.myEvent.AddListener (OnShow);
		Bad.ShowCoin (numB);
	}

	/// <summary>
	/// Ends the chain: Bad is detached and listeners of this board are told the whole sequence has
	/// finished.
	/// </summary>
	private void OnShow(){
		Bad.myEvent.RemoveAllListeners ();
		myEvent.Invoke ();
	}
}

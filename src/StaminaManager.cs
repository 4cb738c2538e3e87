/*
 * Keeps a stamina count that regains one point every 599 seconds, both while running and for time
 * spent away. Init credits the time since the saved lastTime. A once-a-second Invoke loop counts
 * the rest time down while stamina is below the maximum. Update saves the rest time and the
 * current time every frame and grants a point when the countdown reaches zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class StaminaManager : MonoBehaviour
{
    int nowStamina;
    /// <summary>
    /// Seconds left until the next point; reset to 599 whenever stamina is full.
    /// </summary>
    int staminaRestTime; // 次回復するまでの時間
    // Start is called before the first frame update
    void Start()
    {
        CustomDebug.log("[StaminaManager] Start");
        Init();
        StaminaRestTimeDecrease();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateData();
        UpdateStamina();
    }

    private void OnApplicationPause(bool pause)
    {
        // On resume Init runs again and credits the time spent paused, measured from the lastTime
        // saved on the last frame before the pause.
        if (pause == false)
        {
            Init();
        }
    }
    // スタミナの初期設定
    public void Init()
    {

        nowStamina = GameManager.Instance.GameData.stamina;
        staminaRestTime = GameManager.Instance.GameData.staminaRestTime;

        // ログアウト時間
        var lastTime = DateTime.Parse(GameManager.Instance.GameData.lastTime);
        var currentTime = DateTime.Now;
        var span = currentTime - lastTime;
        var spanSec = span.TotalSeconds;

        // 何分ご？
        var recoveredStamina = (int)spanSec / 599;
        var nextRestSec = (int)spanSec % 599;

        CustomDebug.log("回復した数 = " + recoveredStamina);
        CustomDebug.log("次の回復まで　：" + nextRestSec);

        nowStamina += recoveredStamina;

        // Example: 1300 s away with 100 s left gives 2 points and a remainder of 102; 102 exceeds
        // 100, so one more point is added and the rest time becomes 599 + 100 - 102 = 597.
        if (staminaRestTime >= nextRestSec)
        {
            staminaRestTime -= nextRestSec;
        }
        else
        {
            staminaRestTime = 599 + staminaRestTime - nextRestSec;
            nowStamina += 1;
        }

        // Points past the maximum are discarded and the countdown restarts at full length.
        if (nowStamina >= GameManager.Instance.GameData.staminaMax)
        {
            nowStamina = GameManager.Instance.GameData.staminaMax;
            staminaRestTime = 599;
        }

        GameManager.Instance.SetGameDataStaminaDirect(nowStamina);
        GameManager.Instance.SetGameDataStaminaRestTime(staminaRestTime);
    }

    // スタミナ時間を経過させる
    void StaminaRestTimeDecrease()
    {
        if (GameManager.Instance.GameData.stamina < GameManager.Instance.GameData.staminaMax)
        {
            staminaRestTime--;
        }
        
        // Invoke is called by method name, so renaming this method breaks the loop.
        Invoke("StaminaRestTimeDecrease", 1.0f);
    }

    ///<summary>
    /// 経過時間の記録
    /// </summary>
    void UpdateData()
    {
        var currentTime = DateTime.Now;
        GameManager.Instance.SetGameDataStaminaRestTime(staminaRestTime);
        GameManager.Instance.SetGameDataLastTime(currentTime.ToString());
    }

    // スタミナ増加処理
    void UpdateStamina()
    {
        if (GameManager.Instance.GameData.stamina == GameManager.Instance.GameData.staminaMax)
        {
            staminaRestTime = 599;
            return;
        }

        if (staminaRestTime == 0)
        {
            GameManager.Instance.SetGameDataStamina(1, true);
            staminaRestTime = 599;
            return;
        }
    }

  
}

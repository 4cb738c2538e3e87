/*
 * Gathers the home scene's serialized text objects into one list and asks each object's
 * TxtController to set its text. This runs on Start and again whenever SetTxt is called. Awake
 * builds the list, and Unity runs Awake before Start, so the first SetTxt call already has it.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// ゲームに関わるテキストを一括管理します.
/// </summary>
public class HomeTxtManager : MonoBehaviour
{
    /// <summary>
    /// Every field in these groups must be assigned in the Inspector and carry a TxtController,
    /// because SetTxt calls that component on each entry without checking.
    /// </summary>
    [Header("-------Windowのtxt-------")]
    [SerializeField] private GameObject windowQuit_Txt;
    [SerializeField] private GameObject windowRestart_Txt;
    [SerializeField] private GameObject windowCongratulations_Txt;
    [SerializeField] private GameObject windowCongratulations_ButtonReview_label;
    [SerializeField] private GameObject windowCongratulations_ReviewPlease;
    [SerializeField] private GameObject windowRate_Thankyou;
    [SerializeField] private GameObject windowRate_ReviewPlease;
    [SerializeField] private GameObject windowRate_ButtonReview_label;
    [SerializeField] private GameObject windowSetting_ReviewPlease;
    [SerializeField] private GameObject windowSetting_ButtonReview_label;
    [SerializeField] private GameObject windowThankyouShop_Txt;
    [SerializeField] private GameObject windowRankingSetName_Txt;
    [SerializeField] private GameObject windowError_Txt;

    [Header("-------Weaponのtxt-------")]
    [SerializeField] private GameObject weaponDetail_ExplainTxt;
    [SerializeField] private GameObject weaponDetail_HpUnit_Hpgauge9_explainBat10;
    [SerializeField] private GameObject weaponDetail_WeaponName1;
    [SerializeField] private GameObject weaponDetail_WeaponName2;
    [SerializeField] private GameObject weaponDetail_WeaponName3;
    [SerializeField] private GameObject weaponDetail_WeaponName4;
    [SerializeField] private GameObject weaponDetail_WeaponName5;
    [SerializeField] private GameObject weaponDetail_WeaponName6;
    [SerializeField] private GameObject weaponDetail_WeaponName7;
    [SerializeField] private GameObject weaponDetail_WeaponName8;
    [SerializeField] private GameObject weaponDetail_WeaponName9;
    [SerializeField] private GameObject weaponDetail_WeaponName10;
    [SerializeField] private GameObject weaponDetail_WeaponName11;
    [SerializeField] private GameObject weaponDetail_WeaponName12;

    [Header("-------Mapのtxt-------")]
    [SerializeField] private GameObject Mission1_missionTxt;
    [SerializeField] private GameObject Mission2_missionTxt;
    [SerializeField] private GameObject Mission4_missionTxt;
    [SerializeField] private GameObject MissionRevenge1_missionTxt;

    /// <summary>
    /// Holds 31 entries in declaration order: 13 window texts, 14 weapon texts and 4 mission texts.
    /// </summary>
    private List<GameObject> goList;

    private void Awake()
    {
        // Built in Awake, after serialization has filled the fields, so the list holds the
        // assigned references. A new text field must also be added here, or SetTxt never reaches
        // it.
        goList = new List<GameObject> {
            windowQuit_Txt,
            windowRestart_Txt,
            windowCongratulations_Txt,
            windowCongratulations_ButtonReview_label,
            windowCongratulations_ReviewPlease,
            windowRate_Thankyou,
            windowRate_ReviewPlease,
            windowRate_ButtonReview_label,
            windowSetting_ReviewPlease,
            windowSetting_ButtonReview_label,
            windowThankyouShop_Txt,
            windowRankingSetName_Txt,
            windowError_Txt,
            weaponDetail_ExplainTxt,
            weaponDetail_HpUnit_Hpgauge9_explainBat10,
            weaponDetail_WeaponName1,
            weaponDetail_WeaponName2,
            weaponDetail_WeaponName3,
            weaponDetail_WeaponName4,
            weaponDetail_WeaponName5,
            weaponDetail_WeaponName6,
            weaponDetail_WeaponName7,
            weaponDetail_WeaponName8,
            weaponDetail_WeaponName9,
            weaponDetail_WeaponName10,
            weaponDetail_WeaponName11,
            weaponDetail_WeaponName12,
            Mission1_missionTxt,
            Mission2_missionTxt,
            Mission4_missionTxt,
            MissionRevenge1_missionTxt
        };
    }

    void Start()
    {
        // This first call fills all texts once the scene has started. Later calls to SetTxt
        // reapply them.
        SetTxt();
    }
    /// <summary>
    /// ゲーム内テキストをセットします.
    /// </summary>
    public void SetTxt()
    {
        // The count is read once. Nothing in the loop adds to or removes from the list.
        int count = goList.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject go = goList[i];
            // Each object is logged before its component is used, so the last logged entry points
            // to the object being processed.
            CustomDebug.log(go);
            go.GetComponent<TxtController>().SetTxt();
        }
    }
}

/*
 * Gathers eleven serialized text objects from the bat-select, tutorial and result-mission screens
 * into one list in Awake, then tells each one's TxtController to set its text, from Start or on a
 * later call. SetTxt reads the list that Awake builds, so it must not run before Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameTxtManager : MonoBehaviour
{
    /*
     *  SerializeField
     */
    //BatSelect
    [SerializeField][Header("-------batSelectのtxt-------")]
    private GameObject batter_rightHanded_label;
    [SerializeField]
    private GameObject batter_leftHanded_label;

    //Tutorial
    [SerializeField][Header("-------Tutorialのtxt-------")]
    private GameObject tutorial1_txt;
    [SerializeField]
    private GameObject tutorial2_ufo_txt;
    [SerializeField]
    private GameObject tutorial2_bat_txt;
    [SerializeField]
    private GameObject tutorial2_ball_txt;
    [SerializeField]
    private GameObject tutorial3_txt;


    //Result Mission
    [SerializeField][Header("-------Result missionのtxt-------")]
    private GameObject Mission1_missionTxt;
    [SerializeField]
    private GameObject Mission2_missionTxt;
    [SerializeField]
    private GameObject Mission4_missionTxt;
    [SerializeField]
    private GameObject MissionRevenge1_missionTxt;


    /*
     * Private
     */
    List<GameObject> goList;

    // Awake関数
    void Awake()
    {
        // Each entry must be assigned in the Inspector and carry a TxtController, or SetTxt throws
        // partway through the list and the entries after it keep their old text.
        goList = new List<GameObject>()
        {batter_rightHanded_label, batter_leftHanded_label,
            tutorial1_txt, tutorial2_ufo_txt, tutorial2_bat_txt, tutorial2_ball_txt, tutorial3_txt,
            Mission1_missionTxt, Mission2_missionTxt, Mission4_missionTxt, MissionRevenge1_missionTxt};
    }

    // Start関数
    void Start()
    {
        SetTxt();
    }

    //テキスト設定
    public void SetTxt()
    {
        // The count is read once, which holds because nothing changes the list after Awake.
        int goListCount = goList.Count;
        for(int i = 0; i < goListCount; i++)
        {
            goList[i].GetComponent<TxtController>().SetTxt();
        }
    }
}

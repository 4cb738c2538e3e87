/*
 * Shows one mission's result as either a star or a no-star image, and can play a star-get
 * animation with its sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionViewController : MonoBehaviour
{
    private Image star;
    private Image starNo;

    private void Awake() {
        star = gameObject.transform.Find("star").GetComponent<Image>();
        starNo = gameObject.transform.Find("starNo").GetComponent<Image>();
    }

    public void SetStar(int clearNum){
        // Only 1 counts as cleared; 0 or any other value shows starNo.
        var isActive = (clearNum == 1);
        star.gameObject.SetActive(isActive);
        starNo.gameObject.SetActive(!isActive);
    }
    
    public void StarAnimation(){
        star.gameObject.SetActive(true);
        var anim = star.gameObject.GetComponent<Animator>();
        SoundManager.Instance.PlaySE(SoundData.SE_UI_RESULT_STARGET);
        anim.Play("get");
    }
}

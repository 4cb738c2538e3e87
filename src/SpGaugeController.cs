/*
 * Animates a special gauge: SetSp moves the fill of the SpGaugeBar child toward a target over ten
 * frames, then sets it exactly. When the target is 1 or more, it shows the SpGaugeAnimation child,
 * plays spFull and a sound; otherwise it hides that child. Awake finds both children by name,
 * hides the full effect and empties the bar. ShowFullAnimation plays the full effect without
 * touching the bar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SpGaugeController : MonoBehaviour
{
    /*
     *  private
     */
    

    private Image SpGaugeBar;

    private Image SpGaugeAnimation;

    private void Awake()
    {
        // Find returns null when no child has this exact name, and the GetComponent call then
        // throws.
        SpGaugeBar = gameObject.transform.Find("SpGaugeBar").GetComponent<Image>();
	    //FILLAMOUNTゲージが溜まる画像
        SpGaugeAnimation = gameObject.transform.Find("SpGaugeAnimation").GetComponent<Image>();
	    //満タン演出のアニメーション
        SpGaugeAnimation.gameObject.SetActive(false);
        SpGaugeBar.fillAmount = 0;
    }

    public void SetSp(float spNum, bool isPlus)
    {
        // A new call stops the one still running, so an older target never overwrites the bar.
        StopAllCoroutines();
        StartCoroutine(SpGaugePlus(spNum, isPlus));
    }

    private IEnumerator SpGaugePlus(float spNum, bool isPlus)
    {
        CustomDebug.log("[SpGaugeController] SpGaugePlus / spNum = " + spNum);
        //今回のSPから、以前のSPを引く
        float beforeSp = SpGaugeBar.fillAmount;
        // The step is a tenth of the gap from the current fill: going from 0.2 to 0.7, kaijyoSp is
        // 0.5 and sa10 is 0.05, so the bar goes 0.25, 0.30 and on up to 0.70.
        float kaijyoSp = spNum - beforeSp;
        //10回で足す数
        float sa10 = kaijyoSp / 10;
        CustomDebug.log("beforeSp = " + beforeSp);
        CustomDebug.log("今回増えた分は " + kaijyoSp);
        CustomDebug.log("10回足す数は " + sa10);

        if (isPlus)
        {
            // Only a change in the direction isPlus names is animated; a change the other way
            // skips the steps and jumps straight to spNum at the end.
            if (sa10 > 0)
            {
                for (int i = 0; i < 10; i++)
                {
                    // Waiting one frame before each step spreads the change over ten frames.
                    yield return null;

                    //今回のSPに足す
                    beforeSp = beforeSp + sa10;
                    SpGaugeBar.fillAmount = beforeSp;
                }
            }
            else
            {
                yield return new WaitForSeconds(0f);
            }
        }
        else
        {
            if (sa10 < 0)
            {
                for (int i = 0; i < 10; i++)
                {
                    yield return null;

                    //今回のSPに足す
                    beforeSp = beforeSp + sa10;
                       SpGaugeBar.fillAmount = beforeSp;
                 }
            }
            else
            {
                yield return new WaitForSeconds(0f);
            }
        }
        // Setting the exact target absorbs float rounding from the steps and covers the skipped
        // cases.
        SpGaugeBar.fillAmount = spNum;
        //満杯処理
        Animator SpGaugeAnimationAnimator = SpGaugeAnimation.gameObject.GetComponent<Animator>();
        // Each call at 1 or more replays the effect and the sound, and any lower value hides the
        // effect.
        if (spNum >= 1)
        {
            SpGaugeAnimation.gameObject.SetActive(true);
            SpGaugeAnimationAnimator.Play("spFull");
            SoundManager.Instance.PlaySE(SoundData.SE_GAME_BATTER_SP_FULL, 0.0f);
        }
        else
        {
            SpGaugeAnimation.gameObject.SetActive(false);
        }

    }
    
    public void ShowFullAnimation()
    {
	    SpGaugeAnimation.gameObject.SetActive(true);
	    SpGaugeAnimation.gameObject.GetComponent<Animator>().Play("spFull");
    }
}

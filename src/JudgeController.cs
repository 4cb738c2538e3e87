/*---------------------------------------*/
//JudgeController
//バット横の判定の画像を貼るスクリプト
//--
//Date:2022/11/13
/*---------------------------------------*/

using UnityEngine;
using UnityEngine.UI;

public class JudgeController : MonoBehaviour
{
    /*
     *  SerializeField
     */
    [SerializeField]
    private Sprite perfect;

    [SerializeField]
    private int perfectWidth;

    [SerializeField]
    private Sprite great;

    [SerializeField]
    private int greatWidth;

    [SerializeField]
    private Sprite good;

    [SerializeField]
    private int goodWidth;

    [SerializeField]
    private Sprite bad;

    [SerializeField]
    private int badWidth;

    [SerializeField]
    private Sprite Sp;
    
    [SerializeField]
    private int spWidth;

    [SerializeField]
    private int nHeight;

    //必殺の時だけ違うので、縦の高さ
    [SerializeField]
    private int spHeight;


    /*
     *  Private
     */
    private Image image;

    private RectTransform rectTransform;

    private Animator anime;
    
    //アニメーションのエンド用.
    public UnityEngine.Events.UnityEvent myEvent = new UnityEngine.Events.UnityEvent();

    /// <summary>
    /// Caches the Image, RectTransform and Animator on this object; SetJudge uses all three, so it
    /// must not run before Awake.
    /// </summary>
    public void Awake()
    {
        rectTransform = this.GetComponent<RectTransform>();
        image = this.GetComponent<Image>();
        anime = GetComponent<Animator>();
    }

    /// <summary>
    /// 判定する関数
    /// </summary>
    public void SetJudge(string judge)
    {
        if (judge == "p")
        {
            //変わる時に変更する
            image.sprite = perfect;
            //変わる時に変更する
            rectTransform.sizeDelta = new Vector2(perfectWidth, nHeight);
            anime.Play("ShowJudge");
        }
        else if (judge == "g")
        {
            image.sprite = great;
            rectTransform.sizeDelta = new Vector2(greatWidth, nHeight);
            anime.Play("ShowJudge");
        }
        else if (judge == "o")
        {
            image.sprite = good;
            rectTransform.sizeDelta = new Vector2(goodWidth, nHeight);
            anime.Play("ShowJudge");
        }
        else if (judge == "t")
        {
            image.sprite = bad;
            rectTransform.sizeDelta = new Vector2(badWidth, nHeight);
            // Bad is the only result that plays ShowBad; all the others play ShowJudge.
            anime.Play("ShowBad");
        }
        else if (judge == "s")
        {
            image.sprite = Sp;
            rectTransform.sizeDelta = new Vector2(spWidth, spHeight);
            anime.Play("ShowJudge");
        }
    }
    
    /// <summary>
    /// Nothing in this class calls it; private and without parameters, it suits an Animator
    /// animation event, and it tells listeners on myEvent that the clip has ended.
    /// </summary>
    private void EndAnimation()
    {
	    myEvent.Invoke();
    }
}

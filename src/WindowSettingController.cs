/*
 * Drives a settings panel with two sound toggles, five language buttons, a review button and a
 * close button. Awake caches child widgets by name, and SetSettingWindow must then be called to
 * read the current GameManager data and wire every handler. Each sound toggle carries one handler
 * at a time, and that handler rewires the toggle to its opposite, so presses alternate between the
 * on and off paths. Language presses store the new code, refresh home text and rebuild the button
 * row. Close clears its own handler and raises EventClose.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WindowSettingController : MonoBehaviour
{

    /// <summary>
    /// Each toggle holds a listener on only one of EventOn or EventOff at a time; the handlers
    /// below keep that pairing.
    /// </summary>
    private OnOffToggleController ToggleBgm;
    private OnOffToggleController ToggleSe;

    private Button ButtonClose;

    /// <summary>
    /// Each language has a clickable Button and a matching "On" Image; exactly one of the pair is
    /// shown, with the Image marking the current language.
    /// </summary>
    private Button ButtonJp;
    private Image ButtonJpOn;
    private Button ButtonEn;
    private Image ButtonEnOn;
    private Button ButtonCn;
    private Image ButtonCnOn;
    private Button ButtonKr;
    private Image ButtonKrOn;
    private Button ButtonTw;
    private Image ButtonTwOn;

    private Button ButtonReview;

    /// <summary>
    /// Must be assigned in the inspector, since Awake reads a HomeTxtManager from it.
    /// </summary>
    [SerializeField] GameObject HomeTxtManagerObj;
    private HomeTxtManager homeTxtManager;
    public UnityEvent EventClose = new UnityEvent();

    /// <summary>
    /// transform.Find searches direct children by name, so these names must match the panel's
    /// children; a missing child makes Find return null and the chained GetComponent throws.
    /// </summary>
    private void Awake()
    {
        ToggleBgm = gameObject.transform.Find("ToggleBgm").GetComponent<OnOffToggleController>();
        ToggleSe = gameObject.transform.Find("ToggleSe").GetComponent<OnOffToggleController>();

        ButtonClose = gameObject.transform.Find("ButtonClose").GetComponent<Button>();

        ButtonJp = gameObject.transform.Find("ButtonJp").GetComponent<Button>();
        ButtonJpOn = gameObject.transform.Find("ButtonJpOn").GetComponent<Image>();
        ButtonEn = gameObject.transform.Find("ButtonEn").GetComponent<Button>();
        ButtonEnOn = gameObject.transform.Find("ButtonEnOn").GetComponent<Image>();
        ButtonCn = gameObject.transform.Find("ButtonCn").GetComponent<Button>();
        ButtonCnOn = gameObject.transform.Find("ButtonCnOn").GetComponent<Image>();
        ButtonKr = gameObject.transform.Find("ButtonKr").GetComponent<Button>();
        ButtonKrOn = gameObject.transform.Find("ButtonKrOn").GetComponent<Image>();
        ButtonTw = gameObject.transform.Find("ButtonTw").GetComponent<Button>();
        ButtonTwOn = gameObject.transform.Find("ButtonTwOn").GetComponent<Image>();

        ButtonReview = gameObject.transform.Find("ButtonReview").GetComponent<Button>();

        homeTxtManager = HomeTxtManagerObj.GetComponent<HomeTxtManager>();
    }

    /// <summary>
    /// Call this after Awake and each time the panel is opened, because it reads current GameData
    /// and rewires all handlers.
    /// </summary>
    public void SetSettingWindow()
    {
        // Both toggles' events are cleared first because the panel can be set up repeatedly;
        // without this a reopened panel would stack handlers and one press would fire the change
        // several times.
        ToggleBgm.EventOn.RemoveAllListeners();
        ToggleBgm.EventOff.RemoveAllListeners();
        ToggleSe.EventOn.RemoveAllListeners();
        ToggleSe.EventOff.RemoveAllListeners();

        // When bgm is 1, ChangeBgmOff goes on EventOn and the toggle is shown as true; otherwise
        // ChangeBgmOn goes on EventOff and it is shown as false.
        if (GameManager.Instance.GameData.bgm == 1)
        {
            ToggleBgm.EventOn.AddListener(ChangeBgmOff);
            ToggleBgm.SetToggle(true);
        }
        else
        {
            ToggleBgm.EventOff.AddListener(ChangeBgmOn);
            ToggleBgm.SetToggle(false);
        }

        if (GameManager.Instance.GameData.se == 1)
        {
            ToggleSe.EventOn.AddListener(ChangeSeOff);
            ToggleSe.SetToggle(true);
        }
        else
        {
            ToggleSe.EventOff.AddListener(ChangeSeOn);
            ToggleSe.SetToggle(false);
        }

        SetLanguagebButton();

        ButtonReview.onClick.RemoveAllListeners();
        ButtonReview.onClick.AddListener(OnReview);

        // Close removes this listener, so the close button stays inert until SetSettingWindow runs
        // again.
        ButtonClose.onClick.RemoveAllListeners();
        ButtonClose.onClick.AddListener(Close);
    }
    /// <summary>
    /// Clears all five click lists first, then shows the marker for the stored language and
    /// attaches handlers only to the other four buttons, so pressing the current language does
    /// nothing.
    /// </summary>
    private void SetLanguagebButton()
    {
        ButtonJp.onClick.RemoveAllListeners();
        ButtonEn.onClick.RemoveAllListeners();
        ButtonCn.onClick.RemoveAllListeners();
        ButtonKr.onClick.RemoveAllListeners();
        ButtonTw.onClick.RemoveAllListeners();

        // Codes run 0 to 4 as labelled; any other value matches default, which leaves visibility
        // untouched and, because of the clearing above, every language button without a handler.
        switch (GameManager.Instance.GameData.language)
        {
            case 0://jp
                ButtonJp.gameObject.SetActive(false);
                ButtonJpOn.gameObject.SetActive(true);
                ButtonEn.gameObject.SetActive(true);
                ButtonEnOn.gameObject.SetActive(false);
                ButtonEn.onClick.AddListener(OnEn);
                ButtonCn.gameObject.SetActive(true);
                ButtonCnOn.gameObject.SetActive(false);
                ButtonCn.onClick.AddListener(OnCn);
                ButtonKr.gameObject.SetActive(true);
                ButtonKrOn.gameObject.SetActive(false);
                ButtonKr.onClick.AddListener(OnKr);
                ButtonTw.gameObject.SetActive(true);
                ButtonTwOn.gameObject.SetActive(false);
                ButtonTw.onClick.AddListener(OnTw);

                break;
            // For example, with language 1 ButtonEn is hidden and ButtonEnOn shown, while Jp, Cn,
            // Kr and Tw are shown and wired to OnJp, OnCn, OnKr and OnTw.
            case 1://en
                ButtonEn.gameObject.SetActive(false);
                ButtonEnOn.gameObject.SetActive(true);
                ButtonJp.gameObject.SetActive(true);
                ButtonJpOn.gameObject.SetActive(false);
                ButtonJp.onClick.AddListener(OnJp);
                ButtonCn.gameObject.SetActive(true);
                ButtonCnOn.gameObject.SetActive(false);
                ButtonCn.onClick.AddListener(OnCn);
                ButtonKr.gameObject.SetActive(true);
                ButtonKrOn.gameObject.SetActive(false);
                ButtonKr.onClick.AddListener(OnKr);
                ButtonTw.gameObject.SetActive(true);
                ButtonTwOn.gameObject.SetActive(false);
                ButtonTw.onClick.AddListener(OnTw);
                break;
            case 2://chs
                ButtonCn.gameObject.SetActive(false);
                ButtonCnOn.gameObject.SetActive(true);
                ButtonJp.gameObject.SetActive(true);
                ButtonJpOn.gameObject.SetActive(false);
                ButtonJp.onClick.AddListener(OnJp);
                ButtonEn.gameObject.SetActive(true);
                ButtonEnOn.gameObject.SetActive(false);
                ButtonEn.onClick.AddListener(OnEn);
                ButtonKr.gameObject.SetActive(true);
                ButtonKrOn.gameObject.SetActive(false);
                ButtonKr.onClick.AddListener(OnKr);
                ButtonTw.gameObject.SetActive(true);
                ButtonTwOn.gameObject.SetActive(false);
                ButtonTw.onClick.AddListener(OnTw);
                break;
            case 3://kr
                ButtonKr.gameObject.SetActive(false);
                ButtonKrOn.gameObject.SetActive(true);
                ButtonJp.gameObject.SetActive(true);
                ButtonJpOn.gameObject.SetActive(false);
                ButtonJp.onClick.AddListener(OnJp);
                ButtonEn.gameObject.SetActive(true);
                ButtonEnOn.gameObject.SetActive(false);
                ButtonEn.onClick.AddListener(OnEn);
                ButtonCn.gameObject.SetActive(true);
                ButtonCnOn.gameObject.SetActive(false);
                ButtonCn.onClick.AddListener(OnCn);
                ButtonTw.gameObject.SetActive(true);
                ButtonTwOn.gameObject.SetActive(false);
                ButtonTw.onClick.AddListener(OnTw);
                break;
            case 4:// cht
                ButtonTw.gameObject.SetActive(false);
                ButtonTwOn.gameObject.SetActive(true);
                ButtonJp.gameObject.SetActive(true);
                ButtonJpOn.gameObject.SetActive(false);
                ButtonJp.onClick.AddListener(OnJp);
                ButtonEn.gameObject.SetActive(true);
                ButtonEnOn.gameObject.SetActive(false);
                ButtonEn.onClick.AddListener(OnEn);
                ButtonCn.gameObject.SetActive(true);
                ButtonCnOn.gameObject.SetActive(false);
                ButtonCn.onClick.AddListener(OnCn);
                ButtonKr.gameObject.SetActive(true);
                ButtonKrOn.gameObject.SetActive(false);
                ButtonKr.onClick.AddListener(OnKr);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs from EventOn. It drops its own listener, passes true to both setters, then attaches
    /// ChangeBgmOn to EventOff and sets the toggle to false, so the next press takes the other
    /// path.
    /// </summary>
    void ChangeBgmOff()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);
        ToggleBgm.EventOn.RemoveAllListeners();
        GameManager.Instance.SetGameDataBgm(true);
        SoundManager.Instance.ChangeBgmVolume(true);
        ToggleBgm.EventOff.AddListener(ChangeBgmOn);
        ToggleBgm.SetToggle(false);
    }
    /// <summary>
    /// Mirror of ChangeBgmOff: it runs from EventOff, passes false to both setters, and hands
    /// control back to ChangeBgmOff through EventOn.
    /// </summary>
    void ChangeBgmOn()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);
        ToggleBgm.EventOff.RemoveAllListeners();
        GameManager.Instance.SetGameDataBgm(false);
        SoundManager.Instance.ChangeBgmVolume(false);
        ToggleBgm.EventOn.AddListener(ChangeBgmOff);
        ToggleBgm.SetToggle(true);
    }
    /// <summary>
    /// Same alternation as the BGM pair, applied to the SE toggle and the SE setters.
    /// </summary>
    void ChangeSeOff()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);
        ToggleSe.EventOn.RemoveAllListeners();
        GameManager.Instance.SetGameDataSe(true);
        SoundManager.Instance.ChangeSeVolume(true);
        ToggleSe.EventOff.AddListener(ChangeSeOn);
        ToggleSe.SetToggle(false);
    }
    /// <summary>
    /// Mirror of ChangeSeOff, re-arming EventOn with ChangeSeOff.
    /// </summary>
    void ChangeSeOn()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);
        ToggleSe.EventOff.RemoveAllListeners();
        GameManager.Instance.SetGameDataSe(false);
        SoundManager.Instance.ChangeSeVolume(false);
        ToggleSe.EventOn.AddListener(ChangeSeOff);
        ToggleSe.SetToggle(true);
    }

    /// <summary>
    /// Each language handler follows the same order: store the code, refresh home text, rebuild the
    /// buttons. SetLanguagebButton reads GameData.language, so it must run after the store or it
    /// would redraw the old selection.
    /// </summary>
    void OnJp()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);
        GameManager.Instance.SetGameDataLanguage(0);
        homeTxtManager.SetTxt();
        SetLanguagebButton();
    }
    void OnEn()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);
        GameManager.Instance.SetGameDataLanguage(1);
        homeTxtManager.SetTxt();
        SetLanguagebButton();
    }
    void OnCn()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);
        GameManager.Instance.SetGameDataLanguage(2);
        homeTxtManager.SetTxt();
        SetLanguagebButton();
    }
    void OnKr()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);
        // For example, pressing Kr stores 3; the rebuild then hides ButtonKr, shows ButtonKrOn and
        // wires the other four buttons.
        GameManager.Instance.SetGameDataLanguage(3);
        homeTxtManager.SetTxt();
        SetLanguagebButton();
    }
    void OnTw()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);
        GameManager.Instance.SetGameDataLanguage(4);
        homeTxtManager.SetTxt();
        SetLanguagebButton();
    }

    /// <summary>
    /// It only marks the review flag in game data and asks GameManager to run its review request;
    /// the panel stays open.
    /// </summary>
    void OnReview()
    {
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);
        GameManager.Instance.SetGameDataIsReview();
        GameManager.Instance.ReviewPlease();
    }

    /// <summary>
    /// The handler is removed before EventClose is invoked, so a second press before the next
    /// SetSettingWindow does not raise the event again.
    /// </summary>
    public void Close()
    {
        ButtonClose.onClick.RemoveAllListeners();
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL, 0f);
        EventClose.Invoke();
    }
}

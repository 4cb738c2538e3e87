using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Asks for the nickname shown in the ranking. OK raises EventSetName with the typed name in
/// NickName; Close raises EventClose.
/// </summary>
public class WindowRankingSetName : MonoBehaviour
{
    public UnityEvent EventClose = new UnityEvent();
    public UnityEvent EventSetName = new UnityEvent();

    private InputField NameInput;
    private Button ButtonOk;
    private Button ButtonClose;

    void Awake()
    {
        NameInput = gameObject.transform.Find("NameInput").GetComponent<InputField>();
        ButtonOk = gameObject.transform.Find("ButtonOk").GetComponent<Button>();
        ButtonClose = gameObject.transform.Find("ButtonClose").GetComponent<Button>();
    }

    public string NickName
    {
        get { return NameInput.text; }
    }

    /// <summary>
    /// The field starts with nickName, the current name when renaming.
    /// </summary>
    public void Show(string nickName)
    {
        NameInput.text = nickName;

        ButtonOk.onClick.RemoveAllListeners();
        ButtonOk.onClick.AddListener(OnOk);
        ButtonClose.onClick.RemoveAllListeners();
        ButtonClose.onClick.AddListener(Close);
    }

    void OnOk()
    {
        Disarm();
        EventSetName.Invoke();
    }

    void Close()
    {
        Disarm();
        EventClose.Invoke();
    }

    void Disarm()
    {
        ButtonOk.onClick.RemoveAllListeners();
        ButtonClose.onClick.RemoveAllListeners();
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_NORMAL);
    }
}

/*
 * Shows a one-shot panel of recommended-game buttons fetched from a web feed. The static
 * ShowWebviewInformation builds the feed URL, checks a local JSON switch, creates a persistent
 * root object, loads a landscape or portrait prefab and calls ShowWebview. ShowWebview checks
 * connectivity, requests the feed and creates one hidden button per item. It then plays the dialog
 * animation, enables clicks after 0.2 seconds and counts down before closing. Once the panel
 * exists, success and failure both end in OnCloseButton_Clicked, which calls the close listener
 * once and destroys the root object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Text.RegularExpressions;

namespace com.norriria.gameworks.webview
{
    /// <summary>
    /// Panel that fills itself from a web feed, shows the items, then closes itself after a
    /// countdown. Its root object is destroyed on close, so each instance is used once.
    /// </summary>
    public class SimpleWebview : MonoBehaviour
    {
        [Header("WebViewUrl")]
        public string Url;

        [Header("UI Items")]
        public Text TitleText;
        public Button CloseButton;
        public Text CloseButtonText;
        public Text ContentText;
        public Transform WebViewPanel;
        public Canvas WebviewCanvas;
        public Camera WebviewCamera;
        public Transform LoadingIndicator;
        public GViewButton ItemSample;
        public Transform ItemContents;
        public Text CountDownText;

        List<GViewButton> viewButtons = new List<GViewButton>();

        /// <summary>
        /// Gates closing: false while the dialog opens so early clicks are ignored, set true once
        /// buttons are live or when a failure path must force the close.
        /// </summary>
        private bool isClickable = false;

        private Action onCloseEvent = null;

        void Awake()
        {
            CloseButton.onClick.AddListener(OnCloseButton_Clicked);
            // The canvas starts fully transparent and stays hidden until the show path runs.
            WebviewCanvas.GetComponent<CanvasGroup>().alpha = 0.0f;
            OnLocalize();
        }

        public void SetOnCloseListener(Action closeEvent)
        {
            onCloseEvent = closeEvent;
        }

        /// <summary>
        /// Makes closing happen at most once, so the listener is not invoked twice when both the
        /// button and the countdown fire.
        /// </summary>
        bool isClicked = false;
        void OnCloseButton_Clicked()
        {
            if (isClickable && !isClicked)
            {
                isClicked = true;
                if (onCloseEvent != null)
                {
                    onCloseEvent.Invoke();
                }

                isClickable = false;
                if (transform != null)
                {
                    // DestroyImmediate removes the panel with its root object in the same frame, so
                    // nothing on this component may run after this call.
                    GameObject.DestroyImmediate(transform.root.gameObject);
                }
            }
        }

        /// <summary>
        /// Feed payload; when ParseJson gets text that is not a JSON object it returns a fresh
        /// instance with these defaults and an empty Items list.
        /// </summary>
        [Serializable]
        public class WebAdInfo
        {
            [Serializable]
            public class AdItem
            {
                public string Link;
                public string Image;
            }
            public List<AdItem> Items = new List<AdItem>();
            public string Layout = "layout_normal";
            public string cfg_show_rate = "0";
            public string inst_interval = "180";
        }

        public class WelletecGameAdConf
        {
            /// <summary>
            /// Defaults to true so a missing or unreadable local config still lets the panel show.
            /// </summary>
            public bool IsShowable = true;
        }

        public const int CurrentVersionCode = 2;
        public static void ShowWebviewInformation(string packageName, string channelName, RuntimePlatform platform, Action onClose)
        {
            string platformLink = "android";
            // Any platform other than Android and iOS, the editor included, requests the android
            // feed.
            if (platform == RuntimePlatform.Android)
            {
                platformLink = "android";
            }
            else if (platform == RuntimePlatform.IPhonePlayer)
            {
                platformLink = "ios";
            }

            // The query carries platform, package name, response format json, this version code
            // and channel.
            ShowWebviewInformation($"https://www.gamehub.example/ads/?p={platformLink}&b={packageName}&f=json&v={CurrentVersionCode}&c={channelName}", onClose);
        }
        static void ShowWebviewInformation(string url, Action onClose)
        {
            string welletecConf = GWCoreUtils.ReadTextFileFromAssets("welletec_game_ad.json");
            WelletecGameAdConf welletecGameAdConf = new WelletecGameAdConf();
            try
            {
                // Any read or parse error is swallowed and a null result is ignored, so both keep
                // the showable default.
                var tmpWelletecGameAdConf = FrameworkUtils.JsonDeserialize<WelletecGameAdConf>(welletecConf);
                if (tmpWelletecGameAdConf != null)
                {
                    welletecGameAdConf = tmpWelletecGameAdConf;
                }
            }
            catch (Exception)
            {
            }

            if (!welletecGameAdConf.IsShowable)
            {
                // With the panel switched off, the close callback runs at once and no object is
                // created.
                onClose.Invoke();
                return;
            }

            bool isLandscape = IsLandscape();
            GameObject tTmpWebviewObj = new GameObject("GWWebviewInformation");
            // The root survives scene loads and is the object destroyed on close, taking the panel
            // with it.
            GameObject.DontDestroyOnLoad(tTmpWebviewObj);
            tTmpWebviewObj.transform.position = Vector3.zero;

            string mainPath = "GWWebview/WebviewPanel";
            if (isLandscape)
            {
                mainPath += "_landscape";
            }
            else
            {
                mainPath += "_portrait";
            }

            // Parented under the root with worldPositionStays false so the prefab keeps its own
            // local layout.
            GameObject panel = GameObject.Instantiate(Resources.Load(mainPath) as GameObject, tTmpWebviewObj.transform, false);
            panel.GetComponent<SimpleWebview>().SetOnCloseListener(onClose);
            panel.GetComponent<SimpleWebview>().ShowWebview(url, isLandscape);
        }

        public static void TestWebviewInformation()
        {
            ShowWebviewInformation("https://www.gamehub.example/ads/?p=ios&b=com.android.test&f=json&v=2&c=dornerex", () =>
            {
            });
        }

        public void TryReachUrl(string url, Action onSuccess, Action onFail)
        {
            WelletecAdAdc.HTTPReqJson(url, delegate (string msg)
            {
                // Parsing happens inside the success callback, so an empty or unparsable response
                // ends in onFail just as a request error does.
                tryParseData(msg, onSuccess, onFail);
            }, delegate (string s)
            {
                onFail.Invoke();
            });
        }

        void tryParseData(string msg, Action onSuccess, Action onFail)
        {
            try
            {
                WebAdInfo tInfo = WelletecAdMsgParser.ParseJson(msg);
                // An empty list counts as failure. Buttons are created inactive and get their item
                // data; an exception partway leaves the earlier buttons in place and still ends in
                // onFail.
                if (tInfo.Items.Count > 0)
                {
                    for (int i = 0; i < (tInfo?.Items.Count ?? 0); i++)
                    {
                        WebAdInfo.AdItem tItem = tInfo.Items[i];
                        var itemButton = Instantiate(ItemSample, ItemContents, false);
                        itemButton.gameObject.name = "[WebBtn]" + tItem.Link;
                        itemButton.gameObject.SetActive(false);
                        itemButton.HttpFetch(tItem);
                        viewButtons.Add(itemButton);
                    }

                    onSuccess.Invoke();
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }

            onFail.Invoke();
        }

        public void ShowWebview(string pUrl, bool isLandScape)
        {
            // Drops buttons from any earlier show before loading new ones.
            RemoveChildren();
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.LogError("Application NetworkReachability.NotReachable " + pUrl + " skip loading");
                // isClickable must be true here or OnCloseButton_Clicked would ignore the call and
                // the panel would never close.
                isClickable = true;
                OnCloseButton_Clicked();
                return;
            }

            TryReachUrl(pUrl, delegate
            {
                // Clicks stay off until coroShowWebview enables them 0.2 seconds later; alpha is
                // reset to 0 before the Animator's createDialog flag is set.
                isClickable = false;
                this.Url = pUrl;
                WebviewCanvas.GetComponent<CanvasGroup>().alpha = 0f;
                WebviewCanvas.GetComponent<Animator>().SetBool("createDialog", true);

                StartCoroutine(coroShowWebview(Url, isLandScape));
                ContentText.text = "";
            }, delegate
            {
                Debug.LogError("Url is not reachable " + pUrl + " skip loading");
                isClickable = true;
                OnCloseButton_Clicked();
            });
        }

        IEnumerator coroShowWebview(String url, bool isLandscape)
        {
            yield return new WaitForSeconds(0.2f);
            isClickable = true;

            foreach (GViewButton tBtn in viewButtons)
            {
                // Item buttons become clickable at the same moment as the panel's close button.
                tBtn.IsClickable = true;
            }

            yield return selfClose();
        }

        IEnumerator selfClose()
        {
            // Counts 5 down to 0 at one second per step, six steps in all, so the panel closes
            // about 6.2 seconds after the feed loaded, counting the 0.2-second delay.
            for (int i = 5; i >= 0; i--)
            {
                CountDownText.text = i.ToString();
                yield return new WaitForSeconds(1.0f);
            }

            CountDownText.text = 0.ToString();
            // After a manual close the root is already destroyed, and Unity stops this coroutine
            // with it, so this only runs when nothing else closed the panel.
            if (isClickable)
            {
                OnCloseButton_Clicked();
            }
        }

        void OnLocalize()
        {
            // Simplified, Traditional and generic Chinese and Japanese get localized title and
            // close text; every other system language gets English.
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                TitleText.text = "游戏推荐";
                CloseButtonText.text = "关闭";
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            {
                TitleText.text = "遊戲推荐";
                CloseButtonText.text = "關閉";
            }
            else if (Application.systemLanguage == SystemLanguage.Chinese)
            {
                TitleText.text = "游戏推荐";
                CloseButtonText.text = "关闭";
            }
            else if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                TitleText.text = "おすすめ人気ゲーム";
                CloseButtonText.text = "閉じる";
            }
            else
            {
                TitleText.text = "Recommended\nGames";
                CloseButtonText.text = "Close";
            }
        }


        public static string GetRuntimePlatform()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return "android";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return "ios";
            }

            // Every platform other than Android reports ios, the editor included.
            return "ios";
        }


        public static void openHPLink(string url)
        {
            // The editor and iOS open the link directly; other builds go through a Java class,
            // and failures there are only logged.
            if (Application.isEditor || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL(url);
            }
            else
            {
                try
                {
                    AndroidJavaObject jo = new AndroidJavaClass("com.norriria.gameworks_payment_java.Elysium");
                    jo.CallStatic("OpenHpLink", url);
                }
                catch (Exception e)
                {
                    Debug.Log("[SimpleWebview] openHPLink: call method error.");
                    Debug.LogError(e.StackTrace);
                }
            }
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame, so childCount stays the same while the loop
        /// runs and every child is reached.
        /// </summary>
        void RemoveChildren()
        {
            viewButtons.Clear();
            for (int i = 0; i < ItemContents.childCount; i++)
            {
                Destroy(ItemContents.GetChild(i).gameObject);
            }
        }

        public static bool IsLandscape()
        {
            // Strictly wider than tall; a square screen such as 1080 by 1080 counts as portrait.
            return Screen.height < Screen.width;
        }
    }


    class WelletecAdMsgParser
    {
        public static string partten = "<a (?<link>.*?)>(?<imgur>.*?)</a>";
        public static string parttenLink = "href=\"(?<link>.*?)\"";
        public static string parttenImgur = "src=\"(?<imgur>.*?)\">";

        public static SimpleWebview.WebAdInfo ParseJson(string msg)
        {
            SimpleWebview.WebAdInfo res = new SimpleWebview.WebAdInfo();
            // Only text starting with '{' is deserialized; anything else, including JSON with
            // leading whitespace, yields an empty item list.
            if (msg.StartsWith("{"))
            {
                res = FrameworkUtils.JsonDeserialize<SimpleWebview.WebAdInfo>(msg);
            }
            return res;
        }

        public static SimpleWebview.WebAdInfo ParseHtml(string msg)
        {
            SimpleWebview.WebAdInfo res = new SimpleWebview.WebAdInfo();
            // Line breaks are removed because '.' in these patterns does not cross newlines, which
            // would break anchors spanning several lines.
            msg = msg.Replace("\r", "");
            msg = msg.Replace("\n", "");
            for (Match m = Regex.Match(msg, partten); m.Success; m = m.NextMatch())
            {
                string tmpLink = Regex.Match(m.Groups["link"].Value, parttenLink).Groups["link"].Value;
                string tmpImgur = Regex.Match(m.Groups["imgur"].Value, parttenImgur).Groups["imgur"].Value;

                // An anchor counts only if both href and src are found, and the src match needs
                // the closing quote followed directly by '>'. Example: <a href="/g"><img
                // src="/i.png"></a> gives Link /g and Image set to the fixed site origin followed
                // by /i.png.
                if (!string.IsNullOrEmpty(tmpLink) && !string.IsNullOrEmpty(tmpImgur))
                {
                    SimpleWebview.WebAdInfo.AdItem tmpItem = new SimpleWebview.WebAdInfo.AdItem()
                    {
                        Link = tmpLink,
                        Image = $"https://www.gamehub.example{tmpImgur}"
                    };

                    res.Items.Add(tmpItem);
                }
            }
            return res;
        }
    }
}

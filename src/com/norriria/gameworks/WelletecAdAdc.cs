using UnityEngine;
using BestHTTP;
using System.Runtime.InteropServices;
using System.Threading;
using com.norriria.gameworks.webview;



using System;



namespace com.norriria.gameworks
{
    public class WelletecAdAdc
    {
        public static void FetchWelletecAdcInfo(string packageName, string channelName, Action<SimpleWebview.WebAdInfo> onSuccess, Action<string> onFail)
        {

            string ostype = "android";

            if (Application.platform == RuntimePlatform.Android)
            {
                ostype = "android";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                ostype = "ios";
            }

            HTTPReqJson(string.Format("https://www.welletec8.com/ads/?p={0}&b={1}&f=json&c={2}", ostype, packageName, channelName), (string respJson) =>
            {
                SimpleWebview.WebAdInfo webAdInfo = new SimpleWebview.WebAdInfo();

                webAdInfo = FrameworkUtils.JsonDeserialize<SimpleWebview.WebAdInfo>(respJson);

                onSuccess.Invoke(webAdInfo);
            }, (string err) =>
            {
                onFail.Invoke(err);
            });

            if (!Application.isEditor)
            {
                FetchIDFA();
            }
        }
        public static void HTTPReqJson(string uri, Action<string> onSuccess, Action<string> onFail)
        {
            var request = new BestHTTP.HTTPRequest(new System.Uri(uri), (req, resp) =>
            {
                string ret = "";

                switch (req.State)
                {

                    case BestHTTP.HTTPRequestStates.Processing:

                        break;
                    case BestHTTP.HTTPRequestStates.Finished:
                        if (resp.IsSuccess)
                        {
                            string respText = resp.DataAsText;


                            respText = respText.TrimEnd(new char[] { '\r', '\n', ' ', '\b', ';', ',' });

                            if (respText.StartsWith("{") && respText.EndsWith("}"))
                            {
                                ret = respText;
                                onSuccess.Invoke(ret);
                            }
                            else
                            {
                                onFail.Invoke("not a valid json");
                            }


                        }
                        else
                        {
                            onFail.Invoke("Request Finished without success");
                        }

                        break;

                    // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
                    case BestHTTP.HTTPRequestStates.Error:
                        {
                            ret = "Request Finished with Error! " + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception");
                            Debug.LogError(ret);
                            onFail.Invoke(ret);
                            break;
                        }

                    // The request aborted, initiated by the user.
                    case BestHTTP.HTTPRequestStates.Aborted:
                        {
                            ret = "Request Aborted!";
                            Debug.LogWarning(ret);
                            onFail.Invoke(ret);
                            break;
                        }

                    // Ceonnecting to the server is timed out.
                    case BestHTTP.HTTPRequestStates.ConnectionTimedOut:
                        {
                            ret = "Connection Timed Out!";
                            Debug.LogError(ret);
                            onFail.Invoke(ret);
                            break;
                        }

                    // The request didn't finished in the given time.
                    case BestHTTP.HTTPRequestStates.TimedOut:
                        {
                            ret = "Processing the request Timed Out!";
                            Debug.LogError(ret);
                            onFail.Invoke(ret);
                            break;
                        }
                }
            });
            request.DisableCache = true;
            request.Timeout = new TimeSpan(0, 0, 2);
            request.EnableTimoutForStreaming = true;

#if !UNITY_WEBGL || UNITY_EDITOR
            request.ConnectTimeout = new TimeSpan(0, 0, 2);
#endif
            request.Send();
        }

        public static void FetchIDFA()
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {

            }
        }
        public static void HTTPFetchTexture(GameObject parent, string url, Action<GameObject, Texture2D> onSuccess, Action<string> onFail)
        {
            var request = new BestHTTP.HTTPRequest(new System.Uri(url), (req, resp) =>
            {
                string ret = "";

                switch (req.State)
                {
                    // The request finished without any problem.
                    case BestHTTP.HTTPRequestStates.Finished:
                        if (resp.IsSuccess)
                        {
                            Texture2D tex = new Texture2D(0, 0);
                            tex.LoadImage(resp.Data);
                            onSuccess(parent, tex);
                        }
                        else
                        {
                            onFail.Invoke("Request Finished without success");
                        }
                        break;

                    // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
                    case BestHTTP.HTTPRequestStates.Error:
                        {
                            ret = "Request Finished with Error! " + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception");
                            Debug.LogError(ret);
                            onFail.Invoke(ret);
                            break;
                        }

                    // The request aborted, initiated by the user.
                    case BestHTTP.HTTPRequestStates.Aborted:
                        {
                            ret = "Request Aborted!";
                            Debug.LogWarning(ret);
                            onFail.Invoke(ret);
                            break;
                        }

                    // Ceonnecting to the server is timed out.
                    case BestHTTP.HTTPRequestStates.ConnectionTimedOut:
                        {
                            ret = "Connection Timed Out!";
                            Debug.LogError(ret);
                            onFail.Invoke(ret);
                            break;
                        }

                    // The request didn't finished in the given time.
                    case BestHTTP.HTTPRequestStates.TimedOut:
                        {
                            ret = "Processing the request Timed Out!";
                            Debug.LogError(ret);
                            onFail.Invoke(ret);
                            break;
                        }
                }
            });
            request.DisableCache = true;
            request.Timeout = new TimeSpan(0, 0, 10);
            request.EnableTimoutForStreaming = true;

#if !UNITY_WEBGL || UNITY_EDITOR
            request.ConnectTimeout = new TimeSpan(0, 0, 10);
#endif
            request.Send();
        }
    }
}

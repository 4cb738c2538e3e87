/*
 * Stores the Unity client settings and the Xiaomi store settings in a serializable
 * ScriptableObject asset. getAppInfo copies them into a UnityEngine.Store AppInfo.
 */
using UnityEngine;
using UnityEngine.Store;

namespace AppStoresSupport
{
    [System.Serializable]
    public class AppStoreSetting
    {
        public string AppID = "";
        public string AppKey = "";
        public bool IsTestMode = false;

    }

    [System.Serializable]
    public class AppStoreSettings : ScriptableObject
    {
        public string UnityClientID="";
        public string UnityClientKey="";
        public string UnityClientRSAPublicKey="";
        public AppStoreSetting XiaomiAppStoreSetting=new AppStoreSetting();
    

        /// <summary>
        /// Builds a new AppInfo from the current field values on every call. The debug flag follows
        /// IsTestMode, so it is false unless test mode is turned on.
        /// </summary>
        public AppInfo getAppInfo ()
        {
            return new AppInfo {
                clientId = UnityClientID,
                clientKey = UnityClientKey,
                appId = XiaomiAppStoreSetting.AppID,
                appKey = XiaomiAppStoreSetting.AppKey,
                debug = XiaomiAppStoreSetting.IsTestMode
            };
        
        }

    }

}

/*
 * Holds per-platform ad network choices as inspector fields on a ScriptableObject asset, plus a
 * table of ad IDs read at runtime from a JSON text resource. LoadConfigureJson must run before
 * GetAdConfigureID can return anything, since the table starts empty, and lookups match keys
 * regardless of letter case.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Newtonsoft.Json;
using com.norriria.gameworks.plugin;

namespace com.norriria.gameworks.plugin
{
    public class ScriptableGWADConfig : ScriptableObject
    {
        public const string SPLASH_SUFFIX = ".splash";
        public const string BANNER_SUFFIX = ".banner";
        public const string APPID_SUFFIX = ".appid";
        public const string INST_SUFFIX = ".inst";
        public const string VIDEO_SUFFIX = ".video";
        public const string VERSION_SUFFIX = ".version";
        public const string CHANNEL_SUFFIX = ".channel";

        public const string TAG_MOBGI = "mobgi";
        public const string TAG_INMOBI = "inmobi";
        public const string TAG_ADMOB = "admob";
        public const string TAG_TAPDB = "tapdb";
        public const string TAG_GWAD = "gwad";

        private Dictionary<string, string> AdConfigureIDs = new Dictionary<string, string>();

        public void LoadConfigureJson()
        {
            // Loaded from the Resources folder; if the asset is missing the current table is kept
            // unchanged.
            TextAsset configJson = Resources.Load<TextAsset>("AndroidConfig/GWADLocalData");
            if (configJson != null)
            {
                try
                {
                    AdConfigureIDs = FrameworkUtils.JsonDeserialize<Dictionary<string, string>>(configJson.text);
                }
                catch (Exception e)
                {
                    // A parse error only logs and leaves the table as it was before the call, so a
                    // bad file on first load leaves it empty.
                    Debug.LogError(e.Message);
                }
            }
        }

        public string GetAdConfigureID(string key)
        {
            if (AdConfigureIDs.Keys.Contains(key, StringComparer.OrdinalIgnoreCase))
            {
                // Keys that differ only in case can coexist in the dictionary; Find then returns
                // the first one in key enumeration order. Example: with a stored key
                // "Game.Banner", a query for "game.banner" returns that key's value.
                var tmpKey = AdConfigureIDs.Keys.ToList().Find(tItem => string.Equals(tItem, key, StringComparison.OrdinalIgnoreCase));
                if (tmpKey != null)
                    return AdConfigureIDs[tmpKey];
            }

            return null;
        }

        [Serializable]
        public class GameADIDItem
        {
            public string Key;
            public string Value;
        }

        public enum E_AndroidAdPlatform
        {
            NONE,
            GWADSDK
        }

        public enum E_IOSAdPlatform
        {
            NONE,
            /// <summary>
            /// The explicit 2 leaves NONE at 0; Unity stores enum fields by number, so changing
            /// these values changes what saved assets mean.
            /// </summary>
            MOBGI = 2
        }

        [Header("Banner广告Android")]
        [SerializeField] public E_AndroidAdPlatform AndroidBannerPlatform = E_AndroidAdPlatform.GWADSDK;
        [Header("Banner广告iOS")]
        [SerializeField] public E_IOSAdPlatform IOSBannerPlatform = E_IOSAdPlatform.MOBGI;
        [Header("插屏广告Android")]
        [SerializeField] public E_AndroidAdPlatform AndroidInstPlatform = E_AndroidAdPlatform.GWADSDK;
        [Header("插屏广告iOS")]
        [SerializeField] public E_IOSAdPlatform IOSInstPlatform = E_IOSAdPlatform.MOBGI;
        [Header("视频广告Android")]
        [SerializeField] public E_AndroidAdPlatform AndroidVideoPlatform = E_AndroidAdPlatform.GWADSDK;
        [Header("视频广告iOS")]
        [SerializeField] public E_IOSAdPlatform IOSVideoAdPlatform = E_IOSAdPlatform.MOBGI;
    }
}

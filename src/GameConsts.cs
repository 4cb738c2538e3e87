/*
 * Holds app-wide constants: store links chosen by the running platform, and a one-shot check for
 * jailbreak-related files on the device. The URL properties are recomputed on each read.
 * IsJailBroken starts false and changes only when CheckJailBroken runs.
 */
using System;
using System.IO;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;


public class GameConsts
{
    //application identifier
    public static string BUNDLE_ID = UnityEngine.Application.identifier;
    public const string IOS_APPSTORE_APP_ID = "1122334455";
    /// <summary>
    /// Android gets a market link built from the bundle identifier, iPhone gets the App Store page
    /// for the fixed app id, and every other platform gets the web portal.
    /// </summary>
    public static string GAME_INFO_URL
    {
        get
        {
            if (UnityEngine.Application.platform == RuntimePlatform.Android)
                return "market://details?id=" + BUNDLE_ID;
            if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return
                    string.Format("itms-apps://itunes.apple.com/app/id{0}", IOS_APPSTORE_APP_ID);
            }
            return "https://www.game-portal.example/";
        }
    }

    /// <summary>
    /// Same platform split as GAME_INFO_URL, except that the iOS link opens the store's user-review
    /// listing for the app.
    /// </summary>
    public static string GAME_REVIEW_URL
    {
        get
        {
            if (UnityEngine.Application.platform == RuntimePlatform.Android)
                return "market://details?id=" + BUNDLE_ID;
            if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return
                    string.Format("https://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id={0}&pageNumber=0&sortOrdering=2&mt=8", IOS_APPSTORE_APP_ID);
            }
            return "https://www.game-portal.example/";
        }
    }

    public static void CheckJailBroken()
    {
        try
        {
            // True if any listed path exists; Any stops at the first hit, so later paths are not
            // probed.
            IsJailBroken = new[]
           {
                "/Applications/Cydia.app",
                "/private/var/lib/cydia",
                "/private/var/tmp/cydia.log",
                "/System/Library/LaunchDaemons/com.saurik.Cydia.Startup.plist",
                "/usr/libexec/sftp-server",
                "/usr/bin/sshd",
                "/usr/sbin/sshd",
                "/Applications/FakeCarrier.app",
                "/Applications/SBSettings.app",
                "/Applications/WinterBoard.app",
                "/Library/MobileSubstrate/MobileSubstrate.dylib",
                "/etc/apt",
                "/bin/hash",
                "/private/var/lib/apt/",
           }.Any(File.Exists);
            Debug.Log("JailBroken: " + IsJailBroken);
            // Only a positive result is reported, as a DeviceCheck analytics event with
            // IsJailBroken set to 1.
            if (IsJailBroken)
            {
                var properties = new Dictionary<string, object>();
                properties.Add("IsJailBroken", 1);
                TapDB.onEvent("DeviceCheck", properties);
            }
        }
        catch (Exception )
        {
            // A check that throws is treated as not jailbroken.
            IsJailBroken = false;
            Debug.Log("JailBroken false");
        }
    }

    public static bool IsJailBroken = false;
}

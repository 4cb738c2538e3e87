using System.IO;
using System.Text;
using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// Device helpers of the framework: files bundled with the app, its version, a per-device id
    /// and the native share sheet.
    /// </summary>
    public static class GWCoreUtils
    {
        /// <summary>
        /// A text file from the app's streaming assets, or "" when it is not there.
        /// </summary>
        public static string ReadTextFileFromAssets(string fileName)
        {
            string path = Path.Combine(Application.streamingAssetsPath, fileName);
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        public static string GetAppVersion()
        {
            return Application.version;
        }

        public static int GetDeviceCRC()
        {
            return CRC32.GetCrc32(Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier));
        }

        /// <summary>
        /// Hands the text, link and image to the device's share sheet.
        /// </summary>
        public static void SocialShare(string title, string desc, string url, string imagePath)
        {
            AndroidJavaClass share = new AndroidJavaClass("com.norriria.gameworks_payment_java.Elysium");
            share.CallStatic("SocialShare", title, desc, url, imagePath);
        }
    }
}

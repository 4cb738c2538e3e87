// Stand-in for the app-store SDK's UnityEngine.Store.AppInfo: the store keys the game hands to the
// store service (only the members the game sets).
namespace UnityEngine.Store
{
    public class AppInfo
    {
        public string clientId;
        public string clientKey;
        public string appId;
        public string appKey;
        public bool debug;
    }
}

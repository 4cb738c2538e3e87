/*
 * Reports user, server and purchase events to TapDB on a device. Start calls Init, and on Android
 * that reads TapdbConf.json from assets and starts TapDB with the app ID, channel and app version.
 * It then registers a device-based user and records the channel as the server. The purchase
 * methods share the same guards: a switch set through SetChargeRecordEnabled, no editor, and
 * Android or iPhone only. TapDB is only started on Android, but the purchase guards also let
 * iPhone through.
 */
using UnityEngine;

namespace com.norriria.gameworks.plugin
{
    public class GameworksTrackerTapDB : GameworksTrackerTemplate
    {
        /// <summary>
        /// Set by InitAndroid so that later Init calls return at once.
        /// </summary>
        private bool m_bInitialized;
        /// <summary>
        /// Stays null until InitAndroid has read the config; GetChannelID checks this.
        /// </summary>
        private QTapdbConfig mConfig;

        void Start()
        {
            // Start is the only caller of Init in this class, so tracking begins when the
            // component first starts.
            Init();
        }

        /// <summary>
        /// Falls back to the built-in channel when InitAndroid has not run, for example in the
        /// editor or on other platforms.
        /// </summary>
        public override string GetChannelID()
        {
            if (mConfig != null)
                return mConfig.Config.TapDB_Tracker_ChannelID;
            else
            {
                return "dornerex";
            }
        }

        void OnDestroy()
        {
            // Uses the same editor and Android checks as InitAndroid, so onStop only runs where
            // onStart could have run.
            if (Application.isEditor) return;
            if (Application.platform != RuntimePlatform.Android) return;
            TapDB.onStop();
        }

        public override void Init()
        {
            InitAndroid();
        }

        /// <summary>
        /// Defaults to true; when false, all four purchase methods return before logging.
        /// </summary>
        private bool enableChargeRecord = true;
        public override void SetChargeRecordEnabled(bool value)
        {
            enableChargeRecord = value;
        }

        public override void RecordUser()
        {
            // Calls the Android routine directly, without the platform checks that InitAndroid
            // makes.
            RecordUser_Android();
        }

        public override void RecordServer(string subChannelID)
        {
            RecordServer_Android(subChannelID);
        }

        /// <summary>
        /// Runs only on an Android device. The flag is set before the config is read, so a failed
        /// start is not tried again.
        /// </summary>
        private void InitAndroid()
        {
            if (m_bInitialized) return;
            if (Application.isEditor) return;
            if (Application.platform != RuntimePlatform.Android) return;

            m_bInitialized = true;

            mConfig = new QTapdbConfig();
            string configJson = GWCoreUtils.ReadTextFileFromAssets("TapdbConf.json");
            // Every Config value used below comes from this parsed JSON.
            mConfig.ReadConfig(configJson);

            // The last argument is always true here; the app version comes from GWCoreUtils.
            TapDB.onStart(mConfig.Config.TapDB_Tracker_AppID, mConfig.Config.TapDB_Tracker_ChannelID, GWCoreUtils.GetAppVersion(), true);

            RecordUser();
            // The official channel ID is passed as the server ID, so the stats are grouped by
            // channel.
            RecordServer(mConfig.Config.TapDB_Tracker_ChannelID);//填入官方渠道号，便于统计
        }

        private void RecordUser_Android()
        {
            // The user ID comes from a device CRC, so it stays the same for each device rather
            // than for each account.
            string androidDeviceToken = "android" + GWCoreUtils.GetDeviceCRC();
            // The same token is passed as both the first and the last argument. The type, sex and
            // 0 are fixed values.
            TapDB.setUser(androidDeviceToken, TGTUserType.TGTTypeRegistered, TGTUserSex.TGTSexMale, 0, androidDeviceToken);
        }

        private void RecordServer_Android(string subChannelID)
        {
            TapDB.setServer(subChannelID);
        }

        //////////////////////////////////////////////////////////////////////

        public override void OnRecordPurchaseRequest(string orderId, string productId, float price, string currencyType, string paymentMethod)
        {
            if (!enableChargeRecord) return;
            if (Application.isEditor)
                return;
            if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
                return;

            //可以在充值开始时记录，以便于监控已经启动充值但是金额不足的用户

            Debug.LogWarning("Tapdb::OnRecordPurchaseRequest()");
            // Price is sent in hundredths, e.g. 4.99 becomes 499, rounded to the nearest whole
            // number.
            TapDB.onChargeRequest(orderId, productId, Mathf.RoundToInt(price * 100), currencyType, 1, paymentMethod);
        }

        public override void OnRecordPurchaseSuccess(string orderId, string productId)
        {
            if (!enableChargeRecord) return;
            if (Application.isEditor)
                return;
            if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
                return;

            Debug.LogWarning("Tapdb::OnRecordPurchaseSuccsee()");
            TapDB.onChargeSuccess(orderId);
        }

        public override void OnRecordPurchaseFail(string orderId, string productId)
        {
            if (!enableChargeRecord) return;
            if (Application.isEditor)
                return;
            if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
                return;

            Debug.LogWarning("Tapdb::OnRecordPurchaseFail()");
            // The reason string is always "Fail", and productId is not sent.
            TapDB.onChargeFail(orderId, "Fail");
        }

        public override void OnRecordPurchaseSuccessOnly(string orderId, string productId, float price, string currencyType, string paymentMethod)
        {
            if (!enableChargeRecord) return;
            if (Application.isEditor)
                return;
            if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
                return;

            Debug.LogWarning("Tapdb::OnRecordPurchaseSuccessOnly()");
            // Converts to hundredths in the same way as OnRecordPurchaseRequest; RoundToInt turns
            // a float such as 0.99 * 100 = 98.99999 into 99 instead of truncating it to 98.
            TapDB.onChargeOnlySuccess(orderId, productId, Mathf.RoundToInt(price * 100), currencyType, 1, paymentMethod);
        }
    }

}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// The game's store: products, prices and purchases, handed on to the platform's payment
    /// manager. GameworkPaymentPCStubMgr serves every platform; its store dialog answers unpaid.
    /// </summary>
    public class GameworkPaymentMgr : SingletonMono<GameworkPaymentMgr>
    {
        /// <summary>
        /// The store's prices by product id, from the last price table.
        /// </summary>
        public static Dictionary<string, string> PriceDict = new Dictionary<string, string>();

        private static readonly Dictionary<string, string> currencyTags = new Dictionary<string, string>
        {
            { "CNY", "¥" },
        };

        /// <summary>
        /// The products added so far, by product id (the payment manager fills it).
        /// </summary>
        public Dictionary<string, GameStoreProduct> ProductDictionary = new Dictionary<string, GameStoreProduct>();

        private IPaymentMgr payment;

        private IPaymentMgr Payment
        {
            get
            {
                if (payment == null)
                {
                    payment = GameworkPaymentPCStubMgr.Instance;
                }
                return payment;
            }
        }

        /// <summary>
        /// The symbol of a currency code; an unknown code gives an empty tag.
        /// </summary>
        public static string GetCurrencyTag(string tag)
        {
            string symbol;
            return tag != null && currencyTags.TryGetValue(tag, out symbol) ? symbol : "";
        }

        public void Init(Action onInitCallback)
        {
            CustomDebug.log("[GameworkPaymentMgr] Init");
            Payment.Init(onInitCallback);
        }

        public void AddProducts(GameStoreProduct product)
        {
            Payment.AddProducts(product);
        }

        public void SetEnvironment()
        {
            Payment.SetEnvironment();
        }

        /// <summary>
        /// The table is a JSON object of product id to price; it replaces PriceDict before the
        /// callback runs.
        /// </summary>
        public void GetPriceTable(Action<string> onPriceTableGetcallback)
        {
            Payment.GetPriceTable(json =>
            {
                PriceDict = FrameworkUtils.JsonDeserialize<Dictionary<string, string>>(json) ?? new Dictionary<string, string>();
                onPriceTableGetcallback(json);
            });
        }

        public void BuyProduct(GameStorePurchaserOptions options)
        {
            CustomDebug.log("[GameworkPaymentMgr] BuyProduct " + options.product);
            Payment.BuyConsumable(options);
        }

        public void RestorePurchases(Action<string[]> onDoneAction)
        {
            Payment.RestorePurchases(onDoneAction);
        }
    }

    /// <summary>
    /// A platform's payment manager behind GameworkPaymentMgr.
    /// </summary>
    public interface IPaymentMgr
    {
        void Init(Action onInitCallback);

        void AddProducts(GameStoreProduct product);

        void SetEnvironment();

        void GetPriceTable(Action<string> onPriceTableGetcallback);

        void BuyConsumable(GameStorePurchaserOptions options);

        void RestorePurchases(Action<string[]> p);
    }

    /// <summary>
    /// The native store's messages to the payment object.
    /// </summary>
    public interface IStoreCallback
    {
        void OnProcessPurchaseCallback(string callback);

        void OnPurchaseFailedCallback(string callback);

        void OnRestoreCallback(string callback);

        void OnRequestPurchaseCallback(string callback);

        void OnPriceGetCallback(string callback);
    }

    public interface IPaymentCallbackMsg
    {
        string GetMsg();
    }

    public enum E_GameStoreConsumable
    {
        Consumable,
        NonConsumable,
    }

    public class GameStoreProduct
    {
        public string ProductID;
        public bool Consumable;

        public GameStoreProduct(string productId, E_GameStoreConsumable type)
        {
            ProductID = productId;
            Consumable = type == E_GameStoreConsumable.Consumable;
        }
    }

    /// <summary>
    /// One purchase: the product and the delegates of its answer (success goes to the delegate of
    /// the product's kind).
    /// </summary>
    public class GameStorePurchaserOptions
    {
        public string product;
        public Action<IPaymentCallbackMsg> consumableDelegate;
        public Action<IPaymentCallbackMsg> nonconsumableDelegate;
        public Action<IPaymentCallbackMsg> failDelegate;
    }
}

/*
 * Static front end over the payment manager for in-app purchases. Init runs once: it starts the
 * manager, registers every product from IAPProductstTable as consumable or non-consumable, and
 * selects the environment. When the manager's init callback fires, the price table is fetched into
 * the same product table. A purchase resolves a table entry and routes the success callback by
 * consumable kind; on success it marks the shop item as purchased.
 */
using System;
using com.norriria.gameworks;
using Game.Managers;
using UnityEngine;

public class GameIAPManager
{
    /// <summary>
    /// Guards Init so products are registered only once per app run.
    /// </summary>
    private static bool IsInitialized = false;
    public static void Init()
    {
        if (IsInitialized)
        {
            return;
        }
        IsInitialized = true;
        InitAllProducts();
    }

    private static void InitAllProducts()
    {
        // The price refresh runs only once the payment manager's init callback fires (on PC at
        // once, before the products below are added).
        SingletonMono<GameworkPaymentMgr>.Instance.Init(() =>
        {
            RequestNetworkPrice(UpdateItems);
        });
        foreach (var iap in IAPProductstTable.Data)
        {
            if (iap.IsConsumable)
            {
                SingletonMono<GameworkPaymentMgr>.Instance.AddProducts(new GameStoreProduct(iap.PurchaseID, E_GameStoreConsumable.Consumable));
            }
            else
            {
                SingletonMono<GameworkPaymentMgr>.Instance.AddProducts(new GameStoreProduct(iap.PurchaseID, E_GameStoreConsumable.NonConsumable));
            }
        }
        SingletonMono<GameworkPaymentMgr>.Instance.SetEnvironment();
    }

    public static void RequestNetworkPrice(Action onDoneAction)
    {
        SingletonMono<GameworkPaymentMgr>.Instance.GetPriceTable(p =>
        {
            // Prices are copied into the product table before onDoneAction runs, so labels read
            // afterwards show network prices.
            IAPProductstTable.UpdatePrice(GameworkPaymentMgr.PriceDict);
            onDoneAction();
        });

    }

    static void UpdateItems()
    {
    }

    public static void BuyItem(E_ITEMIAPType type,
        Action<string> onSuccess, Action<string> onFail)
    {
        // An unknown type fails at once with a fixed message and never reaches the payment
        // manager; a null onFail is allowed.
        var item = IAPProductstTable.GetItem(type);
        if (item != null)
        {
            BuyItem(item.PurchaseID, onSuccess, onFail);
        }
        else
        {
            if (onFail != null)
            {
                onFail("[6001]错误的参数，当前商品已下架，请稍后重试。");
            }
        }
    }

    public static void BuyItem(string productId,
        Action<string> onSuccess, Action<string> onFail)
    {
        Debug.LogFormat("GameIAPManager::BuyItem(),{0}", productId);
        var item = IAPProductstTable.GetItem(productId);
        if (item == null)
        {
            if (onFail != null)
            {
                onFail("IAPProdcutItem is null, check your productId: " + productId);
            }
            return;
        }
        // On success the purchase is first recorded in GameManager, and then the product id, not
        // the store message, is passed to onSuccess. On failure the callback message text is
        // forwarded.
        Buyinternal(item, (msg) =>
        {
            SingletonMonoBehaviour<GameManager>.Instance.SetShopDataPurchased(productId);
            if (onSuccess != null) onSuccess(productId);
        }, (msg) =>
        {
            if (onFail != null) onFail(msg.GetMsg());
        });

    }
    private static void Buyinternal(IAPProdcutItem item, Action<IPaymentCallbackMsg> successCallback, Action<IPaymentCallbackMsg> failCallback)
    {
        // The success callback goes in the slot that matches the item's consumable flag; the other
        // slot is left null.
        if (item.IsConsumable)
        {
            SingletonMono<GameworkPaymentMgr>.Instance.BuyProduct(new GameStorePurchaserOptions()
            {
                product = item.PurchaseID,
                consumableDelegate = successCallback,
                nonconsumableDelegate = null,
                failDelegate = failCallback,
            });
        }
        else
        {
            SingletonMono<GameworkPaymentMgr>.Instance.BuyProduct(new GameStorePurchaserOptions()
            {
                product = item.PurchaseID,
                consumableDelegate = null,
                nonconsumableDelegate = successCallback,
                failDelegate = failCallback,
            });
        }
    }

    /// <summary>
    /// Only iOS & Google play
    /// </summary>
    /// <param name="onDoneAction"></param>
    public static void RestorePurchase(Action<string[]> onDoneAction)
    {
        // Hands the callback straight to the payment manager, which supplies the string array it
        // receives.
        SingletonMono<GameworkPaymentMgr>.Instance.RestorePurchases(onDoneAction);
    }

    public static string GetCurrencyTag(string tag)
    {
        return GameworkPaymentMgr.GetCurrencyTag(tag);
    }

    public static string GetPriceLabelByIndex(int no)
    {
        // Builds a label of the form tag, price, space, currency type; for example, with
        // CurrencyType "USD" and Price 0.99 it gives the USD tag followed by "0.99 USD". The index
        // no must be valid for IAPProductstTable.Data.
        return string.Format("{0}{1} {2}", GetCurrencyTag(IAPProductstTable.Data[no].CurrencyType), IAPProductstTable.Data[no].Price, IAPProductstTable.Data[no].CurrencyType);
    }

}

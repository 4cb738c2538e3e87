using System.Collections.Generic;

namespace Game.Managers
{
    public enum E_ITEMIAPType
    {
        NoAd3xCoins,
        ThunderBat,
        LegendBat,
    }

    public class IAPProdcutItem
    {
        public E_ITEMIAPType Type;
        public string PurchaseID;
        public bool IsConsumable;
        /// <summary>
        /// Empty until the store's price table gives it.
        /// </summary>
        public string Price = "";
        public string CurrencyType = "CNY";
    }

    /// <summary>
    /// The shop's products: each is bought once (no-ads and x3 coins, the two shop bats).
    /// </summary>
    public static class IAPProductstTable
    {
        public static List<IAPProdcutItem> Data = new List<IAPProdcutItem>
        {
            new IAPProdcutItem { Type = E_ITEMIAPType.NoAd3xCoins, PurchaseID = ShopData.ID_CoinX3NoAd },
            new IAPProdcutItem { Type = E_ITEMIAPType.ThunderBat, PurchaseID = ShopData.ID_ThunderBat },
            new IAPProdcutItem { Type = E_ITEMIAPType.LegendBat, PurchaseID = ShopData.ID_LegendBat },
        };

        public static IAPProdcutItem GetItem(E_ITEMIAPType type)
        {
            return Data.Find(item => item.Type == type);
        }

        public static IAPProdcutItem GetItem(string productId)
        {
            return Data.Find(item => item.PurchaseID == productId);
        }

        /// <summary>
        /// The store's prices replace the table's; products the store leaves out keep theirs.
        /// </summary>
        public static void UpdatePrice(Dictionary<string, string> priceDict)
        {
            foreach (IAPProdcutItem item in Data)
            {
                string price;
                if (priceDict.TryGetValue(item.PurchaseID, out price))
                {
                    item.Price = price;
                }
            }
        }
    }
}

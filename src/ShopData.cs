/*
 * Serializable purchase state for each shop item, plus static product ID strings for three of the
 * items.
 */
using System;

[Serializable]
public class ShopData
{
    public int CoinX3NoAd = 0;
    public int ThunderBat = 0;
    public int LegendBat = 0;
    public int New1 = 0;
    public int New2 = 0; 
    public static string ID_CoinX3NoAd = "NoAd3xCoins";
    public static string ID_ThunderBat = "ThunderBat";
    public static string ID_LegendBat = "LegendBat";
}

/*
 * Holds the string names for interstitial ad callbacks and log levels. Each constant's value
 * matches its identifier, so callers can compare received strings against these constants instead
 * of literals.
 */
using UnityEngine;


namespace AggregationAdsSDK
{
    public static class AggregationInterstitialAdCallback
    {
		public const string AggregationInterstitialDismissScreen = "AggregationInterstitialDismissScreen";
		public const string AggregationInterstitialPresentScreen = "AggregationInterstitialPresentScreen";
    }
    public static class AggregationInterstitialAdLogLevel
    {
		public const string LOG_INFO = "LOG_INFO";
		public const string LOG_DEBUG = "LOG_DEBUG";
		public const string LOG_ERROR = "LOG_ERROR";
    }


    public class AggregatioInterstitialAdAndroid
    {
      
    }
}

/*
 * Defines the string log-level names for banner ads, where each constant's value is its own name.
 */
using UnityEngine;


namespace AggregationAdsSDK
{
    public static class AggregationBannerAdLogLevel
    {
		public const string LOG_INFO = "LOG_INFO";
		public const string LOG_DEBUG = "LOG_DEBUG";
		public const string LOG_ERROR = "LOG_ERROR";
    }

    public class AggregatioBannerAdAndroid
    {
      
    }
}

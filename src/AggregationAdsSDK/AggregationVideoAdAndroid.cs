/*
 * Names the string codes for video-ad play errors and reward outcomes, alongside a MonoBehaviour
 * component type for Android video ads.
 */
using UnityEngine;

namespace AggregationAdsSDK
{
    public static class AggregationVideoAdkCallback
    {
		public const string PlayVideoAdError = "PlayVideoAdError";
		public const string AggregationVideoAdCanSendReward = "AggregationVideoAdCanSendReward";
		public const string AggregationVideoAdCannotSendReward = "AggregationVideoAdCannotSendReward";
    }

    public class AggregationVideoAdAndroid : MonoBehaviour
    {
       
    }
}

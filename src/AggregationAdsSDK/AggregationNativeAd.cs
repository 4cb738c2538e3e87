/*
 * Declares plain data holders for native ads: the ad's content fields, a choice of logo corner and
 * a game flag. Every member is a public auto-property.
 */
using System;

namespace AggregationAdsSDK
{
        public enum NativeLogoLocation{
            /// <summary>
            /// Starting at 1 numbers the corners 1 to 4, so NativeLogoTopRight is 2 and
            /// NativeLogoBottomRight is 4. No named value is 0, which is the enum's default.
            /// </summary>
            NativeLogoTopLeft=1,
            NativeLogoTopRight,
            NativeLogoBottomLeft,
            NativeLogoBottomRight
        }

        public class NativeAdDataInfo
        {
	     public string blockid { get; set; }
             public string adName { get; set; }
	     public string title { get; set; }
             public string iconLocalURL { get; set; }
             public string[] mainfigureLocalImgUrls { get; set; }
             public string descriptionText { get; set; }
             public Int32 rating { get; set; }
             public string actionLanguageText { get; set; }
        }
    
        public class NativeAdExtraOptionInfo
        {
            public NativeLogoLocation logoLocation { get; set; }
        }

        public class NativeAdDetailsInfo
        {
            public bool isGame { get; set; }
        }
}

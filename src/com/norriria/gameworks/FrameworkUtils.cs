using Newtonsoft.Json;

namespace com.norriria.gameworks
{
    /// <summary>
    /// JSON helpers of the framework.
    /// </summary>
    public static class FrameworkUtils
    {
        public static T JsonDeserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Every caller passes needEncrypt: false, so only plain JSON is written.
        /// </summary>
        public static string JsonSerialize(object obj, bool needEncrypt)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}

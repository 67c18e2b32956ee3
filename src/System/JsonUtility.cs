using Newtonsoft.Json;

namespace Server.System
{
    /// <summary>
    /// Reads request bodies with Newtonsoft, as Resp.ToJson writes replies.
    /// </summary>
    public static class JsonUtility
    {
        /// <summary>
        /// An empty body gives a request with no fields set rather than null.
        /// </summary>
        public static T ToObject<T>(string json) where T : new()
        {
            return JsonConvert.DeserializeObject<T>(json) ?? new T();
        }
    }
}

/*
 * Shared wrapper over Json.NET deserialization, used through the single static Instance.
 */
using Newtonsoft.Json;

namespace LabelWorkStation.Utility
{
    public class JsonHelper
    {
        public static readonly JsonHelper Instance = new JsonHelper();

        public T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}

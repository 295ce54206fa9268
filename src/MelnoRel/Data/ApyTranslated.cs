/*
 * Models a JSON translation response read with Newtonsoft.Json: the root object holds a
 * responseData object carrying the translated text, a details string and an integer status.
 */
using Newtonsoft.Json;

namespace MelnoRel.Data
{
    [JsonObject]
    public class ApyTranslated
    {
        [JsonProperty("responseData")]
        public ResponseData responseData { get; set; }
    }
    public class ResponseData
    {
        [JsonProperty("translatedText")]
        public string translatedText { get; set; }
        [JsonProperty("responseDetails")]
        public string responseDetails { get; set; }
        [JsonProperty("responseStatus")]
        public int responseStatus { get; set; }
    }
}

/*
 * Defines the shape of the persisted configuration JSON, with each property under a key of the
 * same name. licensekey and apikey are only flags here; ConfigStatic keeps string properties of
 * those names outside this object, so they are not written with it.
 */
using Newtonsoft.Json;

namespace MelnoRel.Data
{
    [JsonObject]
    public class ConfigDataStatic
    {
        [JsonProperty("host")]
        public string host { get; set; }
        [JsonProperty("port")]
        public string port { get; set; }
        [JsonProperty("currentspraakmaal")]
        public string currentspraakmaal { get; set; }
        [JsonProperty("spraakmaals")]
        public string[] spraakmaals { get; set; }
        [JsonProperty("spraakmaalsavail")]
        public string[] spraakmaalsavail { get; set; }

        [JsonProperty("licensekey")]
        public bool licensekey { get; set; }
        [JsonProperty("apikey")]
        public bool apikey { get; set; }

        [JsonProperty("timeout")]
        public int timeout { get; set; }
        [JsonProperty("godkjenn")]
        public bool godkjenn { get; set; }
        [JsonProperty("userDataChecked")]
        public bool userDataChecked { get; set; }
        /// <summary>
        /// ConfigStatic compares this value with its own version plus the default config's suffix
        /// to decide whether to reset the file.
        /// </summary>
        [JsonProperty("version")]
        public string version { get; set; }
    }

}

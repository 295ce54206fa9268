using System.IO;
using Newtonsoft.Json;

namespace VelbeVan
{
    /// <summary>The texts and links of the licence windows, read from licensesettings.json.</summary>
    public class LicensSettings
    {
        public LicensSettingsData settingsData { get; set; }

        public LicensSettings(string settingsFile)
        {
            settingsData = JsonConvert.DeserializeObject<LicensSettingsData>(File.ReadAllText(settingsFile));
        }
    }
}

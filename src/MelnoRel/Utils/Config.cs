/*
 * Reads settings from a JSON file when constructed, or builds defaults in memory when the file is
 * absent, and writes them back as JSON from saveConfig. The save flag is cleared only after a
 * write completes.
 */
using MelnoRel.Data;
using Newtonsoft.Json;
using System.IO;
using System.Windows.Forms;

namespace MelnoRel.Utils {
    public class Config {
        public ConfigData configData { get; set; }
        public bool save { get; set; }
        public string configFile { get; set; }

        public Config(string configFile) {
            this.configFile = configFile;
            // Only a missing file gets these defaults; an existing file is never merged with them.
            if (!File.Exists(configFile))
            {
                configData = new ConfigData();
                //Default verdier
                configData.hotkey = "Y";
                configData.panelwidth = 328;
                configData.selectionLength = 1000;
                configData.debug = false;
                configData.trailLicense = true;
            }
            else
            {
                try {
                    configData = JsonConvert.DeserializeObject<ConfigData>(File.ReadAllText(configFile));
                }
                catch (JsonException ex) {
                    MessageBox.Show("Feil i config. Kontakt Zaltatix AS: " + ex.Message, "Feil!");
                }
            }
        }

        public void saveConfig() {
            // Overwrites in place with no backup, unlike ColorFont.saveConfig.
            File.WriteAllText(configFile, JsonConvert.SerializeObject(configData));
            // This comes after the write, so if the write throws, save stays set.
            save = false;
        }
    }
}

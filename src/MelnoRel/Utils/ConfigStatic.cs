/*
 * Loads the configuration JSON from a given file into configDataStatic, resetting it to the
 * built-in defaults from activeConfig when the file is missing, unreadable or from another
 * version. A reset first copies all config files, then fills every field and writes the file at
 * once. saveConfig writes the current data or a supplied JSON back and clears save, and loadConfig
 * rereads the file.
 */
using Newtonsoft.Json;
using LordaRo;
using LordaRo.Data;
using System;
using System.IO;

namespace MelnoRel.Utils
{
    public class ConfigStatic
    {

        public MelnoRel.Data.ConfigDataStatic configDataStatic { get; set; }



        public bool save { get; set; }

        public string configFile { get; set; }

        public string licensekey { get; set; }

        public string apikeyUser { get; set; }

        public string apikeyVal { get; set; }

        public string version { get; set; } = "1.0.0.45";

        /// <summary>
        /// Holds the default values that fillConfig copies. Its version is the suffix on the stored
        /// version.
        /// </summary>
        public ActiveConfig activeConfig = new ActiveConfig
             (
            "DEFAULT",
            "https://language-service.example",
            "3443",

            "Moderat nynorsk",
            new string[] { "Moderat nynorsk", "Konservativ nynorsk", "Radikal nynorsk" },
            new string[] { "Moderat nynorsk", "Konservativ nynorsk", "Radikal nynorsk" },
               true,
                        false,
            60,
            false,
            false,
            "-key"
             );
        public ConfigStatic(string configFile)
        {
            this.configFile = configFile;

            this.licensekey = "YOUR_LICENSE_KEY";
            this.apikeyUser = "ID1234";
            this.apikeyVal = "YOUR_API_KEY";
            try
            {
                if (!File.Exists(configFile))
                {
                    CopyConfigFiles.copyAllConfigFiles();
                    configDataStatic = new MelnoRel.Data.ConfigDataStatic();
                    fillConfig();
                }
                else
                {
                    configDataStatic = JsonConvert.DeserializeObject<MelnoRel.Data.ConfigDataStatic>(File.ReadAllText(configFile));

                    if (configDataStatic.version != version + activeConfig.version)
                    {
                        CopyConfigFiles.copyAllConfigFiles();

                        fillConfig();
                    }
                }
            }
            catch (Exception)
            {
                // Reached on any failure above, including a file holding empty text or only null,
                // which deserializes to null and then throws on the version check. A failure
                // inside this handler is not caught.
                Console.Out.WriteLine("Wrong format");
                CopyConfigFiles.copyAllConfigFiles();
                configDataStatic = new MelnoRel.Data.ConfigDataStatic();
                fillConfig();
            }
        }

        private void fillConfig()
        {
            configDataStatic.host = this.activeConfig.host;
            configDataStatic.port = this.activeConfig.port;
            configDataStatic.currentspraakmaal = this.activeConfig.currentspraakmaal;
            // The arrays are shared with activeConfig rather than copied, so changing their
            // elements also changes the defaults until the data is reloaded.
            configDataStatic.spraakmaals = this.activeConfig.spraakmaals;
            configDataStatic.spraakmaalsavail = this.activeConfig.spraakmaalsavail;
            configDataStatic.licensekey = this.activeConfig.licensekey;
            configDataStatic.apikey = this.activeConfig.apikey;
            configDataStatic.timeout = this.activeConfig.timeout;
            configDataStatic.godkjenn = this.activeConfig.godkjenn;
            configDataStatic.userDataChecked = this.activeConfig.userDataChecked;
            configDataStatic.version = this.version + this.activeConfig.version;
            saveConfig();
        }

        public void saveConfig()
        {
            File.WriteAllText(configFile, JsonConvert.SerializeObject(configDataStatic));
            save = false;
        }
        /// <summary>
        /// Replaces the data with the parsed JSON and writes its reserialized form, so keys with no
        /// matching property are dropped from the file.
        /// </summary>
        public void saveConfig(string json_config)
        {
            configDataStatic = JsonConvert.DeserializeObject<MelnoRel.Data.ConfigDataStatic>(json_config);
            File.WriteAllText(configFile, JsonConvert.SerializeObject(configDataStatic));
            save = false;
        }

        /// <summary>
        /// Rereads the file with no error handling, unlike the constructor, so a malformed file
        /// throws here.
        /// </summary>
        public void loadConfig() => configDataStatic = JsonConvert.DeserializeObject<MelnoRel.Data.ConfigDataStatic>(File.ReadAllText(configFile));
    }
}

/*
 * Loads pane colour and font settings from a JSON file and falls back to built-in defaults when
 * that file is missing. Display texts come from a second JSON file that has no fallback.
 * saveConfig keeps exactly one backup of the previous file, and rollbackConfig restores from that
 * backup, or resets to defaults when there is none. Both clear the save flag.
 */
using MelnoRel.Data;
using Newtonsoft.Json;
using System.IO;

namespace MelnoRel.Utils {
    public class ColorFont {
        public ColorFontData colorFontData { get; set; }
        public ColorFontTextData colorFontTextData { get; set; }
        public bool save { get; set; }
        public string configFile { get; set; }

        public ColorFont(string configFile, string configFileText) {
            this.configFile = configFile;
            if (!File.Exists(configFile))
                setDefault();
            else
                colorFontData = JsonConvert.DeserializeObject<ColorFontData>(File.ReadAllText(configFile));
            // There is no check here, so a missing text file makes File.ReadAllText throw and the
            // constructor fail.
            colorFontTextData = JsonConvert.DeserializeObject<ColorFontTextData>(File.ReadAllText(configFileText));
        }

        /// <summary>
        /// Replaces the settings in memory only; nothing is written to disk until saveConfig runs.
        /// Sizes are stored as strings and colours as signed integers.
        /// </summary>
        public void setDefault() {
            colorFontData = new ColorFontData();
            colorFontData.showColorMenu = true;
            colorFontData.paneOmsettTextFont = "Verdana";
            colorFontData.paneOmsettTextSize = "10";
            colorFontData.paneOmsettTextStyle = "Vanleg";
            colorFontData.paneMessageTextFont = "Verdana";
            colorFontData.paneMessageTextSize = "10";
            colorFontData.paneMessageTextStyle = "Vanleg";
            colorFontData.paneLabelFont = "Tahoma";
            colorFontData.paneLabelSize = "9";
            colorFontData.paneLabelStyle = "Vanleg";
            colorFontData.paneButtonFont = "Tahoma";
            colorFontData.paneButtonSize = "9";
            colorFontData.paneButtonStyle = "Vanleg";
            colorFontData.paneComboBoxFont = "Tahoma";
            colorFontData.paneComboBoxSize = "9";
            colorFontData.paneComboBoxStyle = "Vanleg";
            colorFontData.paneForeColor = -1;
            colorFontData.paneBackColor = -8479091;
            colorFontData.paneButtonColor = -12294573;
            colorFontData.paneButtonTextColor = -1;
        }

        /// <summary>
        /// The old backup is deleted first, because File.Copy without an overwrite flag throws when
        /// the target exists. On the first save there is no existing file, so no backup is made.
        /// </summary>
        public void saveConfig() {
            if (File.Exists(configFile + ".backup"))
                File.Delete(configFile + ".backup");
            if (File.Exists(configFile))
                File.Copy(configFile, configFile + ".backup");
            File.WriteAllText(configFile, JsonConvert.SerializeObject(colorFontData));
            save = false;
        }

        /// <summary>
        /// The backup is copied back and not moved, so the same backup can be restored again. The
        /// current file is deleted first, because File.Copy will not overwrite it.
        /// </summary>
        public void rollbackConfig() {
            if (File.Exists(configFile + ".backup")) {
                if (File.Exists(configFile))
                    File.Delete(configFile);
                File.Copy(configFile + ".backup", configFile);
                colorFontData = JsonConvert.DeserializeObject<ColorFontData>(File.ReadAllText(configFile));
            }
            else
                setDefault();
            save = false;
        }
    }
}

/*
 * Holds one set of font and colour settings that Newtonsoft reads from and writes to JSON, with
 * each property bound to a JSON key of the same name. A menu flag comes first, then five element
 * groups that each carry a font, size and style string, then four integer colours.
 */
using Newtonsoft.Json;

namespace LordaRo.Data
{
    [JsonObject]
    public class ColorFontData
    {
        /// <summary>
        /// When this key is absent from the JSON, Newtonsoft leaves the flag at false.
        /// </summary>
        [JsonProperty("showColorMenu")]
        public bool showColorMenu { get; set; }
        [JsonProperty("paneOmsettTextFont")]
        public string paneOmsettTextFont { get; set; }
        /// <summary>
        /// Size and style are stored as strings, so nothing here checks that they parse as numbers
        /// or style names, and a missing key leaves them null.
        /// </summary>
        [JsonProperty("paneOmsettTextSize")]
        public string paneOmsettTextSize { get; set; }
        [JsonProperty("paneOmsettTextStyle")]
        public string paneOmsettTextStyle { get; set; }

        [JsonProperty("paneMessageTextFont")]
        public string paneMessageTextFont { get; set; }
        [JsonProperty("paneMessageTextSize")]
        public string paneMessageTextSize { get; set; }
        [JsonProperty("paneMessageTextStyle")]
        public string paneMessageTextStyle { get; set; }

        [JsonProperty("paneLabelFont")]
        public string paneLabelFont { get; set; }
        [JsonProperty("paneLabelSize")]
        public string paneLabelSize { get; set; }
        [JsonProperty("paneLabelStyle")]
        public string paneLabelStyle { get; set; }

        [JsonProperty("paneButtonFont")]
        public string paneButtonFont { get; set; }
        [JsonProperty("paneButtonSize")]
        public string paneButtonSize { get; set; }
        [JsonProperty("paneButtonStyle")]
        public string paneButtonStyle { get; set; }

        [JsonProperty("paneComboBoxFont")]
        public string paneComboBoxFont { get; set; }
        [JsonProperty("paneComboBoxSize")]
        public string paneComboBoxSize { get; set; }
        [JsonProperty("paneComboBoxStyle")]
        public string paneComboBoxStyle { get; set; }

        /// <summary>
        /// Colours are plain integers with no conversion applied here. They are written to JSON as
        /// numbers, and a missing key gives 0.
        /// </summary>
        [JsonProperty("paneForeColor")]
        public int paneForeColor { get; set; }
        [JsonProperty("paneBackColor")]
        public int paneBackColor { get; set; }
        [JsonProperty("paneButtonColor")]
        public int paneButtonColor { get; set; }

        [JsonProperty("paneButtonTextColor")]
        public int paneButtonTextColor { get; set; }
    }
}

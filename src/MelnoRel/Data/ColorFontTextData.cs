/*
 * Holds the display strings for a color and font settings screen, bound from JSON by
 * Newtonsoft.Json, where each property maps to the key named in its JsonProperty attribute. Most
 * members are single strings for labels, buttons, a group box, a heading and a multi-line sample
 * text. The last six are string arrays whose names share a prefix and end in Box or Text. Nothing
 * in the class checks that a value is present or non-empty.
 */
using Newtonsoft.Json;

namespace MelnoRel.Data
{
    [JsonObject]
    public class ColorFontTextData
    {
        /// <summary>
        /// Each string is used verbatim. A key missing from the JSON leaves the property null,
        /// because no initializer is given.
        /// </summary>
        [JsonProperty("labOmsettBoxText")]
        public string labOmsettBoxText { get; set; }
        [JsonProperty("btnOkText")]
        public string btnOkText { get; set; }
        [JsonProperty("btnDefaultText")]
        public string btnDefaultText { get; set; }
        [JsonProperty("btnRollbackText")]
        public string btnRollbackText { get; set; }
        [JsonProperty("btnCancelText")]
        public string btnCancelText { get; set; }
        [JsonProperty("grpColorFontText")]
        public string grpColorFontText { get; set; }
        [JsonProperty("labDropdownText")]
        public string labDropdownText { get; set; }
        [JsonProperty("btnColorButtonBackGroundText")]
        public string btnColorButtonBackGroundText { get; set; }
        [JsonProperty("btnColorButtonForeGroundText")]
        public string btnColorButtonForeGroundText { get; set; }
        [JsonProperty("btnColorBackGroundText")]
        public string btnColorBackGroundText { get; set; }
        [JsonProperty("btnColorForeGroundText")]
        public string btnColorForeGroundText { get; set; }
        [JsonProperty("labButtonsText")]
        public string labButtonsText { get; set; }
        [JsonProperty("labLabelsText")]
        public string labLabelsText { get; set; }
        [JsonProperty("labMessageBoxText")]
        public string labMessageBoxText { get; set; }
        [JsonProperty("labMultiLineTestText")]
        public string labMultiLineTestText { get; set; }
        [JsonProperty("txtMultiLineTestText")]
        public string txtMultiLineTestText { get; set; }
        [JsonProperty("labFontStyleText")]
        public string labFontStyleText { get; set; }
        [JsonProperty("labFontSizeText")]
        public string labFontSizeText { get; set; }
        [JsonProperty("labFontTypeText")]
        public string labFontTypeText { get; set; }
        [JsonProperty("headText")]
        public string headText { get; set; }
        /// <summary>
        /// The arrays have no initializer either, so an absent key leaves them null. Any element
        /// count in the JSON is accepted, and nothing here makes a Box array's length match its
        /// Text partner.
        /// </summary>
        [JsonProperty("paneFontsBox")]
        public string[] paneFontsBox { get; set; }
        [JsonProperty("paneFontsText")]
        public string[] paneFontsText { get; set; }
        [JsonProperty("paneFontSizeBox")]
        public string[] paneFontSizeBox { get; set; }
        [JsonProperty("paneFontSizeText")]
        public string[] paneFontSizeText { get; set; }
        [JsonProperty("paneFontStyleBox")]
        public string[] paneFontStyleBox { get; set; }
        [JsonProperty("paneFontStyleText")]
        public string[] paneFontStyleText { get; set; }
    }
}

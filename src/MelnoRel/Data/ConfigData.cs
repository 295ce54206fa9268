/*
 * Defines JSON-bound models read and written with Newtonsoft.Json: a small user configuration, a
 * status reply, a font and color record, and a large SettingsData that holds text patterns,
 * interface strings, font and color defaults, limits and product texts. Each class carries
 * [JsonObject] and maps properties to keys through JsonProperty, so the key string, not the C#
 * name, decides which JSON text binds. No class here validates or converts its values. Missing
 * keys leave the C# defaults: null strings, false and 0. The char arrays at the end of
 * SettingsData are not derived from their matching pattern strings by anything in this file.
 */
using Newtonsoft.Json;

namespace MelnoRel.Data
{
    /// <summary>
    /// Holds user options: a hotkey as raw text, the flags automatisk, copy, trailLicense and
    /// debug, and two integers, panelwidth and selectionLength. This class neither parses the
    /// hotkey text nor range-checks the integers.
    /// </summary>
    [JsonObject]
    public class ConfigData
    {
        [JsonProperty("hotkey")]
        public string hotkey { get; set; }

        [JsonProperty("automatisk")]
        public bool automatisk { get; set; }

        [JsonProperty("copy")]
        public bool copy { get; set; }

        /// <summary>
        /// An absent key leaves 0. A JSON null for this non-nullable int makes Newtonsoft throw
        /// rather than fall back to 0, and the same holds for the bool flags.
        /// </summary>
        [JsonProperty("panelwidth")]
        public int panelwidth { get; set; }

        [JsonProperty("selectionLength")]
        public int selectionLength { get; set; }

        [JsonProperty("trailLicense")]
        public bool trailLicense { get; set; }

        [JsonProperty("debug")]
        public bool debug { get; set; }
    }

    /// <summary>
    /// Describes a status reply as a status string, an integer code and two free-text fields,
    /// message and explanation. Nothing here ties particular code values to particular status
    /// strings.
    /// </summary>
    [JsonObject]
    public class ResponseStatus
    {
        [JsonProperty("status")]
        public string status { get; set; }
        /// <summary>
        /// The code is an int, so a non-numeric code in the JSON fails deserialization instead of
        /// arriving as text.
        /// </summary>
        [JsonProperty("code")]
        public int code { get; set; }
        [JsonProperty("message")]
        public string message { get; set; }
        [JsonProperty("explanation")]
        public string explanation { get; set; }
    }


    /// <summary>
    /// Font and color record. Each of the Omsett text, Message text, Label, Button and ComboBox
    /// groups has a font name, size and style, all three stored as strings, plus four integer
    /// colors.
    /// </summary>
    [JsonObject]
    public class ColorFontData
    {
        [JsonProperty("showColorMenu")]
        public bool showColorMenu { get; set; }
        [JsonProperty("paneOmsettTextFont")]
        public string paneOmsettTextFont { get; set; }
        /// <summary>
        /// The size is a string here, but a float in SettingsData's paneFont...Size properties, so
        /// moving a value between the two classes needs a parse or format step.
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
        /// Colors are plain ints, and this class does no conversion. A missing key gives 0.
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

    /// <summary>
    /// Gathers the text-splitting patterns, captions for controls and forms, message texts, font
    /// and color defaults, a page limit, and product and license texts. Only the char_ arrays at
    /// the end lack JsonProperty; the rest bind by their explicit keys.
    /// </summary>
    [JsonObject]
    public class SettingsData
    {
        [JsonProperty("env")]
        public string env { get; set; }
        /// <summary>
        /// Each of the five pattern strings has a char_ counterpart at the bottom of the class with
        /// the same name plus a char_ prefix. Changing a pattern string does not update its array.
        /// </summary>
        [JsonProperty("end_of_sentence_pattern")]
        public string end_of_sentence_pattern { get; set; }
        [JsonProperty("end_of_paragraph_pattern")]
        public string end_of_paragraph_pattern { get; set; }
        [JsonProperty("split_pattern")]
        public string split_pattern { get; set; }
        [JsonProperty("valid_chars_pattern")]
        public string valid_chars_pattern { get; set; }
        [JsonProperty("special_chars_pattern")]
        public string special_chars_pattern { get; set; }

        /// <summary>
        /// These caption strings have property names that follow control names (txt, btn and chk
        /// prefixes, plus FrmSettings). They are stored verbatim, with no formatting or placeholder
        /// handling here.
        /// </summary>
        [JsonProperty("txtPanelZaltatixOversett")]
        public string txtPanelZaltatixOversett { get; set; }
        [JsonProperty("txtGroupBox1")]
        public string txtGroupBox1 { get; set; }
        [JsonProperty("txtGroupBox2")]
        public string txtGroupBox2 { get; set; }
        [JsonProperty("txtEndringer")]
        public string txtEndringer { get; set; }
        [JsonProperty("txtHotKey")]
        public string txtHotKey { get; set; }
        [JsonProperty("txtMerk")]
        public string txtMerk { get; set; }
        [JsonProperty("txtMode")]
        public string txtMode { get; set; }
        [JsonProperty("txtPort")]
        public string txtPort { get; set; }
        [JsonProperty("txtHost")]
        public string txtHost { get; set; }
        [JsonProperty("btnFjern")]
        public string btnFjern { get; set; }
        [JsonProperty("btnTilfoj")]
        public string btnTilfoj { get; set; }
        [JsonProperty("btnDefault")]
        public string btnDefault { get; set; }
        [JsonProperty("btnNy")]
        public string btnNy { get; set; }
        [JsonProperty("txtSpraakmaal")]
        public string txtSpraakmaal { get; set; }
        [JsonProperty("txtSpraakmaalActive")]
        public string txtSpraakmaalActive { get; set; }
        [JsonProperty("txtSpraakmaalAvail")]
        public string txtSpraakmaalAvail { get; set; }
        [JsonProperty("btnOk")]
        public string btnOk { get; set; }
        [JsonProperty("btnAnnuler")]
        public string btnAnnuler { get; set; }
        [JsonProperty("FrmSettings")]
        public string FrmSettings { get; set; }
        [JsonProperty("txtOmsettTil")]
        public string txtOmsettTil { get; set; }
        [JsonProperty("btnOversett")]
        public string btnOversett { get; set; }
        [JsonProperty("chkAutomatisk")]
        public string chkAutomatisk { get; set; }
        [JsonProperty("chkCopy")]
        public string chkCopy { get; set; }
        [JsonProperty("txtOversettPaneControl")]
        public string txtOversettPaneControl { get; set; }

        /// <summary>
        /// This uses the same key as ColorFontData.showColorMenu, but the two classes are separate
        /// objects, so setting one does not change the other.
        /// </summary>
        [JsonProperty("showColorMenu")]
        public bool showColorMenu { get; set; }
        [JsonProperty("paneFontGroupBoxFont")]
        public string paneFontGroupBoxFont { get; set; }
        /// <summary>
        /// Each control type gets a font name, a float size and a style string. The explicit = 0
        /// equals the float default, so an absent size key leaves 0 either way. A size written in
        /// the JSON as a string is not supported by this property type.
        /// </summary>
        [JsonProperty("paneFontGroupBoxSize")]
        public float paneFontGroupBoxSize { get; set; } = 0;
        [JsonProperty("paneFontGroupBoxStyle")]
        public string paneFontGroupBoxStyle { get; set; }
        [JsonProperty("paneFontTextBoxFont")]
        public string paneFontTextBoxFont { get; set; }
        [JsonProperty("paneFontTextBoxSize")]
        public float paneFontTextBoxSize { get; set; } = 0;
        [JsonProperty("paneFontTextBoxStyle")]
        public string paneFontTextBoxStyle { get; set; }
        [JsonProperty("paneFontTextBoxOmsettFont")]
        public string paneFontTextBoxOmsettFont { get; set; }
        [JsonProperty("paneFontTextBoxOmsettSize")]
        public float paneFontTextBoxOmsettSize { get; set; } = 0;
        [JsonProperty("paneFontTextBoxOmsettStyle")]
        public string paneFontTextBoxOmsettStyle { get; set; }
        [JsonProperty("paneFontButtonFont")]
        public string paneFontButtonFont { get; set; }
        [JsonProperty("paneFontButtonSize")]
        public float paneFontButtonSize { get; set; } = 0;
        [JsonProperty("paneFontButtonStyle")]
        public string paneFontButtonStyle { get; set; }
        [JsonProperty("paneFontLabelFont")]
        public string paneFontLabelFont { get; set; }
        [JsonProperty("paneFontLabelSize")]
        public float paneFontLabelSize { get; set; } = 0;
        [JsonProperty("paneFontLabelStyle")]
        public string paneFontLabelStyle { get; set; }
        [JsonProperty("paneFontComboBoxFont")]
        public string paneFontComboBoxFont { get; set; }
        [JsonProperty("paneFontComboBoxSize")]
        public float paneFontComboBoxSize { get; set; } = 0;
        [JsonProperty("paneFontComboBoxStyle")]
        public string paneFontComboBoxStyle { get; set; }
        [JsonProperty("paneFontCheckBoxFont")]
        public string paneFontCheckBoxFont { get; set; }
        [JsonProperty("paneFontCheckBoxSize")]
        public float paneFontCheckBoxSize { get; set; } = 0;
        [JsonProperty("paneFontCheckBoxStyle")]
        public string paneFontCheckBoxStyle { get; set; }
       
        /// <summary>
        /// These are the same four color keys as in ColorFontData, again plain ints with 0 when
        /// absent.
        /// </summary>
        [JsonProperty("paneForeColor")]
        public int paneForeColor { get; set; }
        [JsonProperty("paneBackColor")]
        public int paneBackColor { get; set; }
        [JsonProperty("paneButtonColor")]
        public int paneButtonColor { get; set; }
        [JsonProperty("paneButtonTextColor")]
        public int paneButtonTextColor { get; set; }

        /// <summary>
        /// The page limit is an int. It is 0 when the key is absent, and no minimum or maximum is
        /// enforced here.
        /// </summary>
        [JsonProperty("maxNumberOfPages")]
        public int maxNumberOfPages { get; set; }

        /// <summary>
        /// The message texts are grouped by shared prefixes with Head, GrpText and Text endings.
        /// Each group is three independent strings, and a missing one stays null without affecting
        /// the others.
        /// </summary>
        [JsonProperty("txtOmsetPageErrorAltHead")]
        public string txtOmsetPageErrorAltHead { get; set; }
        [JsonProperty("txtOmsetPageErrorAltGrpText")]
        public string txtOmsetPageErrorAltGrpText { get; set; }
        [JsonProperty("txtOmsetPageErrorAltText")]
        public string txtOmsetPageErrorAltText { get; set; }
        [JsonProperty("txtOmsetAltHead")]
        public string txtOmsetAltHead { get; set; }
        [JsonProperty("txtOmsetAltGrpText")]
        public string txtOmsetAltGrpText { get; set; }
        [JsonProperty("txtOmsetAltText")]
        public string txtOmsetAltText { get; set; }
        [JsonProperty("txtStandardMaaVelges")]
        public string txtStandardMaaVelges { get; set; }
        [JsonProperty("txtOmsetAltFerdigText")]
        public string txtOmsetAltFerdigText { get; set; }
        [JsonProperty("txtOmsetAltFerdigTextExcel")]
        public string txtOmsetAltFerdigTextExcel { get; set; }
        [JsonProperty("txtIngenForbindelseHead")]
        public string txtIngenForbindelseHead { get; set; }
        [JsonProperty("txtIngenForbindelseText")]
        public string txtIngenForbindelseText { get; set; }
        [JsonProperty("txtIngenForbindelseGrpText")]
        public string txtIngenForbindelseGrpText { get; set; }
        [JsonProperty("txtVilkaar")]
        public string txtVilkaar { get; set; }
        [JsonProperty("txtHjelp")]
        public string txtHjelp { get; set; }
        [JsonProperty("txtHjelpLink")]
        public string txtHjelpLink { get; set; }
        [JsonProperty("showPanelOnStart")]
        public bool showPanelOnStart { get; set; }
        [JsonProperty("webReqFeilHead")]
        public string webReqFeilHead { get; set; }
        [JsonProperty("webReqFeilGrp")]
        public string webReqFeilGrp { get; set; }
        [JsonProperty("webReqFeilText")]
        public string webReqFeilText { get; set; }
        [JsonProperty("webReqFeilTextTimeout")]
        public string webReqFeilTextTimeout { get; set; }
        /// <summary>
        /// The JSON key and the property name differ here. The text binds from, and is written to,
        /// the key omsettAltBtnTextNyVersion, while code reads webReqomsettAltBtnTextNyVersion.
        /// Renaming the property keeps the JSON format, but changing the key stops existing JSON
        /// from binding.
        /// </summary>
        [JsonProperty("omsettAltBtnTextNyVersion")]
        public string webReqomsettAltBtnTextNyVersion { get; set; }
        [JsonProperty("omsettAltBtnTextNyConmtinue")]
        public string omsettAltBtnTextNyConmtinue { get; set; }
        [JsonProperty("omsettAltBtnTextNyAnnuler")]
        public string omsettAltBtnTextNyAnnuler { get; set; }
        /// <summary>
        /// The om-prefixed product strings are kept as plain text, including omVersion, which is
        /// not parsed as a version here.
        /// </summary>
        [JsonProperty("omProductName")]
        public string omProductName { get; set; }
        [JsonProperty("omVersion")]
        public string omVersion { get; set; }
        [JsonProperty("omCopyright")]
        public string omCopyright { get; set; }
        [JsonProperty("omCompanyName")]
        public string omCompanyName { get; set; }
        [JsonProperty("omDescription")]
        public string omDescription { get; set; }
        [JsonProperty("visFormateringTekst")]
        public string visFormateringTekst { get; set; }
        [JsonProperty("godkjendTekstNormal")]
        public string godkjendTekstNormal { get; set; }
        [JsonProperty("godkjendTekstFeil_1")]
        public string godkjendTekstFeil_1 { get; set; }

        [JsonProperty("txtGenneralErrorAltHead")]
        public string txtGenneralErrorAltHead { get; set; }
        [JsonProperty("txtGenneralErrorAltGrpText")]
        public string txtGenneralErrorAltGrpText { get; set; }
        [JsonProperty("txtFileIsInUseError")]
        public string txtFileIsInUseError { get; set; }
        [JsonProperty("txtFileNameIsIllegalError")]
        public string txtFileNameIsIllegalError { get; set; }
        [JsonProperty("txtFileMustBeSavedText")]
        public string txtFileMustBeSavedText { get; set; }
        [JsonProperty("txtFileNoDocumentOpen")]
        public string txtFileNoDocumentOpen { get; set; }

        [JsonProperty("txtProductMustBeActivated")]
        public string txtProductMustBeActivated { get; set; }
        [JsonProperty("txtLicenseDesc")]
        public string txtLicenseDesc { get; set; }
        [JsonProperty("txtTrailLicenseDesc")]
        public string txtTrailLicenseDesc { get; set; }
        [JsonProperty("txtTrailLicenseAltHead")]
        public string txtTrailLicenseAltHead { get; set; }
        [JsonProperty("txtTrailLicenseMessage")]
        public string txtTrailLicenseMessage { get; set; }
        [JsonProperty("btnLicenseKey")]
        public string btnLicenseKey { get; set; }
        [JsonProperty("infoProduct")]
        public string infoProduct { get; set; }
        [JsonProperty("infoVersion")]
        public string infoVersion { get; set; }
        [JsonProperty("infoDaysLeft")]
        public string infoDaysLeft { get; set; }
        [JsonProperty("infoMaxDaysOffline")]
        public string infoMaxDaysOffline { get; set; }
        [JsonProperty("infoIsEvaluation")]
        public string infoIsEvaluation { get; set; }
        [JsonProperty("godkjendTekstFeil_2")]
        public string godkjendTekstFeil_2 { get; set; }
        /// <summary>
        /// selectedLength is a string here, unlike ConfigData.selectionLength, which is an int.
        /// </summary>
        [JsonProperty("selectedLength")]
        public string selectedLength { get; set; }
        [JsonProperty("selectedRangeError")]
        public string selectedRangeError { get; set; }

        [JsonProperty("colorFontOKMessage")]
        public string colorFontOKMessage { get; set; }
        [JsonProperty("colorFontDefaultMessage")]
        public string colorFontDefaultMessage { get; set; }
        [JsonProperty("colorFontRollbackMessage")]
        public string colorFontRollbackMessage { get; set; }

        /// <summary>
        /// The restart texts follow the same Head, GrpText and Text grouping as the other message
        /// groups.
        /// </summary>
        [JsonProperty("txtRestartNessasaryAltHead")]
        public string txtRestartNessasaryAltHead { get; set; }
        [JsonProperty("txtRestartNessasaryAltGrpText")]
        public string txtRestartNessasaryAltGrpText { get; set; }
        [JsonProperty("txtRestartNessasaryAltText")]
        public string txtRestartNessasaryAltText { get; set; }

        /// <summary>
        /// These are character-array forms of the five patterns above. They have no JsonProperty,
        /// yet [JsonObject] in its default opt-out mode still includes public properties. So they
        /// bind from keys named exactly as the properties and are written out on serialization.
        /// Nothing in this class fills them from the pattern strings, so they stay null unless the
        /// JSON or other code sets them.
        /// </summary>
        public char[] char_end_of_sentence_pattern { get; set; }
        public char[] char_end_of_paragraph_pattern { get; set; }
        public char[] char_split_pattern { get; set; }
        public char[] char_valid_chars_pattern { get; set; }
        public char[] char_special_chars_pattern { get; set; }


    }
}

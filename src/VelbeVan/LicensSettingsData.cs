using System;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Drawing;

namespace VelbeVan
{
    /// <summary>
    /// Every property maps to a key of the same spelling in the JSON settings file through its
    /// JsonProperty name. Renaming a C# property does not change the file format, but changing a
    /// JsonProperty string does, and existing settings files would then silently stop filling that
    /// property. A key missing from the file leaves the default value: null for the texts, 0 for
    /// the sizes and colours, and false for debug. Code that reads this object must allow for those
    /// defaults.
    /// </summary>
    [JsonObject]
    public class LicensSettingsData
    {
        #region properties


        #region Debug
        /// <summary>
        /// Debug or informasion messages 
        /// </summary>
        [JsonProperty("debug")]
        public bool debug { get; set; }
        #endregion

        #region Panel general
        /// <summary>
        /// OK button text in panel
        /// </summary>
        [JsonProperty("btnOk")]
        public string btnOk { get; set; }
        /// <summary>
        /// Cancel button text in panel
        /// </summary>
        [JsonProperty("btnAnnuler")]
        public string btnAnnuler { get; set; }
        #endregion

        #region Panel format


        /// <summary>
        /// GroupBax Font in panel
        /// </summary>
        [JsonProperty("paneFontGroupBoxFont")]
        public string paneFontGroupBoxFont { get; set; }
        /// <summary>
        /// GroupBax Size in panel
        /// </summary>
        [JsonProperty("paneFontGroupBoxSize")]
        public float paneFontGroupBoxSize { get; set; }
        /// <summary>
        /// GroupBax Font Style in panel
        /// </summary>
        [JsonProperty("paneFontGroupBoxStyle")]
        public string paneFontGroupBoxStyle { get; set; }


        /// <summary>
        /// TextBax Font in panel
        /// </summary>
        [JsonProperty("paneFontTextBoxFont")]
        public string paneFontTextBoxFont { get; set; }
        /// <summary>
        /// TextBax Size in panel
        /// </summary>
        [JsonProperty("paneFontTextBoxSize")]
        public float paneFontTextBoxSize { get; set; }
        /// <summary>
        /// TextBax Font Style in panel
        /// </summary>
        [JsonProperty("paneFontTextBoxStyle")]
        public string paneFontTextBoxStyle { get; set; }

        /// <summary>
        /// Button Font in panel
        /// </summary>
        [JsonProperty("paneFontButtonFont")]
        public string paneFontButtonFont { get; set; }
        /// <summary>
        /// Button Size in panel
        /// </summary>
        [JsonProperty("paneFontButtonSize")]
        public float paneFontButtonSize { get; set; }
        /// <summary>
        /// Button Font Style in panel
        /// </summary>
        [JsonProperty("paneFontButtonStyle")]
        public string paneFontButtonStyle { get; set; }

        /// <summary>
        /// Lable Font in panel
        /// </summary>
        [JsonProperty("paneFontLabelFont")]
        public string paneFontLabelFont { get; set; }
        /// <summary>
        /// Lable Size in panel
        /// </summary>
        [JsonProperty("paneFontLabelSize")]
        public float paneFontLabelSize { get; set; }
        /// <summary>
        /// Lable Font Style in panel
        /// </summary>
        [JsonProperty("paneFontLabelStyle")]
        public string paneFontLabelStyle { get; set; }

        /// <summary>
        /// ComboBox Font in panel
        /// </summary>
        [JsonProperty("paneFontComboBoxFont")]
        public string paneFontComboBoxFont { get; set; }
        /// <summary>
        /// ComboBox Size in panel
        /// </summary>
        [JsonProperty("paneFontComboBoxSize")]
        public float paneFontComboBoxSize { get; set; }
        /// <summary>
        /// ComboBox Font Style in panel
        /// </summary>
        [JsonProperty("paneFontComboBoxStyle")]
        public string paneFontComboBoxStyle { get; set; }

        /// <summary>
        /// CheckBox Font in panel
        /// </summary>
        [JsonProperty("paneFontCheckBoxFont")]
        public string paneFontCheckBoxFont { get; set; }
        /// <summary>
        /// CheckBox Size in panel
        /// </summary>
        [JsonProperty("paneFontCheckBoxSize")]
        public float paneFontCheckBoxSize { get; set; }
        /// <summary>
        /// CheckBox Font Style in panel
        /// </summary>
        [JsonProperty("paneFontCheckBoxStyle")]
        public string paneFontCheckBoxStyle { get; set; }
        #endregion

        #region Panel collor
        /// <summary>
        /// ForeColor panel
        /// </summary>
        [JsonProperty("paneForeColor")]
        public int paneForeColor { get; set; }
        /// <summary>
        /// BackColor panel
        /// </summary>
        [JsonProperty("paneBackColor")]
        public int paneBackColor { get; set; }
        /// <summary>
        /// Button Color panel
        /// </summary>
        [JsonProperty("paneButtonColor")]
        public int paneButtonColor { get; set; }

        /// <summary>
        /// Button text Color panel
        /// </summary>
        [JsonProperty("paneButtonTextColor")]
        public int paneButtonTextColor { get; set; }

        #endregion

        #region btnActivate
        /// <summary>
        /// Name of Activate button
        /// </summary>
        [JsonProperty("btnActivate")]
        public string btnActivate { get; set; }
        #endregion

        #region btnDeactivate
        /// <summary>
        /// Name of Deactivate button
        /// </summary>
        [JsonProperty("btnDeactivate")]
        public string btnDeactivate { get; set; }
        #endregion

        #region labHelp
        /// <summary>
        /// Help info ab Activate
        /// </summary>
        [JsonProperty("labHelp")]
        public string labHelp { get; set; }
        #endregion

        #region labStatusKeyNotFound
        /// <summary>
        /// Help info when no .pk1 key file are dedcted
        /// </summary>
        [JsonProperty("labStatusKeyNotFound")]
        public string labStatusKeyNotFound { get; set; }
        #endregion

        #region labStatusKeyNotPresent
        /// <summary>
        /// Help info when .pk1 key file are dedcted but no MachineKey are dedcted
        /// </summary>
        [JsonProperty("labStatusKeyNotPresent")]
        public string labStatusKeyNotPresent { get; set; }
        #endregion

        #region labStatusKeyFound
        /// <summary>
        /// When Machinekey are dedcted then return this text 
        /// </summary>
        [JsonProperty("labStatusKeyFound")]
        public string labStatusKeyFound { get; set; }
        #endregion

        #region labVersion
        /// <summary>
        /// Texten for Version: text box 
        /// </summary>
        [JsonProperty("labVersion")]
        public string labVersion { get; set; }
        #endregion

        #region labLicensekey
        /// <summary>
        /// Texten for Lisens/Machinekey:
        /// </summary>
        [JsonProperty("labLicensekey")]
        public string labLicensekey { get; set; }
        #endregion

        #region txtMgsBoxDeactivateHead
        /// <summary>
        /// Warning box header when you try to deactivate license
        /// </summary>
        [JsonProperty("txtMgsBoxDeactivateHead")]
        public string txtMgsBoxDeactivateHead { get; set; }
        #endregion

        #region txtMgsBoxDeactivatetext
        /// <summary>
        /// Warning box Text 
        /// </summary>
        [JsonProperty("txtMgsBoxDeactivatetext")]
        public string txtMgsBoxDeactivatetext { get; set; }
        #endregion
        #region txtMgsBoxDeactivateOk
        /// <summary>
        /// Warning box OK button Text 
        /// </summary>
        [JsonProperty("txtMgsBoxDeactivateOk")]
        public string txtMgsBoxDeactivateOk { get; set; }
        #endregion
        #region txtMgsBoxDeactivateCancel
        /// <summary>
        /// Warning box Cancel button Text 
        /// </summary>
        [JsonProperty("txtMgsBoxDeactivateCancel")]
        public string txtMgsBoxDeactivateCancel { get; set; }
        #endregion

        #region labLogin...
        /// <summary>
        /// Login error Email
        /// </summary>
        [JsonProperty("labErrorInvalidEmail")]
        public string labErrorInvalidEmail { get; set; }

        /// <summary>
        /// Login error Name
        /// </summary>
        [JsonProperty("labErrorInvalidName")]
        public string labErrorInvalidName { get; set; }
        #endregion

        #region panel TryLicense

        /// <summary>
        /// Texts for the trial licence panel. The keys repeat the property names exactly, including
        /// the spellings Firma and Aprove. Correcting a spelling on either side breaks the match
        /// with existing settings files. This first one is the help text shown at the top of the
        /// panel.
        /// </summary>
        [JsonProperty("labTryLicenseTrialHelp")]
        public string labTryLicenseTrialHelp { get; set; }
        /// <summary>
        /// Label of the company name field in the trial panel.
        /// </summary>
        [JsonProperty("labTryLicenseFirma")]
        public string labTryLicenseFirma { get; set; }
        /// <summary>
        /// Label of the e-mail field in the trial panel. An invalid entry uses the
        /// labErrorInvalidEmail text.
        /// </summary>
        [JsonProperty("labTryLicenseEmail")]
        public string labTryLicenseEmail { get; set; }
        /// <summary>
        /// Label of the name field in the trial panel. An invalid entry uses the
        /// labErrorInvalidName text.
        /// </summary>
        [JsonProperty("labTryLicenseName")]
        public string labTryLicenseName { get; set; }
        /// <summary>
        /// Text of the approval or confirmation line in the trial panel.
        /// </summary>
        [JsonProperty("labTryLicenseAprove")]
        public string labTryLicenseAprove { get; set; }
        /// <summary>
        /// Cancel button text of the trial panel. It is kept apart from btnAnnuler so that each
        /// panel can be worded on its own.
        /// </summary>
        [JsonProperty("btnTryLicenseCancel")]
        public string btnTryLicenseCancel { get; set; }
        /// <summary>
        /// OK button text of the trial panel. It is kept apart from btnOk so that each panel can be
        /// worded on its own.
        /// </summary>
        [JsonProperty("btnTryLicenseOk")]
        public string btnTryLicenseOk { get; set; }
        /// <summary>
        /// Header text of the trial panel.
        /// </summary>
        [JsonProperty("txtTryLicenseHead")]
        public string txtTryLicenseHead { get; set; }

        #endregion



        #region linkLicense
        /// <summary>
        /// Link License
        /// </summary>
        [JsonProperty("linkLicense")]
        public string linkLicense { get; set; }
        #endregion

        #region linkBuy
        /// <summary>
        /// Link buy
        /// </summary>
        [JsonProperty("linkBuy")]
        public string linkBuy { get; set; }
        #endregion

        #region LisensWindow

        /// <summary>
        /// Help MachineKey
        /// </summary>
        [JsonProperty("lblLisensMachineKey")]
        public string lblLisensMachineKey { get; set; }

        /// <summary>
        /// Activation group
        /// </summary>
        [JsonProperty("lblLisensgroupActiv")]
        public string lblLisensgroupActiv { get; set; }
        /// <summary>
        /// Help MachineID
        /// </summary>
        [JsonProperty("lblLisensMachineID")]
        public string lblLisensMachineID { get; set; }
        /// <summary>
        /// Close button text of the licence window.
        /// </summary>
        [JsonProperty("btnLisensClose")]
        public string btnLisensClose { get; set; }
        /// <summary>
        /// Text of the button in the licence window that starts a trial.
        /// </summary>
        [JsonProperty("btnLisensTry")]
        public string btnLisensTry { get; set; }
        /// <summary>
        /// Text of the buy button in the licence window. The target address is held separately in
        /// linkBuy.
        /// </summary>
        [JsonProperty("btnLisensBuy")]
        public string btnLisensBuy { get; set; }
        /// <summary>
        /// Text of the licence link in the licence window. It is stored apart from linkLicense, so
        /// the shown text and the link can be set independently.
        /// </summary>
        [JsonProperty("linkLisenslinkLicense")]
        public string linkLisenslinkLicense { get; set; }
        /// <summary>
        /// Label of the radio button that selects online activation. It is set together with
        /// radLisensOffline, because the two options form one choice.
        /// </summary>
        [JsonProperty("radLisensOnline")]
        public string radLisensOnline { get; set; }
        /// <summary>
        /// Label of the radio button that selects offline activation.
        /// </summary>
        [JsonProperty("radLisensOffline")]
        public string radLisensOffline { get; set; }

        #endregion

        #region LicenseStatus

        #region eLicenseStatus.eKeyInvalid
        /// <summary>
        /// .pk1 key are not present or can open it
        /// </summary>
        [JsonProperty("eLicenseStatusEKeyInvalid")]
        public string eLicenseStatusEKeyInvalid { get; set; }
        #endregion

        #region eLicenseStatus.eKeyMachineInvalid
        /// <summary>
        /// .pk1 key has wrog Machinekey
        /// </summary>
        [JsonProperty("eLicenseStatusEKeyMachineInvalid")]
        public string eLicenseStatusEKeyMachineInvalid { get; set; }
        #endregion

        #region eLicenseStatus.eKeyExceededAllowedInstances
        /// <summary>
        /// .pk1 key has many Installs/used
        /// </summary>
        [JsonProperty("eLicenseStatusEKeyExceededAllowedInstances")]
        public string eLicenseStatusEKeyExceededAllowedInstances { get; set; }
        #endregion

        #region eLicenseStatus.eKeyTampered
        /// <summary>
        /// .pk1 key has been tampered with
        /// </summary>
        [JsonProperty("eLicenseStatusEKeyTampered")]
        public string eLicenseStatusEKeyTampered { get; set; }
        #endregion

        #region eLicenseStatus.eKeyVersionInvalid
        /// <summary>
        /// .pk1 key has wrong version 
        /// </summary>
        [JsonProperty("eLicenseStatusEKeyVersionInvalid")]
        public string eLicenseStatusEKeyVersionInvalid { get; set; }
        #endregion

        #region eLicenseStatus.eKeyDemo
        /// <summary>
        /// .pk1 key has run out off Demo or Trial  
        /// </summary>
        [JsonProperty("eLicenseStatusEKeyDemo")]
        public string eLicenseStatusEKeyDemo { get; set; }
        #endregion

        #region eLicenseStatus.eKeyExpired
        /// <summary>
        /// .pk1 key are expired 
        /// </summary>
        [JsonProperty("eLicenseStatusEKeyExpired")]
        public string eLicenseStatusEKeyExpired { get; set; }
        #endregion

        #region eLicenseStatus.eKeyPermanent
        /// <summary>
        /// .pk1 key is permanent, not "Demo"
        /// </summary>
        [JsonProperty("eLicenseStatusEKeyPermanent")]
        public string eLicenseStatusEKeyPermanent { get; set; }
        #endregion

        #endregion



        #region licenseActivateSuccess 
        /// <summary>
        /// Text shown after an activation succeeds. Translators set it together with
        /// licenseActivateFail, because a missing key gives null rather than an empty message.
        /// </summary>
        [JsonProperty("licenseActivateSuccess")]
        public string licenseActivateSuccess { get; set; }
        #endregion

        #region licenseActivateFail

        /// <summary>
        /// Text shown after an activation fails. It is the counterpart of licenseActivateSuccess.
        /// </summary>
        [JsonProperty("licenseActivateFail")]
        public string licenseActivateFail { get; set; }
        #endregion

        #region labDaysToLicenseExpire 
        /// <summary>
        /// Text shown with the number of days left before the licence expires. Only the text is
        /// held here; the day count comes from elsewhere.
        /// </summary>
        [JsonProperty("labDaysToLicenseExpire")]
        public string labDaysToLicenseExpire { get; set; }
        #endregion

        #region messageboxes

        /// <summary>
        /// Message shown once the licence has been deactivated.
        /// </summary>
        [JsonProperty("txtLicenseWasDeactivated")]
        public string txtLicenseWasDeactivated { get; set; }

        /// <summary>
        /// Header of the message box that asks for a restart after a licence change. The next two
        /// properties complete that box.
        /// </summary>
        [JsonProperty("txtLicenseRestartHead")]
        public string txtLicenseRestartHead { get; set; }

        /// <summary>
        /// OK button text of the restart message box.
        /// </summary>
        [JsonProperty("txtLicenseRestartOk")]
        public string txtLicenseRestartOk { get; set; }

        /// <summary>
        /// Body text of the restart message box.
        /// </summary>
        [JsonProperty("txtLicenseRestartText")]
        public string txtLicenseRestartText { get; set; }
        #endregion

        #endregion
    }
}

/*
 * Shows a dialog that collects company, e-mail and name and uses them to request a trial license.
 * The constructor reads colours and fonts from two JSON files under %APPDATA%\Jalvobex and reads
 * the control texts from the settings object, then applies them to the controls. Validation runs
 * when the e-mail or name field is left and decides whether Ok is enabled. Ok validates again,
 * asks lv for a trial key with the consent string and stores the result in licenseInfo. Callers
 * read licenseInfo after the dialog closes.
 */
using System;
using System.Windows.Forms;
using QlmLicenseLib;
using System.Drawing;
using System.Drawing.Text;

namespace VelbeVan
{
    public class TrialFrm : Form
    {

        /// <summary>
        /// Checks the e-mail address and creates the trial key; the dialog calls nothing else on
        /// it.
        /// </summary>
        private LicenseUtils lv;
        private LicensSettings settings;
        /// <summary>
        /// Used only to show the error message when no trial key is returned.
        /// </summary>
        private LordaRo.LicenseFrm licenseFrm;

        private System.ComponentModel.IContainer components = null;
        private Label labEmail;
        private Button btnCancel;
        private Button btnOk;
        private TextBox txtEmail;
        private Label labTrialHelp;
        private TextBox txtName;
        private Label labName;
        private TextBox txtCompany;
        private Label labFirma;
        private CheckBox chkAprove;
        private Label labAprove;
        private Label labError;
        private Label labErrEmail;
        private Label labErrName;

        /// <summary>
        /// Stays null after Cancel, and also after Ok when CreateTrailKey returns null.
        /// </summary>
        public ILicenseInfo licenseInfo { get; set; }

        /// <summary>
        /// Starts as the "NEI" value so it matches the unchecked box before
        /// chkAprove_CheckedChanged has run.
        /// </summary>
        private string userData1 = "Kontakt NEI";

        public TrialFrm(LicenseUtils lv, LicensSettings licensSettings, LordaRo.LicenseFrm licenseFrm)
        {
            InitializeComponent();
            this.lv = lv;
            // Only ValidateForm turns Ok back on, so the user must first pass validation on the
            // e-mail and name fields.
            btnOk.Enabled = false;
            settings = licensSettings;
            this.licenseFrm = licenseFrm;

            // The colour data is read from the user's roaming profile on every construction of
            // this dialog.
            var folder = Environment.ExpandEnvironmentVariables(@"%APPDATA%\Jalvobex");
            string colorFontLocation = folder + @"\colorFont.json";
            string colorFontTextLocation = folder + @"\colorFontText.json";
            var colorFont = new MelnoRel.Utils.ColorFont(colorFontLocation, colorFontTextLocation);

            // The stored colours are packed ARGB integers, so alpha comes from the file too.
            Color paneButtonColor = Color.FromArgb(colorFont.colorFontData.paneButtonColor);
            Color paneButtonTextColor = Color.FromArgb(colorFont.colorFontData.paneButtonTextColor);
            Color paneForeColor = Color.FromArgb(colorFont.colorFontData.paneForeColor);
            Color paneBackColor = Color.FromArgb(colorFont.colorFontData.paneBackColor);

            // GUI settings
            this.BackColor = paneBackColor;
            this.ForeColor = paneForeColor;
            this.Text = settings.settingsData.txtTryLicenseHead;
            this.btnCancel.ForeColor = paneButtonTextColor;
            this.btnCancel.BackColor = paneButtonColor;
            this.btnCancel.Text = settings.settingsData.btnTryLicenseCancel;
            this.btnOk.ForeColor = paneButtonTextColor;
            this.btnOk.BackColor = paneButtonColor;
            this.btnOk.Text = settings.settingsData.btnTryLicenseOk;
            this.labTrialHelp.ForeColor = paneForeColor;
            this.labTrialHelp.BackColor = paneBackColor;
            this.labTrialHelp.Text = settings.settingsData.labTryLicenseTrialHelp;
            this.labFirma.ForeColor = paneForeColor;
            this.labFirma.BackColor = paneBackColor;
            this.labFirma.Text = settings.settingsData.labTryLicenseFirma;
            this.labEmail.ForeColor = paneForeColor;
            this.labEmail.BackColor = paneBackColor;
            this.labEmail.Text = settings.settingsData.labTryLicenseEmail;
            this.labName.ForeColor = paneForeColor;
            this.labName.BackColor = paneBackColor;
            this.labName.Text = settings.settingsData.labTryLicenseName;
            this.labAprove.ForeColor = paneForeColor;
            this.labAprove.BackColor = paneBackColor;
            this.labAprove.Text = settings.settingsData.labTryLicenseAprove;

            // TEKST Font
            labAprove.Font = MelnoRel.Utils.Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
            // Labels, text boxes and the checkbox all use the label font; only the two buttons use
            // the button font.
            labEmail.Font = MelnoRel.Utils.Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
            labErrEmail.Font = MelnoRel.Utils.Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
            labErrName.Font = MelnoRel.Utils.Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
            labError.Font = MelnoRel.Utils.Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
            labFirma.Font = MelnoRel.Utils.Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
            labName.Font = MelnoRel.Utils.Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
            labTrialHelp.Font = MelnoRel.Utils.Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
            txtCompany.Font = MelnoRel.Utils.Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
            txtEmail.Font = MelnoRel.Utils.Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
            txtName.Font = MelnoRel.Utils.Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);

            // button Font
            btnCancel.Font = MelnoRel.Utils.Util.paneFont(colorFont.colorFontData.paneButtonFont, colorFont.colorFontData.paneButtonSize, colorFont.colorFontData.paneButtonStyle);
            btnOk.Font = MelnoRel.Utils.Util.paneFont(colorFont.colorFontData.paneButtonFont, colorFont.colorFontData.paneButtonSize, colorFont.colorFontData.paneButtonStyle);
            chkAprove.Font = MelnoRel.Utils.Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);

        }

        /// <summary>
        /// ValidateForm runs again here so a key is requested only with the current, valid field
        /// contents.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (ValidateForm())
            {
                string logMelding = string.Empty;
                // logMelding is filled by CreateTrailKey and is shown only when the call returns
                // null.
                licenseInfo = lv.CreateTrailKey(txtEmail.Text, txtName.Text, txtCompany.Text, userData1, ref logMelding);
                if (licenseInfo == null)
                {
                    var settingsData = settings.settingsData;
                    licenseFrm.ShowYesNoFrm(settingsData, "Feil", settingsData.txtMgsBoxDeactivateCancel, null, logMelding);
                }
                // The form closes whether or not a key was created; callers tell the cases apart
                // by checking licenseInfo for null.
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Turns the consent checkbox into the fixed string that CreateTrailKey receives as its
        /// fourth argument.
        /// </summary>
        private void chkAprove_CheckedChanged(object sender, EventArgs e)
        {
            if (chkAprove.Checked)
            {
                userData1 = "Kontakt JA";
            }
            else
            {
                userData1 = "Kontakt NEI";
            }
        }

        /// <summary>
        /// Validated fires after the field loses focus, so the Ok state changes when the user
        /// leaves the field, not on each keystroke.
        /// </summary>
        private void txtEmail_Validated(object sender, EventArgs e)
        {
            ValidateForm();
        }

        private void txtName_Validated(object sender, EventArgs e)
        {
            ValidateForm();
        }

        /// <summary>
        /// Clears the Ok button and both markers, then checks e-mail before name and returns at the
        /// first failure. Only one error text shows at a time, and a bad e-mail hides any name
        /// problem.
        /// </summary>
        private bool ValidateForm()
        {
            int validBits = 0;
            btnOk.Enabled = false;
            labErrEmail.Visible = false;
            labErrName.Visible = false;
            if (!lv.IsEmailValid(txtEmail.Text))
            {
                labErrEmail.Visible = true;
                labError.Text = settings.settingsData.labErrorInvalidEmail;
                return false;
            }
            else
            {
                labError.Text = "";
                // Bit 0 marks a valid e-mail and bit 1 a valid name; Ok is enabled only when both
                // are set (0x03).
                validBits |= 0x01;
            }

            // The whole text is counted, spaces included: "A" fails, while "Al" or two spaces
            // pass.
            if(txtName.Text.Length < 2)
            {
                labErrName.Visible = true;
                labError.Text = settings.settingsData.labErrorInvalidName;
                return false;
            }
            else
            {
                labError.Text = "";
                validBits |= 0x02;
            }

            // Because each failed check returns early, reaching this line means both bits are set.
            if(validBits == 0x03)
            {
                btnOk.Enabled = true;
                return true;
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up positions, tab order and event wiring. Most default texts and colours set here
        /// are replaced in the constructor. The red colour of labError, labErrEmail and labErrName
        /// and the "*" text of both markers stay as set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrialFrm));
            this.labEmail = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.labTrialHelp = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.labName = new System.Windows.Forms.Label();
            this.txtCompany = new System.Windows.Forms.TextBox();
            this.labFirma = new System.Windows.Forms.Label();
            this.chkAprove = new System.Windows.Forms.CheckBox();
            this.labAprove = new System.Windows.Forms.Label();
            this.labError = new System.Windows.Forms.Label();
            this.labErrEmail = new System.Windows.Forms.Label();
            this.labErrName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labEmail
            // 
            this.labEmail.AutoSize = true;
            this.labEmail.Location = new System.Drawing.Point(12, 115);
            this.labEmail.Name = "labEmail";
            this.labEmail.Size = new System.Drawing.Size(38, 13);
            this.labEmail.TabIndex = 0;
            this.labEmail.Text = "E-mail:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.AutoSize = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(161, 256);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.AutoSize = true;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(242, 256);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(86, 112);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(231, 20);
            this.txtEmail.TabIndex = 2;
            this.txtEmail.Validated += new System.EventHandler(this.txtEmail_Validated);
            // 
            // labTrialHelp
            // 
            this.labTrialHelp.Location = new System.Drawing.Point(15, 13);
            this.labTrialHelp.Name = "labTrialHelp";
            this.labTrialHelp.Size = new System.Drawing.Size(321, 57);
            this.labTrialHelp.TabIndex = 0;
            this.labTrialHelp.Text = "Hjelpe tekst: Et temporibus error vel consequatur reprehenderit quam minima. Eos neque ipsam vel commodi sint qui alias quisquam et facere dolor. ";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(86, 138);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(231, 20);
            this.txtName.TabIndex = 3;
            this.txtName.Validated += new System.EventHandler(this.txtName_Validated);
            // 
            // labName
            // 
            this.labName.AutoSize = true;
            this.labName.Location = new System.Drawing.Point(12, 141);
            this.labName.Name = "labName";
            this.labName.Size = new System.Drawing.Size(36, 13);
            this.labName.TabIndex = 5;
            this.labName.Text = "Navn:";
            // 
            // txtCompany
            // 
            this.txtCompany.Location = new System.Drawing.Point(86, 86);
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.Size = new System.Drawing.Size(231, 20);
            this.txtCompany.TabIndex = 1;
            // 
            // labFirma
            // 
            this.labFirma.AutoSize = true;
            this.labFirma.Location = new System.Drawing.Point(12, 89);
            this.labFirma.Name = "labFirma";
            this.labFirma.Size = new System.Drawing.Size(35, 13);
            this.labFirma.TabIndex = 7;
            this.labFirma.Text = "Firma:";
            // 
            // chkAprove
            // 
            this.chkAprove.AutoSize = true;
            this.chkAprove.Location = new System.Drawing.Point(13, 196);
            this.chkAprove.Name = "chkAprove";
            this.chkAprove.Size = new System.Drawing.Size(15, 14);
            this.chkAprove.TabIndex = 4;
            this.chkAprove.UseVisualStyleBackColor = true;
            this.chkAprove.CheckedChanged += new System.EventHandler(this.chkAprove_CheckedChanged);
            // 
            // labAprove
            // 
            this.labAprove.Location = new System.Drawing.Point(35, 196);
            this.labAprove.Name = "labAprove";
            this.labAprove.Size = new System.Drawing.Size(282, 49);
            this.labAprove.TabIndex = 9;
            this.labAprove.Text = resources.GetString("labAprove.Text");
            // 
            // labError
            // 
            this.labError.ForeColor = System.Drawing.Color.Red;
            this.labError.Location = new System.Drawing.Point(86, 165);
            this.labError.Name = "labError";
            this.labError.Size = new System.Drawing.Size(231, 20);
            this.labError.TabIndex = 10;
            // 
            // labErrEmail
            // 
            this.labErrEmail.AutoSize = true;
            this.labErrEmail.ForeColor = System.Drawing.Color.Red;
            this.labErrEmail.Location = new System.Drawing.Point(323, 119);
            this.labErrEmail.Name = "labErrEmail";
            this.labErrEmail.Size = new System.Drawing.Size(11, 13);
            this.labErrEmail.TabIndex = 11;
            this.labErrEmail.Text = "*";
            this.labErrEmail.Visible = false;
            // 
            // labErrName
            // 
            this.labErrName.AutoSize = true;
            this.labErrName.ForeColor = System.Drawing.Color.Red;
            this.labErrName.Location = new System.Drawing.Point(323, 145);
            this.labErrName.Name = "labErrName";
            this.labErrName.Size = new System.Drawing.Size(11, 13);
            this.labErrName.TabIndex = 12;
            this.labErrName.Text = "*";
            this.labErrName.Visible = false;
            // 
            // TrialFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(386, 288);
            this.Controls.Add(this.labErrName);
            this.Controls.Add(this.labErrEmail);
            this.Controls.Add(this.labError);
            this.Controls.Add(this.labAprove);
            this.Controls.Add(this.chkAprove);
            this.Controls.Add(this.txtCompany);
            this.Controls.Add(this.labFirma);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.labName);
            this.Controls.Add(this.labTrialHelp);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.labEmail);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TrialFrm";
            this.Text = "Prøve lisens";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}

/*
 * Builds a styled modal message form that a caller configures through one of two setup methods,
 * then shows and reads DialogResult from. Both setup methods reload colours from the two JSON
 * settings files through ColorFont. They apply those colours to the form, group box, label and
 * buttons, and take captions from the SettingsData given to the constructor. Passing a Word
 * Application to setTexts switches to a save-or-continue layout, which stores the application and
 * a timestamped file name in static properties and shows the save button. Clicking that button
 * runs the static saveDocAS and then closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using MelnoRel.Data;
using MelnoRel.Utils;
using static MelnoRel.Utils.Util;
using Newtonsoft.Json;
using static System.Environment;
using Application = Microsoft.Office.Interop.Word.Application;

namespace MelnoRel.Ribbon
{
    /// <summary>
    /// Styled message dialog whose colours and fonts are read from the settings files in
    /// %APPDATA%\Jalvobex each time its texts are set. Callers show it and read DialogResult.
    /// </summary>
    public class MsgBoxz : Form
    {
        /// <summary>
        /// Supplies the button captions and the general-error titles, and both setup methods read
        /// it, so a null value here makes either of them throw.
        /// </summary>
        private SettingsData _settingsData;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnAnnuler;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox grpMsg;
        private System.Windows.Forms.Label labText;
        private System.Windows.Forms.Button btnSsave;

        public MsgBoxz(SettingsData settingsData)
        {
            // Creates the controls before anything else touches them, since both setup methods
            // assume the button, label and group fields are set.
            InitializeComponent();
            _settingsData = settingsData;
            StartPosition = FormStartPosition.CenterParent;
        }

        public DialogResult Result { get; set; }

        private  string txtOmsetAltGrpText { get; set; }
        private  string txtOmsetAltHead { get; set; }
        private  string txtOmsetAltText { get; set; }
        /// <summary>
        /// Static, so it is shared by every instance. saveDocAS uses the document and name from the
        /// most recent setTexts call that passed an application.
        /// </summary>
        private static Application appl { get; set; }
        /// <summary>
        /// Holds the timestamped name built in setTexts, not the document's current name, and a
        /// later setTexts call with an application replaces it for every instance.
        /// </summary>
        private static string docfilename { get; set; }



        /// <summary>
        /// When application is given, altText is a format string whose {0} receives the timestamped
        /// file name. Any literal braces in it must be doubled, or string.Format throws.
        /// </summary>
        public void setTexts(string altGrpText, string altText, string altHead, bool showAnnuler = false, Application application = null)
        {
            // Expands to a subfolder of the current user's roaming application-data folder.
            var appData = Environment.ExpandEnvironmentVariables("%APPDATA%\\Jalvobex");
            // Loaded again on every call, so edits to the JSON files show the next time a dialog
            // is set up.
            var colorFont = new ColorFont(appData + "\\colorFont.json", appData + "\\colorFontText.json");

            // FromArgb(int) reads the stored number as packed 32-bit ARGB with alpha in the top
            // byte, so a stored value whose alpha is 0 gives a fully transparent colour.
            var btnBackGround = Color.FromArgb(colorFont.colorFontData.paneButtonColor);
            var btnForeGround = Color.FromArgb(colorFont.colorFontData.paneButtonTextColor);
            var paneForegroundColor = Color.FromArgb(colorFont.colorFontData.paneForeColor);
            var paneBackgroundColor = Color.FromArgb(colorFont.colorFontData.paneBackColor);

            labText.ForeColor = paneForegroundColor;
            labText.BackColor = paneBackgroundColor;

            btnAnnuler.BackColor = btnBackGround;
            btnOK.BackColor = btnBackGround;
            btnSsave.BackColor = btnBackGround;
            btnAnnuler.ForeColor = btnForeGround;
            btnOK.ForeColor = btnForeGround;
            btnSsave.ForeColor = btnForeGround;

            this.BackColor = paneBackgroundColor;
            this.ForeColor = paneForegroundColor;

            grpMsg.BackColor = paneBackgroundColor;
            grpMsg.ForeColor = paneForegroundColor;
            grpMsg.Text = altGrpText;

            labText.Text = altText;

            this.Text = altHead;

            // These are the default captions, and the application branch below overwrites them.
            btnAnnuler.Text = _settingsData.btnAnnuler;
            // The application branch leaves this alone, so a caller that wants Cancel in the save
            // layout must also pass showAnnuler as true.
            btnAnnuler.Visible = showAnnuler;
            btnOK.Text = _settingsData.btnOk;
            
            // Each font is built from a family name, a size and a style held in the colour and
            // font settings, and the three buttons share one set of these.
            grpMsg.Font = paneFont(colorFont.colorFontData.paneLabelFont,colorFont.colorFontData.paneLabelSize,colorFont.colorFontData.paneLabelStyle);
            labText.Font = paneFont(colorFont.colorFontData.paneMessageTextFont, colorFont.colorFontData.paneMessageTextSize, colorFont.colorFontData.paneMessageTextStyle);
            btnAnnuler.Font = paneFont(colorFont.colorFontData.paneButtonFont, colorFont.colorFontData.paneButtonSize, colorFont.colorFontData.paneButtonStyle);
            btnOK.Font = paneFont(colorFont.colorFontData.paneButtonFont, colorFont.colorFontData.paneButtonSize, colorFont.colorFontData.paneButtonStyle);
            btnSsave.Font = paneFont(colorFont.colorFontData.paneButtonFont, colorFont.colorFontData.paneButtonSize, colorFont.colorFontData.paneButtonStyle);

            // This must come after the defaults above, because it replaces the OK and Cancel
            // captions.
            if (application != null)
            {
                // Kept static so that saveDocAS, which has no instance, can reach it.
                appl = application;
                btnOK.Text = _settingsData.omsettAltBtnTextNyConmtinue;
                btnAnnuler.Text = _settingsData.omsettAltBtnTextNyAnnuler;
                btnSsave.Text = _settingsData.webReqomsettAltBtnTextNyVersion;
                // Word must have a document open here, or reading ActiveDocument fails.
                docfilename = appl.ActiveDocument.Name;
                // Removes every ".docx" in the name, then adds a hyphen, the time stamp and
                // ".docx". A name without ".docx", such as "Rapport.doc", keeps its extension and
                // becomes "Rapport.doc-<stamp>.docx". The time parts use dots because colons are
                // not allowed in Windows file names.
                docfilename = docfilename.Replace(".docx", "") + "-" + DateTime.Now.ToString("yyyyMMdd-HH.mm.ss") + ".docx";

                // Runs after the name is built because {0} receives it, and an altText without {0}
                // simply leaves the name out.
                labText.Text = string.Format(altText, docfilename);
                btnSsave.Visible = true;
            }
            else
            {
                // Hidden again here because an earlier call on this same form may have shown it.
                btnSsave.Visible = false;
            }

           
        }

        /// <summary>
        /// General error layout with only OK, so Cancel and the save button are hidden.
        /// </summary>
        public void setGenneralTexts(string altText)
        {
            // Repeats the colour steps of setTexts but sets no fonts, so the fonts stay as the
            // designer or an earlier setTexts call left them.
            var appData = Environment.ExpandEnvironmentVariables("%APPDATA%\\Jalvobex");
            var colorFont = new ColorFont(appData + "\\colorFont.json", appData + "\\colorFontText.json");

            var btnBackGround = Color.FromArgb(colorFont.colorFontData.paneButtonColor);
            var btnForeGround = Color.FromArgb(colorFont.colorFontData.paneButtonTextColor);
            var paneForegroundColor = Color.FromArgb(colorFont.colorFontData.paneForeColor);
            var paneBackgroundColor = Color.FromArgb(colorFont.colorFontData.paneBackColor);
            labText.ForeColor = paneForegroundColor;
            labText.BackColor = paneBackgroundColor;
            btnAnnuler.BackColor = btnBackGround;
            btnOK.BackColor = btnBackGround;
            btnSsave.BackColor = btnBackGround;
            btnAnnuler.ForeColor = btnForeGround;
            btnOK.ForeColor = btnForeGround;
            btnSsave.ForeColor = btnForeGround;

            this.BackColor = paneBackgroundColor;
            this.ForeColor = paneForegroundColor;
            grpMsg.BackColor = paneBackgroundColor;
            grpMsg.ForeColor = paneForegroundColor;

            grpMsg.Text = _settingsData.txtGenneralErrorAltGrpText;
            labText.Text = altText;

            this.Text = _settingsData.txtGenneralErrorAltHead;
            btnAnnuler.Text = _settingsData.btnAnnuler;
            btnAnnuler.Visible = false;
            btnOK.Text =_settingsData.btnOk;
            // With the save button hidden, whatever appl and docfilename hold from earlier calls
            // plays no part in this layout.
            btnSsave.Visible = false;

        }

        /// <summary>
        /// Requires an earlier setTexts call with a non-null application, since appl and
        /// docfilename are only set there. The name was fixed when the dialog was set up, not when
        /// the button is clicked.
        /// </summary>
        public static bool saveDocAS()
        {     
        
                // Through COM interop SaveAs takes its arguments as ref object, so the string is
                // first boxed into a local.
                object fileName = docfilename;

                // Acts on whichever document is active when this runs, and after SaveAs Word uses
                // the new name as that document's name.
                appl.ActiveDocument.SaveAs(ref fileName);

                // Returns true whenever SaveAs does not throw, so a failed save shows up as an
                // exception and never as false.
                return true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // On a form shown with ShowDialog, setting DialogResult closes the form and returns
            // this value to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void btnAnnuler_Click(object sender, EventArgs e)
        {
            // Closing the dialog from its title bar under ShowDialog also yields Cancel.
            this.DialogResult = DialogResult.Cancel;
        }
        private void btnSsave_Click(object sender, EventArgs e)
        {
            saveDocAS();
            // After saving, the dialog reports OK, so the caller continues just as if OK had been
            // pressed.
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here, and the base
            // call disposes the child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three buttons sit in one row under the group box, anchored bottom-left. The colours
        /// and texts set here are replaced by setTexts or setGenneralTexts, and btnSsave stays
        /// visible until one of them runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgBoxz));
            this.btnAnnuler = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grpMsg = new System.Windows.Forms.GroupBox();
            this.labText = new System.Windows.Forms.Label();
            this.btnSsave = new System.Windows.Forms.Button();
            this.grpMsg.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAnnuler
            // 
            this.btnAnnuler.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnAnnuler.AutoSize = true;
            this.btnAnnuler.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnAnnuler.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAnnuler.Location = new System.Drawing.Point(278, 157);
            this.btnAnnuler.Name = "btnAnnuler";
            this.btnAnnuler.Size = new System.Drawing.Size(121, 25);
            this.btnAnnuler.TabIndex = 0;
            this.btnAnnuler.Text = "btnAnnuler";
            this.btnAnnuler.UseVisualStyleBackColor = false;
            this.btnAnnuler.Click += new System.EventHandler(this.btnAnnuler_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnOK.AutoSize = true;
            this.btnOK.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(145, 157);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(121, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "btnOK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // grpMsg
            // 
            this.grpMsg.Controls.Add(this.labText);
            this.grpMsg.Location = new System.Drawing.Point(16, 8);
            this.grpMsg.Name = "grpMsg";
            this.grpMsg.Size = new System.Drawing.Size(383, 134);
            this.grpMsg.TabIndex = 2;
            this.grpMsg.TabStop = false;
            this.grpMsg.Text = "groupBox1";
            // 
            // labText
            // 
            this.labText.Location = new System.Drawing.Point(6, 16);
            this.labText.Name = "labText";
            this.labText.Size = new System.Drawing.Size(371, 115);
            this.labText.TabIndex = 0;
            this.labText.Text = "label1";
            // 
            // btnSsave
            // 
            this.btnSsave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnSsave.AutoSize = true;
            this.btnSsave.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnSsave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSsave.Location = new System.Drawing.Point(12, 157);
            this.btnSsave.Name = "btnSsave";
            this.btnSsave.Size = new System.Drawing.Size(121, 25);
            this.btnSsave.TabIndex = 3;
            this.btnSsave.Text = "Save doc as";
            this.btnSsave.UseVisualStyleBackColor = false;
            this.btnSsave.Click += new System.EventHandler(this.btnSsave_Click);
            // 
            // MsgBoxz
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(419, 203);
            this.Controls.Add(this.btnSsave);
            this.Controls.Add(this.grpMsg);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnAnnuler);
            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MsgBoxz";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MsgBoxz";
            this.grpMsg.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

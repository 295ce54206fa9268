/*
 * Shows a settings dialog for choosing which entries are active and which one is the default, and
 * for showing theme, help and about dialogs. The constructor loads the stored config and copies
 * the active list, the available list and the default into working fields; initDialog then applies
 * colors and fonts read from two JSON files and the localized texts, and finally calls
 * fillSprakmal to build the two bound list boxes. The add, remove and default buttons change only
 * the working fields and then call fillSprakmal again. Only btnOk writes the fields back into the
 * config and saves it; btnAnnuler closes without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using MelnoRel.Data;
using MelnoRel.Ribbon;
using MelnoRel.Utils;

namespace MelnoRel.Ribbon
{
    public partial class FrmSettings : Form
    {
        /// <summary>
        /// Shared add-in state, used for the config (config and configStatic) and for every
        /// localized text.
        /// </summary>
        private ThisAddInGlobals thisAddInGlobals { get; set; }

        /// <summary>
        /// Name of the current default entry; the empty string means no default is chosen, and
        /// btnOk refuses to save in that state.
        /// </summary>
        private string def { get; set; }

        /// <summary>
        /// Working copy made by ToList, so adding and removing here leaves the config's array
        /// untouched until btnOk assigns it back.
        /// </summary>
        private List<string> spActive { get; set; }

        /// <summary>
        /// Full list of offered entries; it is only read here, and its order sets the display order
        /// in both list boxes.
        /// </summary>
        private List<string> spAvail { get; set; }

        /// <summary>
        /// Both tables are replaced on every fillSprakmal call; row N of each table is item N of
        /// its bound list box, and the click handlers depend on that.
        /// </summary>
        private DataTable tableAvail = new DataTable();
        private DataTable tableActive = new DataTable();

        /// <summary>
        /// loadConfig runs before the fields are read so they reflect the stored config, and
        /// InitializeComponent has to come before initDialog because initDialog styles the controls
        /// it creates.
        /// </summary>
        public FrmSettings(ThisAddInGlobals thisAddInGlobals)
        {
            this.thisAddInGlobals = thisAddInGlobals;
            this.thisAddInGlobals.configStatic.loadConfig();
            def = this.thisAddInGlobals.configStatic.configDataStatic.currentspraakmaal;
            spActive =
                this.thisAddInGlobals.configStatic.configDataStatic.spraakmaals.ToList();
            spAvail = this.thisAddInGlobals.configStatic.configDataStatic.spraakmaalsavail.ToList();
            this.InitializeComponent();
            initDialog();
        }

        private void initDialog()
        {
            // The theme comes from two JSON files in a folder under %APPDATA%; btnTema_Click
            // builds its ColorFont from the same two paths.
            string paneDir = Environment.ExpandEnvironmentVariables("%APPDATA%\\Jalvobex");
            ColorFont cfColor = new ColorFont(paneDir + "\\colorFont.json",
                paneDir + "\\colorFontText.json");

            // FromArgb(int) reads each value as a packed 32-bit ARGB color; for example -16777216
            // (0xFF000000) is opaque black.
            var paneButtonColor = System.Drawing.Color.FromArgb(cfColor.colorFontData.paneButtonColor);
            var paneButtonTextColor = System.Drawing.Color.FromArgb(cfColor.colorFontData.paneButtonTextColor);
            var paneForeColor = System.Drawing.Color.FromArgb(cfColor.colorFontData.paneForeColor);
            var paneBackColor = System.Drawing.Color.FromArgb(cfColor.colorFontData.paneBackColor);

            // These colors replace the ones set in the designer, so the designer's colors are seen
            // only until this method runs.
            labActive.ForeColor = paneForeColor;
            labAvail.ForeColor = paneForeColor;
            labHost.ForeColor = paneForeColor;
            labHotkey.ForeColor = paneForeColor;
            labInfoText.ForeColor = paneForeColor;
            labMerk.ForeColor = paneForeColor;
            labPort.ForeColor = paneForeColor;

            btnAnnuler.BackColor = paneButtonColor;
            btnFjern.BackColor = paneButtonColor;
            btnOk.BackColor = paneButtonColor;

            btnAnnuler.ForeColor = paneButtonTextColor;
            btnTilfoj.BackColor = paneButtonColor;
            btnFjern.ForeColor = paneButtonTextColor;
            btnDefault.ForeColor = paneButtonTextColor;
            btnDefault.ForeColor = paneButtonTextColor;
            btnDefault.BackColor = paneButtonColor;
            btnTilfoj.ForeColor = paneButtonTextColor;

            this.BackColor = paneBackColor;
            this.ForeColor = paneForeColor;
            grpSettings.BackColor = paneBackColor;
            groupBox2.BackColor = paneBackColor;
            groupBox1.BackColor = paneBackColor;
            grpInfo.BackColor = paneBackColor;
            grpInfo.ForeColor = paneForeColor;

            btnVilkaar.BackColor = paneBackColor;
            btnVilkaar.ForeColor = paneForeColor;
            btnHjelp.BackColor = paneBackColor;
            btnHjelp.ForeColor = paneForeColor;
            btnOm.BackColor = paneBackColor;
            btnOm.ForeColor = paneForeColor;
            btnTema.BackColor = paneBackColor;
            btnTema.ForeColor = paneForeColor;


            groupBox1.ForeColor = paneForeColor;
            groupBox1.BackColor = paneBackColor;
            // Texts come from three sources: captions from settings.settingsData, host and port
            // from configStatic, and hotkey and debug from config.
            groupBox1.Text = thisAddInGlobals.settings.settingsData.txtSpraakmaal;
            labActive.Text = thisAddInGlobals.settings.settingsData.txtSpraakmaalActive;
            labAvail.Text = thisAddInGlobals.settings.settingsData.txtSpraakmaalAvail;
            labHost.Text = thisAddInGlobals.settings.settingsData.txtHost;
            labHotkey.Text = thisAddInGlobals.settings.settingsData.txtHotKey;
            labPort.Text = thisAddInGlobals.settings.settingsData.txtPort;
            btnAnnuler.Text = thisAddInGlobals.settings.settingsData.btnAnnuler;
            btnOk.Text = thisAddInGlobals.settings.settingsData.btnOk;
            btnFjern.Text = thisAddInGlobals.settings.settingsData.btnFjern;
            btnTilfoj.Text = thisAddInGlobals.settings.settingsData.btnTilfoj;
            btnDefault.Text = thisAddInGlobals.settings.settingsData.btnDefault;
            btnVilkaar.Text = thisAddInGlobals.settings.settingsData.txtVilkaar;
            btnHjelp.Text = thisAddInGlobals.settings.settingsData.txtHjelp;
            Text = thisAddInGlobals.settings.settingsData.FrmSettings;
            txtHost.Text = thisAddInGlobals.configStatic.configDataStatic.host;
            txtPort.Text = thisAddInGlobals.configStatic.configDataStatic.port;
            // The hotkey and debug flag are read from config rather than configStatic, and btnOk
            // writes them back to the same place.
            cmbHotkey.Text = thisAddInGlobals.config.configData.hotkey;
            chkDebug.Checked = thisAddInGlobals.config.configData.debug;

            // Util.paneFont is called once per control, giving every control its own Font; labels,
            // combo boxes and buttons each use their own group of face, size and style.
            groupBox1.Font = Util.paneFont(cfColor.colorFontData.paneLabelFont,
                cfColor.colorFontData.paneLabelSize,
                cfColor.colorFontData.paneLabelStyle);
            groupBox2.Font = Util.paneFont(cfColor.colorFontData.paneLabelFont,
                cfColor.colorFontData.paneLabelSize,
                cfColor.colorFontData.paneLabelStyle);
            labActive.Font = Util.paneFont(cfColor.colorFontData.paneLabelFont,
                cfColor.colorFontData.paneLabelSize,
                cfColor.colorFontData.paneLabelStyle);
            labAvail.Font = Util.paneFont(cfColor.colorFontData.paneLabelFont,
                cfColor.colorFontData.paneLabelSize,
                cfColor.colorFontData.paneLabelStyle);
            labHost.Font = Util.paneFont(cfColor.colorFontData.paneLabelFont,
                cfColor.colorFontData.paneLabelSize,
                cfColor.colorFontData.paneLabelStyle);
            labInfoText.Font = Util.paneFont(cfColor.colorFontData.paneLabelFont,
                cfColor.colorFontData.paneLabelSize,
                cfColor.colorFontData.paneLabelStyle);
            labHotkey.Font = Util.paneFont(cfColor.colorFontData.paneLabelFont,
                cfColor.colorFontData.paneLabelSize,
                cfColor.colorFontData.paneLabelStyle);
            labMerk.Font = Util.paneFont(cfColor.colorFontData.paneLabelFont,
                cfColor.colorFontData.paneLabelSize,
                cfColor.colorFontData.paneLabelStyle);
            labPort.Font = Util.paneFont(cfColor.colorFontData.paneLabelFont,
                cfColor.colorFontData.paneLabelSize,
                cfColor.colorFontData.paneLabelStyle);
            txtHost.Font = Util.paneFont(cfColor.colorFontData.paneLabelFont,
                cfColor.colorFontData.paneLabelSize,
                cfColor.colorFontData.paneLabelStyle);
            txtPort.Font = Util.paneFont(cfColor.colorFontData.paneLabelFont,
                cfColor.colorFontData.paneLabelSize,
                cfColor.colorFontData.paneLabelStyle);
            cmbHotkey.Font = Util.paneFont(cfColor.colorFontData.paneComboBoxFont,
                cfColor.colorFontData.paneComboBoxSize,
                cfColor.colorFontData.paneComboBoxStyle);
            cmbMerk.Font = Util.paneFont(cfColor.colorFontData.paneComboBoxFont,
                cfColor.colorFontData.paneComboBoxSize,
                cfColor.colorFontData.paneComboBoxStyle);
            btnAnnuler.Font = Util.paneFont(cfColor.colorFontData.paneButtonFont,
                cfColor.colorFontData.paneButtonSize,
                cfColor.colorFontData.paneButtonStyle);
            btnDefault.Font = Util.paneFont(cfColor.colorFontData.paneButtonFont,
                cfColor.colorFontData.paneButtonSize,
                cfColor.colorFontData.paneButtonStyle);
            btnFjern.Font = Util.paneFont(cfColor.colorFontData.paneButtonFont,
                cfColor.colorFontData.paneButtonSize,
                cfColor.colorFontData.paneButtonStyle);
            btnHjelp.Font = Util.paneFont(cfColor.colorFontData.paneButtonFont,
                cfColor.colorFontData.paneButtonSize,
                cfColor.colorFontData.paneButtonStyle);
            btnOk.Font = Util.paneFont(cfColor.colorFontData.paneButtonFont,
                cfColor.colorFontData.paneButtonSize,
                cfColor.colorFontData.paneButtonStyle);
            btnOm.Font = Util.paneFont(cfColor.colorFontData.paneButtonFont,
                cfColor.colorFontData.paneButtonSize,
                cfColor.colorFontData.paneButtonStyle);
            btnTema.Font = Util.paneFont(cfColor.colorFontData.paneButtonFont,
                cfColor.colorFontData.paneButtonSize,
                cfColor.colorFontData.paneButtonStyle);
            btnTilfoj.Font = Util.paneFont(cfColor.colorFontData.paneButtonFont,
                cfColor.colorFontData.paneButtonSize,
                cfColor.colorFontData.paneButtonStyle);
            btnVilkaar.Font = Util.paneFont(cfColor.colorFontData.paneButtonFont,
                cfColor.colorFontData.paneButtonSize,
                cfColor.colorFontData.paneButtonStyle);
            chkAutoKorrektur.Font = Util.paneFont(cfColor.colorFontData.paneLabelFont,
                cfColor.colorFontData.paneLabelSize,
                cfColor.colorFontData.paneLabelStyle);

            fillSprakmal();
        }

        /// <summary>
        /// Rebuilds both list boxes from spAvail, spActive and def. Example: with spAvail = [a, b,
        /// c], spActive = [b] and def = b, listBox1 shows a and c and listBox2 shows "b -
        /// Standard".
        /// </summary>
        private void fillSprakmal()
        {
            // New tables are created instead of clearing the old ones, so the indices of the
            // rebound list boxes start fresh and match the new rows.
            tableAvail = new DataTable();
            tableActive = new DataTable();

            tableAvail.Columns.Add("stilmal");
            listBox1.DisplayMember = "stilmal";

            tableActive.Columns.Add("stilmal");
            // stilmal holds the raw name that the handlers read; standard holds the suffix, and
            // show, the suffix appended to the name, is what listBox2 displays.
            tableActive.Columns.Add("standard");
            tableActive.Columns.Add("show");
            listBox2.DisplayMember = "show";
            
            foreach (var s in spAvail)
            {
                // An available entry counts as active only on an exact match: with "ab" active,
                // "abc" stays available. Active entries missing from spAvail are never shown but
                // stay in spActive and are saved.
                if (spActive.Contains(s))
                { 
                    string suffix = s == def ? " - Standard": "";

                    tableActive.Rows.Add(new object[] { s, suffix, s + suffix });
                }
                else
                {
                    tableAvail.Rows.Add(new object[] { s });
                }
            }

            // Binding a data source can select the first row, so both selections are cleared right
            // after binding.
            listBox1.DataSource = tableAvail;
            listBox2.DataSource = tableActive;

            listBox1.SelectedIndex = -1;
            listBox2.SelectedIndex = -1;

            // Once the selections are cleared, no button has a row to act on; the
            // SelectedIndexChanged handlers turn them back on when the user picks a row.
            btnTilfoj.Enabled = false;
            btnFjern.Enabled = false;
            btnDefault.Enabled = false;
        }


        /// <summary>
        /// def is empty after the default entry has been removed, and saving is blocked until
        /// another default is chosen; the warning shows in the info group.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (def == "")
            {
                showInfo(thisAddInGlobals.settings.settingsData.txtStandardMaaVelges);
                return;
            }
            // New entries were appended to spActive, so the saved array keeps the order in which
            // entries were added, not the order of spAvail.
            thisAddInGlobals.configStatic.configDataStatic.spraakmaals = spActive.ToArray();

            thisAddInGlobals.configStatic.configDataStatic.currentspraakmaal = def;
            thisAddInGlobals.config.configData.hotkey = cmbHotkey.Text;
            thisAddInGlobals.config.configData.debug = chkDebug.Checked;
            thisAddInGlobals.configStatic.saveConfig();
            // DialogResult is set before the restart message is shown, so the caller sees OK even
            // though the form closes only after that message is dismissed.
            DialogResult = DialogResult.OK;
            restartNessassry(thisAddInGlobals.settings.settingsData);
            Close();
        }

        /// <summary>
        /// Shows a modal message box with three texts from the settings; it reads no dialog state,
        /// so it can be static.
        /// </summary>
        private static void restartNessassry(SettingsData settingsData)
        {
            MsgBoxz msgBoxz = new MsgBoxz(settingsData);
            msgBoxz.setTexts(settingsData.txtRestartNessasaryAltGrpText, settingsData.txtRestartNessasaryAltText,settingsData.txtRestartNessasaryAltHead, false, null);
            msgBoxz.ShowDialog();
        }

        /// <summary>
        /// A null text clears both the group caption and the message; any other text uses the fixed
        /// caption txtOmsetAltGrpText with the given message.
        /// </summary>
        private void showInfo(string text)
        {
            if (text == null)
            {
                grpInfo.Text = "";
                labInfoText.Text = "";
                return;
            }
            grpInfo.Text = thisAddInGlobals.settings.settingsData.txtOmsetAltGrpText;
            labInfoText.Text = text;
        }

        /// <summary>
        /// Nothing has been written to the config, so closing simply discards the working copies.
        /// </summary>
        private void btnAnnuler_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// listBox1 is bound to tableAvail in the same order, so the selected index finds the row.
        /// Example: listBox1 shows a and c; index 1 adds "c", and the rebuild moves it to listBox2.
        /// </summary>
        private void btnTilfoj_Click(object sender, EventArgs e)
        {
            if (listBox1.Items.Count > 0 && listBox1.SelectedIndex >= 0)
            {
                spActive.Add((string) tableAvail.Rows[listBox1.SelectedIndex]["stilmal"]);
                fillSprakmal();
            }
        }

        /// <summary>
        /// Removing the default also clears def, which makes btnOk block until a new default is
        /// set; List.Remove drops only the first match of the name.
        /// </summary>
        private void btnFjern_Click(object sender, EventArgs e)
        {
            if (listBox2.Items.Count > 0 && listBox2.SelectedIndex >= 0)
            {
                var name = (string) tableActive.Rows[listBox2.SelectedIndex]["stilmal"];

                if (name == def)
                    def = "";

                spActive.Remove(name);
                fillSprakmal();
            }
        }

        /// <summary>
        /// The rebuild moves the " - Standard" suffix to the chosen row, and showInfo(null) clears
        /// any warning that btnOk left.
        /// </summary>
        private void btnDefault_Click(object sender, EventArgs e)
        {
            if (listBox2.Items.Count > 0 && listBox2.SelectedIndex >= 0)
            {
                def = (string) tableActive.Rows[listBox2.SelectedIndex]["stilmal"];
                fillSprakmal();
                showInfo(null);
            }
        }

        private void FrmSettings_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the About form modally; the using block disposes it once the dialog closes.
        /// </summary>
        private void btnVilkaar_Click(object sender, EventArgs e)
        {

            using (var formAbout = new About(thisAddInGlobals)
                                {
                                    StartPosition = FormStartPosition.CenterParent,
                                    Enabled = true
                                })
                formAbout.ShowDialog();

        }

        /// <summary>
        /// Shows AboutBox modally; a line is written to the console first.
        /// </summary>
        private void btnOm_Click(object sender, EventArgs e)
        {
            Console.WriteLine("---------------- btnOm_Click ------------------");
            AboutBox about = new AboutBox(thisAddInGlobals)
                                 {
                                     StartPosition = FormStartPosition.CenterParent,
                                     Enabled = true
                                 };
            about.ShowDialog();
        }

        /// <summary>
        /// Process.Start receives the link text from the settings and lets the shell open it with
        /// the default handler.
        /// </summary>
        private void btnHjelp_Click(object sender, EventArgs e)
        {
            Process.Start(thisAddInGlobals.settings.settingsData.txtHjelpLink);
        }

        private void chkAutoKorrektur_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void dataGridView2_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void cmbSpraakmaal_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void grpInfo_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Remove and Default both need a selected active row, so they are turned on and off
        /// together.
        /// </summary>
        private void listBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox2.SelectedIndex >= 0)
            {
                btnFjern.Enabled = true;
                btnDefault.Enabled = true;
            }
            else
            {
                btnFjern.Enabled = false;
                btnDefault.Enabled = false;
            }
        }

        /// <summary>
        /// Add needs a selected row in the available list.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex >= 0)
                btnTilfoj.Enabled = true;
            else
                btnTilfoj.Enabled = false;
        }

        /// <summary>
        /// Builds a fresh ColorFont from the same files as initDialog and shows the FontColor
        /// editor modally; this form's own colors are not applied again after that dialog closes.
        /// </summary>
        private void btnTema_Click(object sender, EventArgs e)
        {
            string paneDir = Environment.ExpandEnvironmentVariables("%APPDATA%\\Jalvobex");
            ColorFont cfColor = new ColorFont(paneDir + "\\colorFont.json",
                paneDir + "\\colorFontText.json");
            FontColor fc = new FontColor(cfColor, thisAddInGlobals)
            {
                StartPosition = FormStartPosition.CenterParent
            };

            fc.ShowDialog();
        }
    }
}

/*
 * Hosts a Word translation side pane with a source box above, an editable translation box below, a
 * target-style combo box and an approve button. Callers fill the source with the setBokmaal*
 * methods and the translation with setNynorskText or setNynorskTextFormated. The translation fill
 * records the item list in nn_save and clears thisAddInGlobals.nnTextManuelChanged, and any later
 * edit sets that flag again. Clicking the button passes the translation box's plain text to
 * changeText. Colours and fonts come from two JSON files through loadFont and are applied by
 * setFontColor when the control loads. Configuration, settings and pane flags are shared with the
 * rest of the add-in through thisAddInGlobals.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using MelnoRel.Utils;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using Util = MelnoRel.Utils.Util;
using Serilog;

namespace MelnoRel.Ribbon
{
    /// <summary>
    /// Side pane with the source text above and its translation below. Approving sends the
    /// translated text out through changeText.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class OversettPaneControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Starts at 0 and is only read back by getTextBufferSize; nothing in this class writes it.
        /// </summary>
        public int translate_buffer_size { get; set; } = 0;
        private ContextMenu mnuContextMenu = new ContextMenu();
        /// <summary>
        /// General tooltip attached to the control itself; the ToolTip property reads and writes
        /// its text, and showToolTipSelectError toggles its Active flag.
        /// </summary>
        private ToolTip toolTip = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// oversett_Click invokes this without a null check, so it must be assigned before the user
        /// can approve a translation.
        /// </summary>
        public Action<String> changeText;
        /// <summary>
        /// Called with "lib" after the target style changes, and only if assigned.
        /// </summary>
        public Action<String> updateStilmaal;
        /// <summary>
        /// Until foreColor runs this holds the default Color value, which is what labLength gets
        /// back if the length warning is cleared first.
        /// </summary>
        private Color saveLabColor;
        /// <summary>
        /// The last list given to setNynorskText or setNynorskTextFormated, and null before either
        /// has run; oversett_Click rebuilds the translation box from it.
        /// </summary>
        private List<TextAndLinks>  nn_save = null;
        private Word.Range currentrange { get; set; }
        /// <summary>
        /// Set and cleared by showToolTipSelectLengthWarning and cleared again on approval;
        /// btnOversett_MouseEnter reads it.
        /// </summary>
        private bool toolTipSelectLengthWarning { get; set; } = false;

        /// <summary>
        /// Owns the three designer tooltips created with it in InitializeComponent, and is disposed
        /// in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labSpralmal;
        private System.Windows.Forms.RichTextBox txtBokmaal;
        private System.Windows.Forms.RichTextBox txtNynorsk;
        private System.Windows.Forms.ComboBox cmbStraakmaal;
        private System.Windows.Forms.CheckBox chkAuto;
        private System.Windows.Forms.Button btnOversett;
        private System.Windows.Forms.CheckBox chkVisFormat;
        /// <summary>
        /// Balloon tooltip for the approve button; its Active flag also records whether a warning
        /// was shown, and oversett_Click reads that flag.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox picOffOn;
        private System.Windows.Forms.Label labLength;
        /// <summary>
        /// Starts inactive and is only shown on demand by showToolTipSelectError.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipSelectError;
        private System.Windows.Forms.ToolTip ttooltipDD;

        /// <summary>
        /// Stored by the constructor; every config, settings and shared-flag access in this class
        /// goes through it.
        /// </summary>
        private ThisAddInGlobals thisAddInGlobals { get; set; }
        /// <summary>
        /// Replaced on each loadFont call; backColor reads its font name, size and style fields.
        /// </summary>
        private ColorFont colorFont { get; set; }
        // Panel
        private Color _buttonColor { get; set; }
        private Color _buttonTextColor { get; set; }
        /// <summary>
        /// Applied to the labels, combo box and button text, and to labLength by both backColor and
        /// foreColor.
        /// </summary>
        private Color _foreColor { get; set; }
        private Color _backColor { get; set; }

        /// <summary>
        /// InitializeComponent runs first so every control exists before it is styled. The approve
        /// button stays disabled until one of the translation fill methods enables it. Foreground
        /// and button colours are applied later, by setFontColor from the Load handler.
        /// </summary>
        public OversettPaneControl(ThisAddInGlobals thisAddInGlobals)
        {
            this.InitializeComponent();
            this.thisAddInGlobals = thisAddInGlobals;
            this.btnOversett.Enabled = false;
            this.toolTipSelectLengthWarning = false;
            // loadFont must run before backColor, because backColor reads colorFont and the
            // colours it loads.
            this.loadFont();
            this.backColor();
        }

        /// <summary>
        /// Reapplies the cached colours and the configured width but does not reread the JSON
        /// files, so loadFont must run first for new file contents to take effect.
        /// </summary>
        public void setFontColor()
        {
            buttonColor();
            buttonTextColor();
            // foreColor runs after buttonTextColor and sets btnOversett.ForeColor again, so the
            // button text ends up in paneForeColor.
            foreColor();
            backColor();

            // A changed width raises Resize, which relays out the boxes and can mark the config
            // for saving.
            this.Width = thisAddInGlobals.config.configData.panelwidth;
        }

        /// <summary>
        /// Refreshes only colorFont and the four cached colours; no control changes until backColor
        /// or setFontColor runs.
        /// </summary>
        public void loadFont()
        {
            // Both JSON files are read from the user's roaming profile each time this is called.
            string path = System.Environment.ExpandEnvironmentVariables("%APPDATA%\\Jalvobex");
            colorFont = new ColorFont(path + "\\colorFont.json", path + "\\colorFontText.json");

            // Each value is a packed 32-bit ARGB integer; an alpha byte of 0 makes the colour
            // fully transparent.
            _buttonColor = Color.FromArgb(colorFont.colorFontData.paneButtonColor);
            _buttonTextColor = Color.FromArgb(colorFont.colorFontData.paneButtonTextColor);
            _foreColor = Color.FromArgb(colorFont.colorFontData.paneForeColor);
            _backColor = Color.FromArgb(colorFont.colorFontData.paneBackColor);
        }

        /// <summary>
        /// Only shows or hides the length label; the approve button's enabled state is left
        /// unchanged.
        /// </summary>
        public void setBtnAktivate(bool en)
        {
            labLength.Visible = en;
        }

        private void buttonColor()
        {
            btnOversett.BackColor = _buttonColor;
        }

        private void buttonTextColor()
        {
            btnOversett.ForeColor = _buttonTextColor;
        }

        /// <summary>
        /// Also sets the fonts of both text boxes, labels, button and combo box from colorFont; the
        /// text boxes keep their own background colour.
        /// </summary>
        private void backColor()
        {
            this.BackColor = _backColor;
            groupBox1.BackColor = _backColor;
            groupBox2.BackColor = _backColor;
            labSpralmal.BackColor = _backColor;
            cmbStraakmaal.BackColor = _backColor;

            picOffOn.BackColor = _backColor;
            labLength.ForeColor = _foreColor;

            groupBox1.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
            groupBox2.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
            labLength.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
            labSpralmal.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
            txtBokmaal.Font = Util.paneFont(colorFont.colorFontData.paneOmsettTextFont, colorFont.colorFontData.paneOmsettTextSize, colorFont.colorFontData.paneOmsettTextStyle);
            txtNynorsk.Font = Util.paneFont(colorFont.colorFontData.paneOmsettTextFont, colorFont.colorFontData.paneOmsettTextSize, colorFont.colorFontData.paneOmsettTextStyle);
            btnOversett.Font = Util.paneFont(colorFont.colorFontData.paneButtonFont, colorFont.colorFontData.paneButtonSize, colorFont.colorFontData.paneButtonStyle);
            cmbStraakmaal.Font = Util.paneFont(colorFont.colorFontData.paneComboBoxFont, colorFont.colorFontData.paneComboBoxSize, colorFont.colorFontData.paneComboBoxStyle);

        }

        /// <summary>
        /// Also records the colour in saveLabColor so a cleared length warning can restore it.
        /// </summary>
        private void foreColor()
        {

            groupBox1.ForeColor = _foreColor;
            groupBox2.ForeColor = _foreColor;
            labSpralmal.ForeColor = _foreColor;
            btnOversett.ForeColor = _foreColor;
            labLength.ForeColor = _foreColor;
            saveLabColor = _foreColor;
            cmbStraakmaal.ForeColor = _foreColor;

        }

        /// <summary>
        /// SetToolTip stores the text whether or not the tooltip is active; it only appears while
        /// toolTip.Active is true.
        /// </summary>
        public string ToolTip
        {
            get { return this.toolTip.GetToolTip(this); }
            set { this.toolTip.SetToolTip(this, value); }
        }

        /// <summary>
        /// Shows nothing by itself; the red label and the flag take effect the next time the mouse
        /// enters the approve button.
        /// </summary>
        public void showToolTipSelectLengthWarning(bool b)
        {
            if (b)
            {
                // The flag is read by btnOversett_MouseEnter to decide which warning to show.
                labLength.ForeColor = Color.Red; 
                toolTipSelectLengthWarning = true;

            } else
            {
                // saveLabColor is only set in foreColor, so the label gets its themed colour back
                // only after setFontColor has run.
                labLength.ForeColor = saveLabColor;
                toolTipSelectLengthWarning = false;
            } 
        }

        /// <summary>
        /// String.Format throws FormatException if the settings string refers to {2} or a higher
        /// index.
        /// </summary>
        public void showLengthLabel(bool visible, int len, int maxLen)
        {
            labLength.Visible = visible;
            // The settings string takes the current length as {0} and the maximum as {1}.
            labLength.Text = String.Format(thisAddInGlobals.settings.settingsData.selectedLength, len, maxLen);
        }

        public void setBokmaalTextPaste(Word.Range r)
        {
            // The range goes through the system clipboard, so whatever the user had copied is
            // replaced.
            r.Copy();
            // SelectedRtf inserts at the caret and keeps the existing content; setBokmaalTextRtf
            // replaces it all.
            txtBokmaal.SelectedRtf = Clipboard.GetText(TextDataFormat.Rtf);

        }
        /// <summary>
        /// Clipboard.GetText returns an empty string when the clipboard holds no RTF, and the box
        /// is then cleared.
        /// </summary>
        public void setBokmaalTextRtf(Word.Range r)
        {
            r.Copy();
            txtBokmaal.Rtf = Clipboard.GetText(TextDataFormat.Rtf);

        }
        /// <summary>
        /// Afterwards the button is disabled, so approving again needs a new translation fill,
        /// setNynorskTextTxt or setButtonOversettEnables.
        /// </summary>
        private void oversett_Click(object sender, EventArgs e)
        {
            // toolTip1 is active only while btnOversett_MouseEnter has shown a warning. Approving
            // in that state first rebuilds the translation from nn_save, which discards the user's
            // manual edits.
            if (toolTip1.Active) {
                setNynorskText(nn_save);
            }

            // The plain text goes out, including the "¦" markers and the trailing line breaks.
            changeText.Invoke(txtNynorsk.Text);
            btnOversett.Enabled = false;
            toolTipSelectLengthWarning = false;
            // Turning toolTip1 off here keeps oversett_Click from restoring nn_save on the next
            // click until a new warning is shown.
            toolTip1.Active = false;
        }

        /// <summary>
        /// Items are written in list order, each as one protected, coloured run; an empty list
        /// leaves only the two trailing line breaks.
        /// </summary>
        public void setBokmaalText(List<TextAndLinks> nb)
        {
            // Setting Rtf to an empty string removes both the text and the previous formatting.
            txtBokmaal.Rtf = "";
            // Source segments are always protected and keep their own colour; the colour is reset
            // after each append so later text is not tinted.
            foreach (TextAndLinks dataLine in nb)
            {
                txtBokmaal.SelectionStart = txtBokmaal.TextLength;
                txtBokmaal.SelectionLength = 0;
                txtBokmaal.SelectionColor = dataLine.color;
                txtBokmaal.SelectionProtected = true;
                txtBokmaal.AppendText(dataLine.nb_sentence);
                txtBokmaal.SelectionColor = txtBokmaal.ForeColor;
            }
            // The translation fills end with the same "\n\n", so both boxes end alike for the
            // sentence split in btnOversett_MouseEnter.
            txtBokmaal.AppendText("\n\n");
        }

        public void setBtnOversettFocus()
        {
            btnOversett.Focus();
        }

        /// <summary>
        /// Copies the leading spaces and vertical tabs of each source sentence onto the matching
        /// translated sentence, so line breaks in the source survive translation. Both strings are
        /// cut after each of . ! ? : ; and the result is the translated pieces joined back
        /// together. Example: NBtext "\vA." and NNtext "X." give "\vX.". Returns "" when the source
        /// has no separator.
        /// </summary>
        private string replaceVertTabs(string NBtext, string NNtext)
        {
            char[] seperatorChars = ".!?:;".ToCharArray();

            int pieceEnd = 0;
            int sentenceEnd = 0;
            int s = 0;
            int n = 0;
            string line = "";
            List<string> pieces = new List<string>();

            // Each pass takes one source sentence, ending with its separator, and the translated
            // piece that pairs with it; s walks the source and n walks the translation.
            while ((sentenceEnd = NBtext.IndexOfAny(seperatorChars, s)) >= 0)
            {
                // The source sentence includes its separator; its leading spaces and "\v" are
                // collected below.
                line = NBtext.Substring(s, sentenceEnd - s + 1);
                String leading = "";
                // At most the first 10 characters are checked. The loop always stops inside the
                // line because the line ends with a separator, which is neither a space nor "\v".
                for (int i=0; i<10; i++)
                {
                    if (line.Substring(i,1) != " " && line.Substring(i, 1) != "\v") {
                        break;
                    } else
                    {
                        leading += line.Substring(i, 1);
                    }
                }

                int pieceLength = 0;
                // While n is inside the translation, the next separator is searched from n;
                // IndexOfAny gives -1 when none is left.
                if (NNtext.Length > n)
                {
                    pieceEnd = NNtext.IndexOfAny(seperatorChars, n);
                    pieceLength = pieceEnd - n + 1;
                }
                else
                {
                    // Past the end, the length is 0 when n equals the length, which gives a piece
                    // made only of leading whitespace.
                    pieceEnd = NNtext.Length;
                    pieceLength = pieceEnd - n;
                }
                // A negative length means no translated piece is left to pair with this sentence;
                // the loop stops and the rest is handled below.
                if (pieceLength < 0)
                {
                    break;
                }
                line = NNtext.Substring(n, pieceLength);
                // The translated piece's own leading spaces and "\v" are removed, so the source
                // whitespace is not doubled.
                pieces.Add(leading + line.TrimStart(' ', '\v'));
                s = sentenceEnd + 1;
                n = pieceEnd + 1;
            }
            // Any translated text after the last matched separator is added unchanged, without
            // leading whitespace.
            if (n < NNtext.Length)
            {
                // If the source has no separator at all, n is still 0 here and the whole
                // translation is returned unchanged; only an empty translation gives "".
                pieces.Add(NNtext.Substring(n));
            }
            line = "";
            if (pieces.Count > 0)
            {
                foreach (string l in pieces)
                {
                    line += l;
                }
            }
            return line;
        }
        /// <summary>
        /// Delegate type used to marshal invokeNynorskTextFormated onto the UI thread.
        /// </summary>
        delegate void setNynorskTextFormatedCallback(List<TextAndLinks> nb);
        /// <summary>
        /// Can be called from any thread; it calls itself again on the UI thread when needed.
        /// </summary>
        public void invokeNynorskTextFormated(List<TextAndLinks> nb)
        {
            if (this.txtNynorsk.InvokeRequired)
            {
                setNynorskTextFormatedCallback d = new setNynorskTextFormatedCallback(invokeNynorskTextFormated);
                // Control.Invoke is synchronous, so a background caller waits until the text has
                // been filled on the UI thread.
                this.Invoke(d, nb);
            }
            else setNynorskTextFormated(nb);
        }

        /// <summary>
        /// Differs from setNynorskText only in running replaceVertTabs on each item before writing
        /// it.
        /// </summary>
        public void setNynorskTextFormated(List<TextAndLinks> nb)
        {
            txtNynorsk.Rtf = "";

            foreach (TextAndLinks dataLine in nb)
            {               
                // This writes back into the caller's list items, so nn_save and the caller both
                // see the whitespace-adjusted sentences.
                dataLine.nn_sentence = replaceVertTabs(dataLine.nb_sentence, dataLine.nn_sentence);
                txtNynorsk.SelectionStart = txtNynorsk.TextLength;
                txtNynorsk.SelectionLength = 0;
                txtNynorsk.SelectionColor = dataLine.color;

                txtNynorsk.SelectionProtected = dataLine.textprotected;
                txtNynorsk.AppendText(dataLine.nn_sentence);
                txtNynorsk.SelectionColor = txtNynorsk.ForeColor;

                // Moves the caret past the sentence just written so the marker gets its own colour
                // and protection.
                txtNynorsk.Select(txtNynorsk.TextLength, 0);
                txtNynorsk.SelectionColor = Color.White;
                txtNynorsk.SelectionProtected = true;
                // After each sentence a protected, white "¦" marker is added, so the user cannot
                // delete the boundary between sentences while editing.
                txtNynorsk.AppendText("¦");
            }

            txtNynorsk.AppendText("\n\n");
            // A fresh translation makes approval possible again after oversett_Click disabled it.
            btnOversett.Enabled = true;

            // Stores a reference to the caller's list, not a copy, so the caller's later changes
            // to it show up when oversett_Click rebuilds from it.
            nn_save = nb;
            // This must stay after the appends: each AppendText raises txtNynorsk_TextChanged,
            // which sets the flag back to true.
            thisAddInGlobals.nnTextManuelChanged = false;
        }

        /// <summary>
        /// Writes each item's nn_sentence as it is, without the whitespace pass and without
        /// changing the items, which is why oversett_Click can rebuild from nn_save with it.
        /// </summary>
        public void setNynorskText(List<TextAndLinks> nb)
        {
            txtNynorsk.Rtf = "";

            foreach (TextAndLinks dataLine in nb)
            {
                txtNynorsk.SelectionStart = txtNynorsk.TextLength;
                txtNynorsk.SelectionLength = 0;
                txtNynorsk.SelectionColor = dataLine.color;
                // Unlike the source pane, protection here comes from each item, so only some
                // translated segments can be edited.
                txtNynorsk.SelectionProtected = dataLine.textprotected;
                txtNynorsk.AppendText(dataLine.nn_sentence);
                txtNynorsk.SelectionColor = txtNynorsk.ForeColor;
                txtNynorsk.Select(txtNynorsk.TextLength, 0);
                txtNynorsk.SelectionColor = Color.White;
                txtNynorsk.SelectionProtected = true;
                txtNynorsk.AppendText("¦");
            }

            txtNynorsk.AppendText("\n\n");
            

            btnOversett.Enabled = true;

            nn_save = nb;
            // Same ordering rule as in setNynorskTextFormated: reset the flag only after all text
            // has been appended.
            thisAddInGlobals.nnTextManuelChanged = false;
        }

        public int getTextBufferSize()
        {
            return translate_buffer_size;
        }

        /// <summary>
        /// Plain text replaces the content with no per-segment colour or protection.
        /// </summary>
        public void setBokmaalTextTxt(string nb)
        {
            txtBokmaal.Text = nb;
        }

        /// <summary>
        /// Unlike the list-based fills, this leaves nn_save unchanged and does not clear
        /// nnTextManuelChanged, and the TextChanged handler sets that flag to true.
        /// </summary>
        public void setNynorskTextTxt(string nn)
        {
            txtNynorsk.Text = nn;
            btnOversett.Enabled = true;
        }

        public bool getAuto()
        {
            return chkAuto.Checked;
        }

        /// <summary>
        /// Returns the value just assigned; a change raises chkAuto_CheckedChanged, which marks the
        /// config for saving and can hide the task pane.
        /// </summary>
        public bool setAuto(bool e)
        {
            return chkAuto.Checked = e;
        }

        /// <summary>
        /// Writes the same checkbox as setAuto, so it runs the same CheckedChanged side effects.
        /// </summary>
        public void setCopy(bool a)
        {
            chkAuto.Checked = a;
        }

        public void setButtonOversettEnables(bool e)
        {
            btnOversett.Enabled = e;
        }

        /// <summary>
        /// The message appears at the source box's position inside this control, offset 5 pixels
        /// right and 30 down.
        /// </summary>
        public void showToolTipSelectError(String message)
        {
            // The general tooltip is switched off after showing, so only toolTipSelectError stays
            // visible, for 10 seconds.
            toolTip.Active = true;
            Point ControlPosition = new Point(this.txtBokmaal.Location.X, this.txtBokmaal.Location.Y);
            toolTipSelectError.IsBalloon = false;
            toolTipSelectError.Show(message, this, ControlPosition.X + 5, ControlPosition.Y +30, 10000);
            toolTip.Active = false;
        }
        /// <summary>
        /// Only sets the general tooltip inactive; toolTipSelectError is not changed here.
        /// </summary>
        public void hideToolTipSelectError()
        {
            toolTip.Active = false;
        }

        /// <summary>
        /// Refills the list from the static config on each call, dropping any earlier items first.
        /// </summary>
        public void fillSprakmallDD()
        {
            string[] spraakmaal = thisAddInGlobals.configStatic.configDataStatic.spraakmaals;
            cmbStraakmaal.Items.Clear();
            for (int i = 0; i < spraakmaal.Length; i++)
            {
                cmbStraakmaal.Items.Add(spraakmaal[i]);
            }
            // With DropDownList, a value that matches an item selects it. This runs
            // cmbStraakmaal_SelectedIndexChanged, which clears both text boxes.
            cmbStraakmaal.Text = thisAddInGlobals.configStatic.configDataStatic.currentspraakmaal;
        }

        private void cmbStraakmaal_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the chosen style in the static config, and config.save is set to false, not
            // true.
            thisAddInGlobals.configStatic.configDataStatic.currentspraakmaal = cmbStraakmaal.Text;
            thisAddInGlobals.config.save = false;

            txtBokmaal.Rtf = "";
            txtNynorsk.Rtf = "";
            // The style-change callback runs only when the pane still exists, is shown and has a
            // subscriber.
            if (thisAddInGlobals.activeOversettPane != null && !thisAddInGlobals.activeOversettPane.IsDisposed)
            {
                if (thisAddInGlobals.activeOversettPane.Visible)
                {
                    if (updateStilmaal != null )
                    {
                        this.updateStilmaal("lib");
                    }
                }
            }
        }

        /// <summary>
        /// Lays out the pane by hand from its current size. Group boxes are 2 pixels narrower than
        /// the pane, and text boxes 7 narrower and 2 shorter than their group box. Example: Width
        /// 328 gives group boxes of 326 and text boxes of 319.
        /// </summary>
        private void OversettPaneControl_Resize(object sender, EventArgs e)
        {
            // A width change is flagged for saving so the pane width can be restored later.
            if (thisAddInGlobals.customTaskPaneWidth != this.Width)
            {
                thisAddInGlobals.config.save = true;
                thisAddInGlobals.customTaskPaneWidth = this.Width;
            }

            // Button and label sit 30 pixels above the bottom edge and the picture box 34, before
            // the later 10-pixel lift.
            int h = this.Height;
            btnOversett.Top = h - 30;
            labLength.Top = h - 30;
            picOffOn.Top = h - 34;
            picOffOn.Left = groupBox2.Right - 32;

            // Each box gets half the space between groupBox1 and the button, minus 5. Example:
            // with Height 1012 the button top is 982, so h2 = (982 - 49) / 2 - 5 = 461, and
            // groupBox2 starts at 510.
            int h2 = (btnOversett.Top - groupBox1.Top)/2 - 5;

            groupBox2.Top = groupBox1.Top + h2;
            groupBox1.Height = h2;
            groupBox2.Height = groupBox1.Height;


            groupBox1.Width = this.Width-2;
            groupBox2.Width = this.Width-2;

            txtBokmaal.Width = groupBox1.Width-7;
            txtNynorsk.Width = groupBox2.Width-7;

            txtBokmaal.Height = groupBox1.Height-2;
            txtNynorsk.Height = groupBox2.Height-2;

            // The 10-pixel lift is applied after h2 is computed, so the boxes are sized against
            // the unshifted button position.
            btnOversett.Top -= 10;

        }

        /// <summary>
        /// Saves the checkbox state as the automatic setting on each change; unchecking does not
        /// show the pane again.
        /// </summary>
        private void chkAuto_CheckedChanged(object sender, EventArgs e)
        {
            thisAddInGlobals.config.save = true;
            thisAddInGlobals.config.configData.automatisk = chkAuto.Checked;
            // Turning on automatic mode hides the active task pane.
            if (thisAddInGlobals.activeCustomTaskPane != null && thisAddInGlobals.config.configData.automatisk)
            {
                thisAddInGlobals.activeCustomTaskPane.Visible = false;
            }
        }

        private void chkCopy_CheckedChanged(object sender, EventArgs e)
        {
            thisAddInGlobals.config.save = true;
            thisAddInGlobals.config.configData.copy = chkAuto.Checked;
        }

        private void OversettPaneControl_MouseClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Colours are applied here rather than in the constructor, so the control's first display
        /// uses the loaded theme.
        /// </summary>
        private void OversettPaneControl_Load(object sender, EventArgs e)
        {
            this.setFontColor();
        }

        /// <summary>
        /// Fires for programmatic fills as well as typing, so the fill methods reset the flag
        /// afterwards.
        /// </summary>
        private void txtNynorsk_TextChanged(object sender, EventArgs e)
        {
            thisAddInGlobals.nnTextManuelChanged = true;
        }

        private void groupBox2_Enter(object sender, EventArgs e)
        {

        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void chkVisFormat_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the show-formatting choice in the shared globals and does nothing else here.
            thisAddInGlobals.activeShowFormat = this.chkVisFormat.Checked;
        }

        /// <summary>
        /// The tooltip is worked out again on each hover, and the length warning takes priority
        /// over the sentence-count check.
        /// </summary>
        private void btnOversett_MouseEnter(object sender, EventArgs e)
        {
            // Cleared first so a warning from an earlier hover does not stay active once the texts
            // match again.
            toolTip1.Active = false;
            thisAddInGlobals.logger.Debug("btnOversett_MouseEnter: " + toolTipSelectLengthWarning);
            if (toolTipSelectLengthWarning)
            {
                toolTip1.Active = true;
                // The settings text holds a literal backslash-r, which is turned into a real line
                // break here.
                toolTip1.SetToolTip(btnOversett, thisAddInGlobals.settings.settingsData.godkjendTekstFeil_2.Replace("\\r", "\r\n"));
            }
            else
            {
                // The two panes must split into the same number of pieces on the end-of-sentence
                // pattern. A mismatch means sentences were added or removed during editing, and
                // the button gets a warning.
                string[] nbSentences = txtBokmaal.Text.Split(thisAddInGlobals.settings.settingsData.char_end_of_sentence_pattern);
                string[] nnSentences = txtNynorsk.Text.Split(thisAddInGlobals.settings.settingsData.char_end_of_sentence_pattern);
                if (nbSentences.Length != nnSentences.Length)
                {
                    toolTip1.Active = true;
                    toolTip1.SetToolTip(btnOversett, thisAddInGlobals.settings.settingsData.godkjendTekstFeil_1.Replace("\\r", "\r\n"));
                }
            }
        }

        private void btnAktivate_Click(object sender, EventArgs e)
        {

        }

        private void txtBokmaal_TextChanged(object sender, EventArgs e)
        {

        }

        private void cmbStraakmaal_VisibleChanged(object sender, EventArgs e)
        {

        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {

        }

        private void toolTipSelectError_Popup(object sender, PopupEventArgs e)
        {

        }

        private void OversettPaneControl_VisibleChanged(object sender, EventArgs e)
        {
            // Keeps the shared visibility flag in step on every show and hide of the control.
            thisAddInGlobals.isVisible = this.Visible;
        }

        /// <summary>
        /// The container disposes the three tooltips; base.Dispose handles the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {           
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fills the visible captions from the settings strings, replacing the designer defaults.
        /// </summary>
        public void setTexts()
        {
            groupBox2.Text      = thisAddInGlobals.settings.settingsData.txtGroupBox2;
            groupBox1.Text      = thisAddInGlobals.settings.settingsData.txtGroupBox1;
            labSpralmal.Text    = thisAddInGlobals.settings.settingsData.txtOmsettTil;
            btnOversett.Text    = thisAddInGlobals.settings.settingsData.btnOversett;
            chkAuto.Text        = thisAddInGlobals.settings.settingsData.chkAutomatisk;
            chkVisFormat.Text   = thisAddInGlobals.settings.settingsData.visFormateringTekst;
        }
        #region Komponent Designer generert kode
        /// <summary>
        /// Creates and wires the controls. chkAuto, chkVisFormat, picOffOn and labLength start
        /// hidden, cmbStraakmaal only accepts list items, and toolTipSelectError starts inactive.
        /// The Resize handler is attached after the initial Size is set, so that first size change
        /// does not run it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OversettPaneControl));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtBokmaal = new System.Windows.Forms.RichTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtNynorsk = new System.Windows.Forms.RichTextBox();
            this.labSpralmal = new System.Windows.Forms.Label();
            this.cmbStraakmaal = new System.Windows.Forms.ComboBox();
            this.chkAuto = new System.Windows.Forms.CheckBox();
            this.btnOversett = new System.Windows.Forms.Button();
            this.chkVisFormat = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.picOffOn = new System.Windows.Forms.PictureBox();
            this.labLength = new System.Windows.Forms.Label();
            this.toolTipSelectError = new System.Windows.Forms.ToolTip(this.components);
            this.ttooltipDD = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picOffOn)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.Controls.Add(this.txtBokmaal);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox1.Location = new System.Drawing.Point(3, 49);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(325, 320);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // txtBokmaal
            // 
            this.txtBokmaal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBokmaal.BackColor = System.Drawing.SystemColors.Window;
            this.txtBokmaal.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBokmaal.Location = new System.Drawing.Point(3, 21);
            this.txtBokmaal.Name = "txtBokmaal";
            this.txtBokmaal.Size = new System.Drawing.Size(0, 286);
            this.txtBokmaal.TabIndex = 0;
            this.txtBokmaal.Text = "";
            this.txtBokmaal.TextChanged += new System.EventHandler(this.txtBokmaal_TextChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox2.BackColor = System.Drawing.SystemColors.WindowText;
            this.groupBox2.Controls.Add(this.txtNynorsk);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox2.Location = new System.Drawing.Point(3, 375);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(325, 315);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
            // 
            // txtNynorsk
            // 
            this.txtNynorsk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNynorsk.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNynorsk.Location = new System.Drawing.Point(3, 21);
            this.txtNynorsk.Name = "txtNynorsk";
            this.txtNynorsk.Size = new System.Drawing.Size(0, 288);
            this.txtNynorsk.TabIndex = 0;
            this.txtNynorsk.Text = "";
            this.txtNynorsk.TextChanged += new System.EventHandler(this.txtNynorsk_TextChanged);
            // 
            // labSpralmal
            // 
            this.labSpralmal.AutoSize = true;
            this.labSpralmal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labSpralmal.Location = new System.Drawing.Point(3, 19);
            this.labSpralmal.Name = "labSpralmal";
            this.labSpralmal.Size = new System.Drawing.Size(58, 16);
            this.labSpralmal.TabIndex = 2;
            this.labSpralmal.Text = "Språmål";
            this.toolTip1.SetToolTip(this.labSpralmal, "Her kan du endre stilmal for dette dokumentet.");
            // 
            // cmbStraakmaal
            // 
            this.cmbStraakmaal.BackColor = System.Drawing.SystemColors.MenuText;
            this.cmbStraakmaal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStraakmaal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbStraakmaal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbStraakmaal.ForeColor = System.Drawing.SystemColors.Window;
            this.cmbStraakmaal.Location = new System.Drawing.Point(96, 16);
            this.cmbStraakmaal.Name = "cmbStraakmaal";
            this.cmbStraakmaal.Size = new System.Drawing.Size(181, 24);
            this.cmbStraakmaal.TabIndex = 4;
            this.cmbStraakmaal.SelectedIndexChanged += new System.EventHandler(this.cmbStraakmaal_SelectedIndexChanged);
            this.cmbStraakmaal.VisibleChanged += new System.EventHandler(this.cmbStraakmaal_VisibleChanged);
            // 
            // chkAuto
            // 
            this.chkAuto.AutoSize = true;
            this.chkAuto.Location = new System.Drawing.Point(143, 792);
            this.chkAuto.Name = "chkAuto";
            this.chkAuto.Size = new System.Drawing.Size(78, 17);
            this.chkAuto.TabIndex = 6;
            this.chkAuto.Text = "Automatisk";
            this.chkAuto.UseVisualStyleBackColor = true;
            this.chkAuto.Visible = false;
            this.chkAuto.CheckedChanged += new System.EventHandler(this.chkAuto_CheckedChanged);
            // 
            // btnOversett
            // 
            this.btnOversett.AutoSize = true;
            this.btnOversett.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnOversett.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOversett.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOversett.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnOversett.Location = new System.Drawing.Point(3, 694);
            this.btnOversett.Name = "btnOversett";
            this.btnOversett.Size = new System.Drawing.Size(75, 23);
            this.btnOversett.TabIndex = 3;
            this.btnOversett.UseVisualStyleBackColor = false;
            this.btnOversett.Click += new System.EventHandler(this.oversett_Click);
            this.btnOversett.MouseEnter += new System.EventHandler(this.btnOversett_MouseEnter);
            // 
            // chkVisFormat
            // 
            this.chkVisFormat.AutoSize = true;
            this.chkVisFormat.Location = new System.Drawing.Point(227, 792);
            this.chkVisFormat.Name = "chkVisFormat";
            this.chkVisFormat.Size = new System.Drawing.Size(95, 17);
            this.chkVisFormat.TabIndex = 7;
            this.chkVisFormat.Text = "Vis formatering";
            this.chkVisFormat.UseVisualStyleBackColor = true;
            this.chkVisFormat.Visible = false;
            this.chkVisFormat.CheckedChanged += new System.EventHandler(this.chkVisFormat_CheckedChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 100;
            this.toolTip1.AutoPopDelay = 60000;
            this.toolTip1.InitialDelay = 50;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 20;
            this.toolTip1.UseFading = false;
            this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            // 
            // picOffOn
            // 
            this.picOffOn.BackColor = System.Drawing.SystemColors.ControlText;
            this.picOffOn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picOffOn.ErrorImage = null;
            this.picOffOn.Image = ((System.Drawing.Image)(resources.GetObject("picOffOn.Image")));
            this.picOffOn.InitialImage = null;
            this.picOffOn.Location = new System.Drawing.Point(295, 694);
            this.picOffOn.Margin = new System.Windows.Forms.Padding(0);
            this.picOffOn.Name = "picOffOn";
            this.picOffOn.Size = new System.Drawing.Size(27, 27);
            this.picOffOn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picOffOn.TabIndex = 8;
            this.picOffOn.TabStop = false;
            this.picOffOn.Visible = false;
            // 
            // labLength
            // 
            this.labLength.AutoSize = true;
            this.labLength.Location = new System.Drawing.Point(110, 703);
            this.labLength.Name = "labLength";
            this.labLength.Size = new System.Drawing.Size(0, 13);
            this.labLength.TabIndex = 9;
            this.labLength.Visible = false;
            // 
            // toolTipSelectError
            // 
            this.toolTipSelectError.Active = false;
            this.toolTipSelectError.AutoPopDelay = 10000;
            this.toolTipSelectError.InitialDelay = 100;
            this.toolTipSelectError.IsBalloon = true;
            this.toolTipSelectError.ReshowDelay = 20;
            this.toolTipSelectError.UseFading = false;
            this.toolTipSelectError.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTipSelectError_Popup);
            // 
            // OversettPaneControl
            // 
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.WindowText;
            this.Controls.Add(this.labLength);
            this.Controls.Add(this.picOffOn);
            this.Controls.Add(this.chkVisFormat);
            this.Controls.Add(this.chkAuto);
            this.Controls.Add(this.cmbStraakmaal);
            this.Controls.Add(this.btnOversett);
            this.Controls.Add(this.labSpralmal);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.Name = "OversettPaneControl";
            this.Size = new System.Drawing.Size(328, 1012);
            this.Load += new System.EventHandler(this.OversettPaneControl_Load);
            this.VisibleChanged += new System.EventHandler(this.OversettPaneControl_VisibleChanged);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OversettPaneControl_MouseClick);
            this.Resize += new System.EventHandler(this.OversettPaneControl_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picOffOn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
    }
}

/*
 * Edits the theme in colorFont.colorFontData in place through reflection. Each list's Tag and each
 * colour button's Tag is a ColorFontData property name, such as "paneLabel" plus "Font", "Size" or
 * "Style", so a choice is written to that property at once. The form then paints itself with the
 * edited values as the preview. OK writes the data with saveConfig; Default and Rollback call
 * their ColorFont method and reload every list from the data. After each of these, the open pane
 * takes the theme again and a message box reports the outcome.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MelnoRel.Data;
using MelnoRel.Utils;

namespace MelnoRel.Ribbon
{
    /// <summary>
    /// Theme editor for colorFont.json, labelled by colorFontText.json: the four colours, and the
    /// font, size and style of each kind of text (the translation text, messages, labels, buttons
    /// and drop-down lists), with a preview. OK saves, Default puts the defaults in the editor,
    /// Rollback brings back the file as it was before the last save, Cancel leaves it.
    /// </summary>
    public class FontColor : Form
    {
        /// <summary>Each kind's row label and the ColorFontData name its settings start with.</summary>
        private static readonly (Func<ColorFontTextData, string> label, string kind, bool text)[] kinds =
        {
            (t => t.labOmsettBoxText, "paneOmsettText", true),
            (t => t.labMessageBoxText, "paneMessageText", true),
            (t => t.labLabelsText, "paneLabel", false),
            (t => t.labButtonsText, "paneButton", false),
            (t => t.labDropdownText, "paneComboBox", false)
        };

        /// <summary>
        /// Each name is an int ARGB property of ColorFontData, which PickColor reads and writes.
        /// </summary>
        private static readonly (Func<ColorFontTextData, string> label, string color)[] colors =
        {
            (t => t.btnColorButtonBackGroundText, "paneButtonColor"),
            (t => t.btnColorButtonForeGroundText, "paneButtonTextColor"),
            (t => t.btnColorBackGroundText, "paneBackColor"),
            (t => t.btnColorForeGroundText, "paneForeColor")
        };

        private readonly ColorFont colorFont;
        private readonly ThisAddInGlobals thisAddInGlobals;
        /// <summary>
        /// One row per kind, with the columns in the order Font, Size, Style.
        /// </summary>
        private readonly ComboBox[,] choices = new ComboBox[5, 3];
        private readonly GroupBox grpColorFont = new GroupBox();
        private readonly TextBox txtMultiLineTest = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        /// <summary>
        /// True while Fill sets the selections, so that Choose does not write each of them back and
        /// repaint the form.
        /// </summary>
        private bool filling;

        public FontColor(ColorFont colorFont, ThisAddInGlobals thisAddInGlobals)
        {
            this.colorFont = colorFont;
            this.thisAddInGlobals = thisAddInGlobals;
            var texts = colorFont.colorFontTextData;

            Text = texts.headText;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(560, 470);

            string[] heads = { texts.labFontTypeText, texts.labFontSizeText, texts.labFontStyleText };
            // The Font column spans x 170 to 330, Size spans 340 to 400, and Style spans 410 to
            // 545.
            int[] left = { 170, 340, 410 }, width = { 160, 60, 135 };
            for (int column = 0; column < 3; column++)
                Controls.Add(new Label { Text = heads[column], Location = new Point(left[column], 15), AutoSize = true });
            for (int row = 0; row < kinds.Length; row++)
            {
                var (label, kind, text) = kinds[row];
                // Rows are 30 pixels apart, so the fifth row sits at y 160 and clears the colour
                // group at y 200.
                Controls.Add(new Label { Text = label(texts), Location = new Point(15, 43 + 30 * row), Size = new Size(150, 22) });
                string[][] lists = text
                    ? new[] { texts.paneFontsText, texts.paneFontSizeText, texts.paneFontStyleText }
                    : new[] { texts.paneFontsBox, texts.paneFontSizeBox, texts.paneFontStyleBox };
                string[] parts = { "Font", "Size", "Style" };
                for (int column = 0; column < 3; column++)
                {
                    var combo = new ComboBox
                    {
                        DropDownStyle = ComboBoxStyle.DropDownList,
                        Location = new Point(left[column], 40 + 30 * row),
                        Width = width[column],
                        Tag = kind + parts[column]
                    };
                    // A missing list gives an empty drop-down; Fill still adds the stored value.
                    combo.Items.AddRange(lists[column] ?? new string[0]);
                    combo.SelectedIndexChanged += (s, e) => Choose((ComboBox)s);
                    choices[row, column] = combo;
                    Controls.Add(combo);
                }
            }

            grpColorFont.Text = texts.grpColorFontText;
            grpColorFont.Location = new Point(15, 200);
            grpColorFont.Size = new Size(530, 60);
            for (int i = 0; i < colors.Length; i++)
            {
                // The buttons are 124 wide and 130 apart, so the fourth one ends at x 522, inside
                // the 530-wide group.
                var button = new Button { Text = colors[i].label(texts), Tag = colors[i].color, Location = new Point(8 + 130 * i, 22), Size = new Size(124, 28) };
                button.Click += (s, e) => PickColor((string)((Button)s).Tag);
                grpColorFont.Controls.Add(button);
            }
            Controls.Add(grpColorFont);

            Controls.Add(new Label { Text = texts.labMultiLineTestText, Location = new Point(15, 272), AutoSize = true });
            txtMultiLineTest.Text = (texts.txtMultiLineTestText ?? "").Replace("\n", "\r\n");
            txtMultiLineTest.Location = new Point(15, 292);
            txtMultiLineTest.Size = new Size(530, 120);
            Controls.Add(txtMultiLineTest);

            // Cancel only closes the form without calling saveConfig, so colorFont.json keeps what
            // it held.
            var buttons = new (string text, EventHandler click)[]
            {
                (texts.btnOkText, (s, e) => Save()),
                (texts.btnDefaultText, (s, e) => Restore(colorFont.setDefault, thisAddInGlobals.settings.settingsData.colorFontDefaultMessage)),
                (texts.btnRollbackText, (s, e) => Restore(colorFont.rollbackConfig, thisAddInGlobals.settings.settingsData.colorFontRollbackMessage)),
                (texts.btnCancelText, (s, e) => Close())
            };
            for (int i = 0; i < buttons.Length; i++)
            {
                var button = new Button { Text = buttons[i].text, Location = new Point(15 + 135 * i, 425), Size = new Size(125, 30) };
                button.Click += buttons[i].click;
                Controls.Add(button);
            }

            // Fill runs last, because ShowTheme walks the controls that have been added above.
            Fill();
        }

        /// <summary>Sets every list to what colorFontData holds, then shows the theme.</summary>
        private void Fill()
        {
            filling = true;
            foreach (var combo in choices)
            {
                // A stored value that is not in the list is appended so it can be shown, for
                // example a size absent from the sizes list; a null value leaves the list with no
                // selection.
                var value = Value((string)combo.Tag);
                if (value != null && !combo.Items.Contains(value))
                    combo.Items.Add(value);
                combo.SelectedItem = value;
            }
            filling = false;
            ShowTheme();
        }

        private void Choose(ComboBox combo)
        {
            if (filling)
                return;
            // For example, the Tag "paneButtonSize" sets the string property paneButtonSize to the
            // chosen item.
            typeof(ColorFontData).GetProperty((string)combo.Tag).SetValue(colorFont.colorFontData, (string)combo.SelectedItem);
            ShowTheme();
        }

        private void PickColor(string color)
        {
            var property = typeof(ColorFontData).GetProperty(color);
            // The dialog opens on the stored colour; closing it without OK leaves the data
            // unchanged and the form unpainted.
            using (var dialog = new ColorDialog { Color = Color.FromArgb((int)property.GetValue(colorFont.colorFontData)) })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                property.SetValue(colorFont.colorFontData, dialog.Color.ToArgb());
            }
            ShowTheme();
        }

        private string Value(string name) => (string)typeof(ColorFontData).GetProperty(name).GetValue(colorFont.colorFontData);

        /// <summary>
        /// The kind "paneLabel" reads paneLabelFont, paneLabelSize and paneLabelStyle.
        /// </summary>
        private Font KindFont(string kind) => Util.paneFont(Value(kind + "Font"), Value(kind + "Size"), Value(kind + "Style"));

        /// <summary>The editor itself is the preview: it takes the colours and fonts being edited.</summary>
        private void ShowTheme()
        {
            var data = colorFont.colorFontData;
            BackColor = grpColorFont.BackColor = Color.FromArgb(data.paneBackColor);
            ForeColor = grpColorFont.ForeColor = Color.FromArgb(data.paneForeColor);
            // This covers the form's own controls and the colour buttons inside the group. The
            // preview text box matches none of the types below, so it is styled after the loop.
            foreach (var control in Controls.Cast<Control>().Concat(grpColorFont.Controls.Cast<Control>()))
            {
                if (control is Button button)
                {
                    button.FlatStyle = FlatStyle.Flat;
                    button.BackColor = Color.FromArgb(data.paneButtonColor);
                    button.ForeColor = Color.FromArgb(data.paneButtonTextColor);
                    button.Font = KindFont("paneButton");
                }
                else if (control is ComboBox)
                    control.Font = KindFont("paneComboBox");
                else if (control is Label || control is GroupBox)
                    control.Font = KindFont("paneLabel");
            }
            txtMultiLineTest.Font = KindFont("paneOmsettText");
            txtMultiLineTest.BackColor = Color.FromArgb(data.paneBackColor);
            txtMultiLineTest.ForeColor = Color.FromArgb(data.paneForeColor);
        }

        private void Save()
        {
            // The data is saved before RefreshPane, so the pane, which takes the theme saved in
            // colorFont.json, sees the new values.
            colorFont.saveConfig();
            RefreshPane();
            Tell(thisAddInGlobals.settings.settingsData.colorFontOKMessage);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Restore(Action restore, string message)
        {
            // The restore method changes colorFontData, and Fill then selects the lists again from
            // it and repaints the form.
            restore();
            Fill();
            RefreshPane();
            Tell(message);
        }

        /// <summary>The open pane takes the theme saved in colorFont.json.</summary>
        private void RefreshPane()
        {
            var pane = thisAddInGlobals.activeOversettPane;
            // The pane may never have been made or may already be closed.
            if (pane != null && !pane.IsDisposed)
            {
                pane.loadFont();
                pane.setFontColor();
            }
        }

        private void Tell(string message)
        {
            // The shared message box is given its texts first and is then shown modally over this
            // form.
            thisAddInGlobals.mbox.setTexts(thisAddInGlobals.settings.settingsData.txtOmsetAltGrpText, message, colorFont.colorFontTextData.headText);
            thisAddInGlobals.mbox.ShowDialog(this);
        }
    }
}

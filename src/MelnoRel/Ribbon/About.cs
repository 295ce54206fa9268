/*
 * Shows a fixed-size dialog holding a read-only text and up to two buttons, themed with the
 * colours and fonts that ColorFont loads from colorFont.json and colorFontText.json in
 * %APPDATA%\Jalvobex. The public constructor takes the heading and captions from settings.json and
 * the text from vilkaar.txt, then hands them to the protected constructor, which builds the
 * window. AboutBox uses the same protected constructor with the product details as text and a null
 * Cancel caption, so it gets only OK. Each button carries a DialogResult, so the caller reads the
 * choice from ShowDialog.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MelnoRel.Utils;

namespace MelnoRel.Ribbon
{
    /// <summary>
    /// Shows the terms of use (vilkaar.txt in %APPDATA%\Jalvobex). OK accepts them, Cancel does
    /// not.
    /// </summary>
    public class About : Form
    {
        public About(ThisAddInGlobals thisAddInGlobals)
            : this(thisAddInGlobals.settings.settingsData.txtVilkaar,
                   File.ReadAllText(Environment.ExpandEnvironmentVariables("%APPDATA%\\Jalvobex\\vilkaar.txt")),
                   thisAddInGlobals.settings.settingsData.btnAnnuler, thisAddInGlobals.settings.settingsData.btnOk)
        {
        }

        /// <summary>
        /// A read-only text with a Cancel and an OK button in the colours and fonts of
        /// colorFont.json; a button whose text is null is left out.
        /// </summary>
        protected About(string head, string text, string cancel, string ok)
        {
            string paneDir = Environment.ExpandEnvironmentVariables("%APPDATA%\\Jalvobex");
            var data = new ColorFont(paneDir + "\\colorFont.json", paneDir + "\\colorFontText.json").colorFontData;

            Text = head;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(480, 320);
            BackColor = Color.FromArgb(data.paneBackColor);
            ForeColor = Color.FromArgb(data.paneForeColor);
            // Every "\r\n" becomes "\n" first and then every "\n" becomes "\r\n", so mixed line
            // ends all end up as "\r\n", which a multiline TextBox needs to break lines; done in
            // one step, an existing "\r\n" would become "\r\r\n".
            Controls.Add(new TextBox
            {
                Text = text.Replace("\r\n", "\n").Replace("\n", "\r\n"),
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Location = new Point(12, 12),
                Size = new Size(456, 250),
                Font = Util.paneFont(data.paneMessageTextFont, data.paneMessageTextSize, data.paneMessageTextStyle)
            });

            // Buttons are placed from right to left, Cancel first: with the width of 480, right
            // starts at 468, Cancel gets x 358, and OK gets x 238 after the 10-pixel gap, both at
            // y 278; without Cancel, OK takes x 358.
            int right = ClientSize.Width - 12;
            foreach (var (caption, result) in new[] { (cancel, DialogResult.Cancel), (ok, DialogResult.OK) })
            {
                if (caption == null)
                    continue;
                var button = new Button
                {
                    Text = caption,
                    DialogResult = result,
                    FlatStyle = FlatStyle.Flat,
                    Size = new Size(110, 28),
                    BackColor = Color.FromArgb(data.paneButtonColor),
                    ForeColor = Color.FromArgb(data.paneButtonTextColor),
                    Font = Util.paneFont(data.paneButtonFont, data.paneButtonSize, data.paneButtonStyle)
                };
                right -= button.Width;
                button.Location = new Point(right, ClientSize.Height - 42);
                right -= 10;
                Controls.Add(button);
                // Enter presses OK and Escape presses Cancel; with no Cancel caption, the form has
                // no CancelButton.
                if (result == DialogResult.OK)
                    AcceptButton = button;
                else
                    CancelButton = button;
            }
        }
    }

    /// <summary>Product, version, copyright, company and description, from settings.json.</summary>
    public class AboutBox : About
    {
        /// <summary>
        /// The five fields are joined with blank lines; the base constructor turns the "\n" into
        /// "\r\n".
        /// </summary>
        public AboutBox(ThisAddInGlobals thisAddInGlobals)
            : base(thisAddInGlobals.settings.settingsData.omProductName,
                   string.Join("\n\n", thisAddInGlobals.settings.settingsData.omProductName,
                       thisAddInGlobals.settings.settingsData.omVersion, thisAddInGlobals.settings.settingsData.omCopyright,
                       thisAddInGlobals.settings.settingsData.omCompanyName, thisAddInGlobals.settings.settingsData.omDescription),
                   null, thisAddInGlobals.settings.settingsData.btnOk)
        {
        }
    }
}

/*
 * Opens the settings dialog from the ribbon and drives its two variant lists, the theme editor and
 * the terms and about buttons. It then reads the saved config and colour-and-font files back from
 * the session folder. listBox2 holds the chosen variants, with the default marked by " -
 * Standard", and listBox1 holds those still available; cancelling discards list changes.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelnoRel.Ribbon;
using MelnoRel.Utils;
using Xunit;

namespace AldaRia.Tests
{
    public class SettingsTests
    {
        private static FrmSettings Open(Session s)
        {
            s.Click("btnInnstillingar");
            return Ui.Dialog<FrmSettings>("Innstillingar");
        }

        /// <summary>
        /// Reads the text behind each row's DataRowView: the stilmal column for listBox1 and the
        /// show column otherwise, so chosen rows come back with the default suffix, e.g. "Moderat
        /// nynorsk - Standard".
        /// </summary>
        private static string[] Rows(FrmSettings form, string list) => Ui.On(form, () =>
            Ui.Find<ListBox>(form, list).Items.Cast<DataRowView>().Select(r => (string)r[list == "listBox1" ? "stilmal" : "show"]).ToArray());

        private static void Pick(FrmSettings form, string list, int row) => Ui.On(form, () => Ui.Find<ListBox>(form, list).SelectedIndex = row);

        /// <summary>
        /// Reads config.json afresh on each call, so it only sees what the dialog has actually
        /// saved.
        /// </summary>
        private static ConfigStatic Stored(Session s) => new ConfigStatic(Path.Combine(s.Jalvobex, "config.json"));

        [Fact]
        public void Settings_MovesVariantsAndOkSavesThemAndAsksForARestart()
        {
            using (var s = new Session())
            {
                var form = Open(s);
                Assert.Equal(new[] { "Moderat nynorsk - Standard", "Konservativ nynorsk", "Radikal nynorsk" }, Rows(form, "listBox2"));
                Assert.Empty(Rows(form, "listBox1"));

                // Removing row 2 of the chosen list moves Radikal nynorsk to the available list.
                Pick(form, "listBox2", 2);
                Ui.Click(form, "btnFjern");
                Ui.Until(() => Rows(form, "listBox1").SequenceEqual(new[] { "Radikal nynorsk" }), "Radikal to become available", onUi: false);
                // Making row 1 the default moves the suffix: Moderat nynorsk loses it and
                // Konservativ nynorsk gains it.
                Pick(form, "listBox2", 1);
                Ui.Click(form, "btnDefault");
                Ui.Until(() => Rows(form, "listBox2").SequenceEqual(new[] { "Moderat nynorsk", "Konservativ nynorsk - Standard" }), "the new default", onUi: false);

                Ui.Click(form, "btnOk");
                var notice = Ui.Dialog<MsgBoxz>("Start på nytt");
                Ui.Click(notice, "btnOK");
                // OK stores the chosen names without the suffix, stores the marked one as
                // currentspraakmaal, and asks for a restart.
                var stored = Stored(s).configDataStatic;
                Assert.Equal(new[] { "Moderat nynorsk", "Konservativ nynorsk" }, stored.spraakmaals);
                Assert.Equal("Konservativ nynorsk", stored.currentspraakmaal);
            }
        }

        [Fact]
        public void Settings_OkRefusesWithoutADefaultAndCancelKeepsTheLists()
        {
            using (var s = new Session())
            {
                var form = Open(s);
                Pick(form, "listBox2", 0);
                Ui.Click(form, "btnFjern");
                Ui.Until(() => Rows(form, "listBox1").SequenceEqual(new[] { "Moderat nynorsk" }), "the default to be removed", onUi: false);
                // With the default removed there is none left, so OK keeps the dialog open with a
                // message instead of saving.
                Ui.Click(form, "btnOk");
                Ui.Until(() => Ui.Text(form, "labInfoText").StartsWith("Du må velje eit standard språkmål"), "the must-choose message", onUi: false);
                Assert.True(Ui.On(form, () => form.Visible));

                Ui.Click(form, "btnAnnuler");
                Ui.Until(() => !Ui.OpenForms().OfType<FrmSettings>().Any(), "the dialog to close", onUi: false);
                // Cancelling discards the removal: the stored list still has all three variants
                // and the original default.
                Assert.Equal(3, Stored(s).configDataStatic.spraakmaals.Length);
                Assert.Equal("Moderat nynorsk", Stored(s).configDataStatic.currentspraakmaal);
            }
        }

        [Fact]
        public void Settings_AnAvailableVariantHoldingAnActiveOneStaysAvailable()
        {
            using (var s = new Session())
            {
                // The config is written before the dialog opens, so the dialog loads these lists.
                var config = Stored(s);
                config.configDataStatic.spraakmaalsavail = new[] { "Nynorsk", "Nynorsk ekstra", "Anna" };
                config.configDataStatic.spraakmaals = new[] { "Nynorsk" };
                config.configDataStatic.currentspraakmaal = "Nynorsk";
                config.saveConfig();
                var form = Open(s);
                // An available variant is hidden only on an exact name match: Nynorsk ekstra
                // contains the active Nynorsk yet stays available, while Nynorsk itself does not
                // appear there.
                Assert.Equal(new[] { "Nynorsk - Standard" }, Rows(form, "listBox2"));
                Assert.Equal(new[] { "Nynorsk ekstra", "Anna" }, Rows(form, "listBox1"));
            }
        }

        [Fact]
        public void SettingsButtons_ShowTermsAndAbout()
        {
            using (var s = new Session())
            {
                var form = Open(s);
                Ui.Click(form, "btnVilkaar");
                var terms = Ui.Dialog<About>("Vilkår");
                Assert.Contains("Vilkår for bruk", Ui.Shown(terms));
                Ui.Click(terms, "OK");

                Ui.Click(form, "btnOm");
                var about = Ui.Dialog<AboutBox>("Bokmål til nynorsk for Word");
                var shown = Ui.Shown(about);
                foreach (var text in new[] { "Versjon 1.0.0.45", "Copyright © Zaltatix AS", "Omset bokmål til nynorsk" })
                    Assert.Contains(text, shown);
                Ui.Click(about, "OK");
            }
        }

        [Fact]
        public void ThemeEditor_OkSavesTheFontsAndThePaneFollows()
        {
            using (var s = new Session())
            {
                Ui.Click(Open(s), "btnTema");
                var editor = Ui.Dialog<FontColor>("Fargar og skrifter");
                Ui.On(editor, () =>
                {
                    var combos = Ui.All(editor).OfType<ComboBox>().ToList();
                    // Editor combo boxes are found by Tag, which names the colorFontData field
                    // each one edits, as the saved values checked below show.
                    combos.Single(c => (string)c.Tag == "paneOmsettTextSize").SelectedItem = "14";
                    combos.Single(c => (string)c.Tag == "paneButtonStyle").SelectedItem = "Utheva";
                });
                Ui.Click(editor, "OK");
                var message = Ui.Dialog<MsgBoxz>("Fargar og skrifter");
                Assert.Contains("Fargane og skriftene er lagra.", Ui.Shown(message));
                Ui.Click(message, "btnOK");

                var saved = new ColorFont(Path.Combine(s.Jalvobex, "colorFont.json"), Path.Combine(s.Jalvobex, "colorFontText.json")).colorFontData;
                Assert.Equal("14", saved.paneOmsettTextSize);
                Assert.Equal("Utheva", saved.paneButtonStyle);
                var pane = s.Globals.activeOversettPane;
                // The chosen size 14 reads back from the pane's text box as 14.25, so the pane is
                // compared with the size it actually holds; Utheva makes the translate button
                // bold.
                Assert.Equal(14.25f, Ui.On(pane, () => Ui.Find<RichTextBox>(pane, "txtNynorsk").Font.Size));
                Assert.True(Ui.On(pane, () => Ui.Find<Button>(pane, "btnOversett").Font.Bold));
            }
        }

        [Fact]
        public void ThemeEditor_DefaultAndRollbackRestoreAndSaySo()
        {
            using (var s = new Session())
            {
                // Saving 11 and then 12 leaves 12 as current and 11 as the state before the last
                // save, which the rollback button restores.
                var colorFont = new ColorFont(Path.Combine(s.Jalvobex, "colorFont.json"), Path.Combine(s.Jalvobex, "colorFontText.json"));
                colorFont.colorFontData.paneLabelSize = "11";
                colorFont.saveConfig();
                colorFont.colorFontData.paneLabelSize = "12";
                colorFont.saveConfig();

                Ui.Click(Open(s), "btnTema");
                var editor = Ui.Dialog<FontColor>("Fargar og skrifter");
                ComboBox Size() => Ui.All(editor).OfType<ComboBox>().Single(c => (string)c.Tag == "paneLabelSize");
                Assert.Equal("12", Ui.On(editor, () => Size().SelectedItem));

                Ui.Click(editor, "Standard");
                var message = Ui.Dialog<MsgBoxz>("Fargar og skrifter");
                Assert.Contains("Standardfargane og -skriftene er valde.", Ui.Shown(message));
                Ui.Click(message, "btnOK");
                // The editor is read only after the message has closed.
                Ui.Until(() => !message.Visible, "the message to close", onUi: false);
                // Standard resets the label size to 9.
                Assert.Equal("9", Ui.On(editor, () => Size().SelectedItem));

                Ui.Click(editor, "Angre lagring");
                message = Ui.Dialog<MsgBoxz>("Fargar og skrifter");
                Assert.Contains("frå før siste lagring er henta fram att", Ui.Shown(message));
                Ui.Click(message, "btnOK");
                Ui.Until(() => !message.Visible, "the message to close", onUi: false);
                Assert.Equal("11", Ui.On(editor, () => Size().SelectedItem));
                // Rollback also writes the restored value back to colorFont.json, not just into
                // the editor.
                Assert.Contains("\"paneLabelSize\":\"11\"", File.ReadAllText(Path.Combine(s.Jalvobex, "colorFont.json")));
            }
        }
    }
}

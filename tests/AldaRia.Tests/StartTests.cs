/*
 * Checks the state a normal session starts in, then toggles the pane with the ribbon's show/hide
 * button and checks that visibility, the button label and the pane's getAuto flag change together.
 */
using System.IO;
using System.Linq;
using MelnoRel.Ribbon;
using Xunit;

namespace AldaRia.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_BringsTheConfigurationInAndReadiesPaneAndRibbon()
        {
            using (var s = new Session())
            {
                // The file name is the assertion message, so a failure names the missing file;
                // licensesettings.json lies in a license subfolder.
                foreach (var file in new[] { "config.json", "settings.json", "colorFontText.json", "vilkaar.txt", "license/licensesettings.json" })
                    Assert.True(File.Exists(Path.Combine(s.Jalvobex, file)), file);

                var pane = s.Globals.activeOversettPane;
                Assert.Equal("Godkjenn", Ui.Text(pane, "btnOversett"));
                Assert.Equal("Bokmål", Ui.Text(pane, "groupBox1"));
                Assert.True(Ui.Get(() => s.Globals.activeCustomTaskPane.Visible));
                Assert.Equal("Skjul redigering", Ui.Get(() => s.Ribbon.Label("btnVisSkjulRedigering")));
                // The text context menu is registered as a ribbon control alongside the buttons.
                Assert.Contains(s.Ribbon.Controls, c => c.Id == "ContextMenuText" && c.Menu == "ContextMenuText");
            }
        }

        [Fact]
        public void ShowHide_TogglesThePaneAndTheRibbonLabelFollows()
        {
            using (var s = new Session())
            {
                s.Click("btnVisSkjulRedigering");
                Ui.Until(() => !s.Globals.activeCustomTaskPane.Visible, "the pane to hide");
                Assert.Equal("Vis redigering", Ui.Get(() => s.Ribbon.Label("btnVisSkjulRedigering")));
                // Hiding the pane turns getAuto on, and showing it turns it off again.
                Assert.True(Ui.Get(() => s.Globals.activeOversettPane.getAuto()));

                s.Click("btnVisSkjulRedigering");
                Ui.Until(() => s.Globals.activeCustomTaskPane.Visible, "the pane to show");
                Assert.Equal("Skjul redigering", Ui.Get(() => s.Ribbon.Label("btnVisSkjulRedigering")));
                Assert.False(Ui.Get(() => s.Globals.activeOversettPane.getAuto()));
            }
        }
    }
}

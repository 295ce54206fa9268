/*
 * Drives the add-in end to end through Word. A paragraph is selected and sent to a language
 * service by the text context menu or the hot key. OversettPaneControl then shows the source and
 * the translation, and btnOversett writes the translation into the document. Translate returns
 * once contextUtils.requestTxt holds the paragraph plus its paragraph mark, which the tests take
 * as the sign that approval is awaited. Other tests cover automatic mode, the variant dropdown,
 * the approve button's failure path and tooltip, and service failures, some of them through a
 * Gateway that returns its own answers for chosen queries.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelnoRel.Data;
using MelnoRel.Ribbon;
using MelnoRel.Utils;
using Xunit;

namespace AldaRia.Tests
{
    public class TranslateTests
    {
        /// <summary>
        /// Paragraph 2 of the sample document and its translation in the default variant.
        /// </summary>
        private const string Paragraph2 = "Jeg leser boken hver dag, og hun skriver teksten.";
        private const string Translated2 = "Eg les boka kvar dag, og ho skriv teksten.";

        /// <summary>Translates the paragraph through the text context menu and waits for the pane.</summary>
        private static OversettPaneControl Translate(Session s, int paragraph)
        {
            s.Select(paragraph);
            s.Click("ContextMenuText");
            var pane = s.Globals.activeOversettPane;
            // Select takes a one-based paragraph number and Paragraphs() is zero-based without
            // paragraph marks, so the mark is added back to match requestTxt.
            var source = s.Paragraphs()[paragraph - 1] + "\r";
            // The request text is kept last, once the translation waits for approval.
            Ui.Until(() => s.AddIn.contextUtils.requestTxt == source, "the translation to wait for approval");
            return pane;
        }

        [Fact]
        public void ContextMenu_ShowsBothTextsAndApprovingWritesOneUndoStep()
        {
            using (var s = new Session())
            {
                var pane = Translate(s, 2);
                Assert.StartsWith(Paragraph2, Ui.Text(pane, "txtBokmaal"));
                Assert.StartsWith(Translated2, Ui.Text(pane, "txtNynorsk"));
                // The approve button is enabled while the translation waits.
                Assert.True(Ui.On(pane, () => Ui.Find<Button>(pane, "btnOversett").Enabled));

                Ui.Click(pane, "btnOversett");
                Ui.Until(() => s.Paragraphs()[1] == Translated2, "the translation in the document");
                Assert.Equal("Velkommen til språktenesta.", s.Paragraphs()[0]);

                // Undo returns true and brings back the whole original paragraph in a single step,
                // so the replacement was recorded as one undo entry.
                Assert.True(Ui.Get(() => s.Word.ActiveDocument.Undo()));
                Assert.Equal(Paragraph2, s.Paragraphs()[1]);
            }
        }

        [Fact]
        public void ContextMenu_KeepsTheLinkAndShowsItBlue()
        {
            using (var s = new Session())
            {
                var pane = Translate(s, 3);
                var box = Ui.Find<RichTextBox>(pane, "txtBokmaal");
                // Only the first three characters of the link text are selected, which is enough
                // to read the colour the source box gives the link.
                int at = Ui.On(box, () => box.Text.IndexOf("nettsiden"));
                Assert.Equal(System.Drawing.Color.Blue, Ui.On(box, () => { box.Select(at, 3); return box.SelectionColor; }));

                Ui.Click(pane, "btnOversett");
                Ui.Until(() => s.Paragraphs()[2] == "Kva gjer du no? Les meir på nettsida viss du vil.", "the translation in the document");
                // The display text is translated while the link itself, with its address, stays in
                // place.
                var link = Ui.Get(() => s.Word.ActiveDocument.Hyperlinks[1]);
                Assert.Equal("nettsida", Ui.Get(() => link.TextToDisplay));
                Assert.Equal("https://language-service.example/", link.Address);
            }
        }

        [Fact]
        public void ContextMenu_WritesTheTextAsEditedInThePane()
        {
            using (var s = new Session())
            {
                var pane = Translate(s, 2);
                var box = Ui.Find<RichTextBox>(pane, "txtNynorsk");
                Ui.On(box, () =>
                {
                    // The Nynorsk box is edited directly, and approving writes the edited box
                    // content, not the service's answer.
                    box.Select(box.Text.IndexOf("boka"), 4);
                    box.SelectedText = "boki";
                });
                Ui.Click(pane, "btnOversett");
                Ui.Until(() => s.Paragraphs()[1] == "Eg les boki kvar dag, og ho skriv teksten.", "the edited translation");
            }
        }

        [Fact]
        public void ApproveButton_AFailedReplacementStillEndsTheUndoRecordAndDrawsAgain()
        {
            using (var s = new Session())
            {
                var pane = Translate(s, 4);
                // The text is deleted from the document while its translation waits for approval.
                Ui.Run(() => s.Word.ActiveDocument.Range(s.Word.ActiveDocument.Paragraphs[2].Range.Start, s.Word.ActiveDocument.Content.End - 1).Text = "");
                var button = Ui.Find<Button>(pane, "btnOversett");
                // MouseEnter runs first as with a real click, and the click then throws. The
                // assertions below show that screen updating is back on, no custom undo record is
                // left open and _oversett_called is cleared.
                Assert.ThrowsAny<Exception>(() => Ui.On(pane, () =>
                {
                    Ui.MouseEnter(button);
                    button.PerformClick();
                }));
                Assert.True(Ui.Get(() => s.Word.ScreenUpdating));
                Assert.False(Ui.Get(() => s.Word.UndoRecord.IsRecordingCustomRecord));
                Assert.False(Ui.Get(() => s.AddIn._oversett_called));
            }
        }

        [Fact]
        public void ApproveButton_WarnsWhenTheSentenceCountChanged()
        {
            using (var s = new Session())
            {
                var pane = Translate(s, 2);
                var box = Ui.Find<RichTextBox>(pane, "txtNynorsk");
                Ui.On(box, () =>
                {
                    // Inserting a whole sentence makes the sentence count differ from the source.
                    box.Select(box.Text.IndexOf("teksten"), 0);
                    box.SelectedText = "Ei ny setning. ";
                });
                var button = Ui.Find<Button>(pane, "btnOversett");
                // toolTip1 is a private field of the pane, read by reflection.
                var toolTip = (ToolTip)typeof(OversettPaneControl).GetField("toolTip1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane);
                Ui.On(pane, () => Ui.MouseEnter(button));
                Assert.True(Ui.On(pane, () => toolTip.Active));
                // Hovering over the button is enough to activate the warning, without clicking.
                Assert.StartsWith("Talet på setningar er endra.\r\n", Ui.On(pane, () => toolTip.GetToolTip(button)));
            }
        }

        [Fact]
        public void AutomaticMode_ReplacesTheParagraphAtOnce()
        {
            using (var s = new Session())
            {
                // Turns on automatic mode. The selected paragraph is then replaced without
                // approval, and the task pane stays hidden.
                s.Click("btnVisSkjulRedigering");
                Ui.Until(() => s.Globals.activeOversettPane.getAuto(), "automatic mode");
                s.Select(2);
                s.Click("ContextMenuText");
                Ui.Until(() => s.Paragraphs()[1] == Translated2, "the paragraph to be replaced");
                Assert.False(Ui.Get(() => s.Globals.activeCustomTaskPane.Visible));
            }
        }

        [Fact]
        public void VariantDropdown_TheNextTranslationUsesIt()
        {
            using (var s = new Session())
            {
                var pane = s.Globals.activeOversettPane;
                var combo = Ui.Find<ComboBox>(pane, "cmbStraakmaal");
                // Choosing an item updates the static configuration at once, before any
                // translation.
                Ui.On(combo, () => combo.SelectedItem = "Konservativ nynorsk");
                Assert.Equal("Konservativ nynorsk", s.Globals.configStatic.configDataStatic.currentspraakmaal);

                Translate(s, 2);
                // The conservative variant gives "boki" where the default gives "boka".
                Assert.StartsWith("Eg les boki kvar dag", Ui.Text(pane, "txtNynorsk"));
            }
        }

        [Fact]
        public void ServiceDown_ShowsTheNoConnectionMessage()
        {
            using (var s = new Session())
            {
                // With the service stopped, the message names the local address and port, and the
                // paragraph is left as it was.
                s.Service.Stop();
                s.Select(2);
                s.Click("ContextMenuText");
                var box = Ui.Dialog<MsgBoxz>("Inkje samband");
                Assert.Contains("127.0.0.1:" + s.Port, Ui.Shown(box));
                Assert.Equal(Paragraph2, s.Paragraphs()[1]);
            }
        }

        [Fact]
        public void WrongKey_ShowsTheServiceRefusal()
        {
            // The service holds only another key, and its refusal text is shown in quotes.
            using (var s = new Session(serviceKeys: "ANOTHER_KEY"))
            {
                s.Select(2);
                s.Click("ContextMenuText");
                var box = Ui.Dialog<MsgBoxz>("Feil frå språktenesta");
                Assert.Contains("'Invalid key'", Ui.Shown(box));
                Assert.Equal(Paragraph2, s.Paragraphs()[1]);
            }
        }

        [Fact]
        public void NoAnswerForALink_TheLinkKeepsItsOwnText()
        {
            // The gateway returns a 502 error page for queries that begin with the link text, and
            // its lambda returns null for all others. The add-in's port is then pointed at the
            // gateway.
            using (var s = new Session())
            using (var gateway = new Gateway(s.Port, q => q.StartsWith("nettsiden") ? "<html><body>502 Bad Gateway</body></html>" : null))
            {
                Ui.Run(() => s.Globals.configStatic.configDataStatic.port = gateway.Port.ToString());
                s.Select(3);
                s.Click("ContextMenuText");
                Ui.Click(Ui.Dialog<MsgBoxz>("Inkje samband"), "btnOK");

                // Within two minutes of the message the translation goes on past the piece.
                var pane = Translate(s, 3);
                Ui.Click(pane, "btnOversett");
                // The link piece keeps its Bokmål text while the rest of the paragraph is
                // translated.
                Ui.Until(() => s.Paragraphs()[2] == "Kva gjer du no? Les meir på nettsiden viss du vil.", "the translation in the document");
            }
        }

        [Fact]
        public void ServiceRequest_AnErrorPageOrAnEmptyBodyIsAServiceError()
        {
            using (var s = new Session(document: null))
            using (var gateway = new Gateway(s.Port, q => q.StartsWith("Tom") ? "" : "<html><body>502 Bad Gateway</body></html>"))
            {
                // "Tom" gets an empty body and "Side" gets the error page, and both leave respJson
                // null.
                foreach (var text in new[] { "Tom\n", "Side\n" })
                {
                    var request = new TranslateRequest { host = "http://127.0.0.1", port = gateway.Port.ToString(), spraakmaal = "Moderat nynorsk", text = text };
                    // Logger.None drops the log output, and Wait blocks until the request has
                    // finished.
                    new HttpsWebRequest(Serilog.Core.Logger.None).NDApyRequest(request, s.Globals.configStatic, s.Globals.settings.settingsData).Wait();
                    Assert.Null(request.respJson);
                }
            }
        }

        [Fact]
        public void HotKey_TranslatesTheParagraphAtTheCursor()
        {
            using (var s = new Session())
            {
                s.Select(2);
                // hotKey is handed to Ui.Post rather than Ui.Run, and the test then waits on
                // requestTxt for the translation to arrive.
                Ui.Post(() => s.AddIn.menuRibbon.hotKey(s.Globals.activeOversettPane));
                Ui.Until(() => s.AddIn.contextUtils.requestTxt == Paragraph2 + "\r", "the translation");
                Assert.StartsWith(Translated2, Ui.Text(s.Globals.activeOversettPane, "txtNynorsk"));
            }
        }
    }
}

using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelnoRel.Ribbon;
using Xunit;

namespace AldaRia.Tests
{
    public class FileTests
    {
        /// <summary>
        /// The paragraphs of eksempel.docx after translation, without their '\r' marks; '\v' is a
        /// line break inside the last paragraph.
        /// </summary>
        private static readonly string[] Translated =
        {
            "Velkomen til språktenesta.",
            "Eg les boka kvar dag, og ho skriv teksten.",
            "Kva gjer du no? Les meir på nettsida viss du vil.",
            "Dette dokumentet kjem frå skulen.\vKven skal lese det?"
        };

        [Fact]
        public void CurrentDocument_OpensTheOriginalAndTheTranslatedCopy()
        {
            using (var s = new Session())
            {
                var original = s.Paragraphs();
                s.Click("btnOmsetLagraDokument");
                var box = Ui.Dialog<MsgBoxz>("Omsetjing");
                Assert.Contains("Omsetjinga til Moderat nynorsk er ferdig.", Ui.Shown(box));

                // ToList takes the open documents on the UI thread; index 0 is the original,
                // opened first.
                var documents = Ui.Get(() => s.Word.Documents.ToList());
                Assert.Equal(2, documents.Count);
                Assert.Equal(s.DocumentPath, documents[0].FullName);
                Assert.Equal(original, Ui.Get(() => documents[0].Paragraphs.Select(p => p.Range.Text.TrimEnd('\r')).ToArray()));
                // The copy holds edits that were never written to disk, which is why Saved is
                // false.
                Assert.False(documents[1].Saved);
                Assert.Equal(Translated, s.Paragraphs());
                // Hyperlinks is 1-based; the link keeps its place over the translated word, so its
                // shown text is "nettsida".
                Assert.Equal("nettsida", Ui.Get(() => documents[1].Hyperlinks[1].TextToDisplay));
                Assert.Contains(Directory.GetFiles(Path.Combine(Path.GetTempPath(), "NynorobotTemp")),
                    f => Path.GetFileName(f).StartsWith("Moderat_nynorsk_"));
            }
        }

        [Fact]
        public void CurrentDocument_DoesNotHangUnderTheUiThreadsSynchronizationContext()
        {
            using (var s = new Session())
            {
                // uiContext installs a WindowsFormsSynchronizationContext for the click. The
                // dialog appearing and the text being translated show the action ran to the end
                // under it.
                s.Click("btnOmsetLagraDokument", uiContext: true);
                var box = Ui.Dialog<MsgBoxz>("Omsetjing");
                Assert.Contains("Omsetjinga til Moderat nynorsk er ferdig.", Ui.Shown(box));
                Assert.Equal(Translated, s.Paragraphs());
            }
        }

        [Fact]
        public void CurrentDocument_WantsASavedDocument()
        {
            using (var s = new Session())
            {
                // Replacing the content sets Saved to false while FullName stays, so the document
                // counts as changed since its last save.
                Ui.Run(() => s.Word.ActiveDocument.Content.Text = "Jeg er her.\r");
                s.Click("btnOmsetLagraDokument");
                var box = Ui.Dialog<MsgBoxz>("Omsetjing");
                Assert.Contains("Dokumentet må vere lagra", Ui.Shown(box));
                Assert.Equal(1, Ui.Get(() => s.Word.Documents.Count));
            }
        }

        [Fact]
        public void CurrentDocument_SaysThatNoDocumentIsOpen()
        {
            using (var s = new Session(document: null))
            {
                s.Click("btnOmsetLagraDokument");
                var box = Ui.Dialog<MsgBoxz>("Omsetjing");
                Assert.Contains("Ingen dokument er opne.", Ui.Shown(box));
            }
        }

        [Fact]
        public void CurrentDocument_ShowsTheServiceRefusalAndOpensTheDocumentAgain()
        {
            using (var s = new Session(serviceKeys: "ANOTHER_KEY"))
            {
                Ui.Run(() => s.Globals.configStatic.configDataStatic.apikey = true);
                s.Click("btnOmsetLagraDokument");
                var box = Ui.Dialog<MsgBoxz>("Feil frå språktenesta");
                Assert.Contains("'Forbidden'", Ui.Shown(box));
                Ui.Click(box, "btnOK");
                // Ui.Click only posts the click, so the test polls until the original is open
                // again instead of checking at once.
                Ui.Until(() => s.Word.Documents.Count == 1, "the document to open again");
                Assert.Equal(s.DocumentPath, Ui.Get(() => s.Word.ActiveDocument.FullName));
                // "Velkommen" is the untranslated first paragraph; "Velkomen" would mean a
                // translation was applied.
                Assert.Equal("Velkommen til språktenesta.", s.Paragraphs()[0]);
            }
        }

        [Fact]
        public void FileFromDisk_ComesBackTranslatedAndOpens()
        {
            using (var s = new Session(document: null))
            {
                // The file is copied into the session's own folder, so the test owns the path it
                // types into the dialog.
                var picked = Path.Combine(s.Folder, "valt.docx");
                File.Copy(Path.Combine(Path.GetDirectoryName(typeof(FileTests).Assembly.Location), "eksempel.docx"), picked);
                s.Click("btnOmsetFil");
                var dialog = Ui.Dialog<Form>("Open");
                // In Mono's managed file dialog, the file-name box is the plain ComboBox (not a
                // subclass) whose text is still empty.
                Ui.On(dialog, () => Ui.All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = picked);
                Ui.Click(dialog, "Open");

                var box = Ui.Dialog<MsgBoxz>("Omsetjing");
                Assert.Contains("Omsetjinga til Moderat nynorsk er ferdig.", Ui.Shown(box));
                // The translated text opens under the picked file's own name, as the only
                // document.
                Assert.Equal(picked, Ui.Get(() => s.Word.Documents[1].FullName));
                Assert.Equal(Translated, s.Paragraphs());
            }
        }

        [Fact]
        public void FileFromDisk_ServiceDownShowsTheMessageAndOpensNothing()
        {
            using (var s = new Session(document: null))
            {
                // ".invalid" names a host that does not resolve, so no connection to the service
                // can be made.
                Ui.Run(() => s.Globals.configStatic.configDataStatic.host = "http://language-service.invalid");
                s.Click("btnOmsetFil");
                var box = Ui.Dialog<MsgBoxz>("Inkje samband");
                // The message joins the host with the session's port, which stays in the config
                // from the Session constructor.
                Assert.Contains("http://language-service.invalid:" + s.Port, Ui.Shown(box));
                Ui.Click(box, "btnOK");
                // No "Open" dialog ever appeared, so the file picker is not shown when the service
                // cannot be reached.
                Assert.Empty(Ui.OpenForms().Where(f => f.Text == "Open"));
                Assert.Equal(0, Ui.Get(() => s.Word.Documents.Count));
            }
        }
    }
}

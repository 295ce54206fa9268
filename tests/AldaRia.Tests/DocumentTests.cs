using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelnoRel.Ribbon;
using Xunit;

namespace AldaRia.Tests
{
    public class DocumentTests
    {
        [Fact]
        public void WholeDocument_TranslatesATimestampedCopyAndReopensBoth()
        {
            using (var s = new Session())
            {
                // A paragraph holding a special character is left as it is.
                Ui.Run(() =>
                {
                    // The Text setter replaces the whole paragraph including its '\r', so the new
                    // text ends in '\r' to keep four paragraphs. Save writes the edit to
                    // DocumentPath and sets Saved.
                    s.Word.ActiveDocument.Paragraphs[1].Range.Text = "Jeg har et bilde \u0001 her.\r";
                    s.Word.ActiveDocument.Save();
                });
                var original = s.Paragraphs();

                s.Click("btnOmsetDokument");
                var box = Ui.Dialog<MsgBoxz>("Omsetjing");
                Assert.Contains("Omsetjinga til Moderat nynorsk er ferdig.", Ui.Shown(box));

                // Documents lists in opening order, so index 0 is the original and index 1 the
                // copy.
                var names = Ui.Get(() => s.Word.Documents.Select(d => d.FullName).ToList());
                Assert.Equal(2, names.Count);
                Assert.Equal(s.DocumentPath, names[0]);
                Assert.Matches(@"dokument-\d{8}-\d\d\.\d\d\.\d\d\.docx$", names[1]);
                Assert.Equal(original, Ui.Get(() => s.Word.Documents[1].Paragraphs.Select(p => p.Range.Text.TrimEnd('\r')).ToArray()));
                Assert.Equal(new[]
                {
                    "Jeg har et bilde \u0001 her.",
                    "Eg les boka kvar dag, og ho skriv teksten.",
                    "Kva gjer du no? Les meir på nettsida viss du vil.",
                    "Dette dokumentet kjem frå skulen.\vKven skal lese det?"
                }, s.Paragraphs());
                Assert.True(File.Exists(names[1]));
                Assert.False(Ui.Get(() => s.Globals.activeCustomTaskPane.Visible));
            }
        }

        [Fact]
        public void WholeDocument_RefusesALongDocument()
        {
            using (var s = new Session())
            {
                Ui.Run(() => s.Word.ActiveDocument.Content.Text = string.Concat(Enumerable.Repeat("Jeg er her.\r", 2300)));
                s.Click("btnOmsetDokument");
                Ui.Dialog<MsgBoxz>("For langt dokument");
                Assert.Equal(1, Ui.Get(() => s.Word.Documents.Count));
                Assert.Equal("Jeg er her.", s.Paragraphs()[0]);
            }
        }

        [Fact]
        public void WholeDocument_WantsItSavedFirst()
        {
            using (var s = new Session(document: null))
            {
                // With no file, Add makes an untitled document with an empty Path; setting
                // Content.Text also replaces its initial "\r".
                Ui.Run(() => s.Word.Documents.Add().Content.Text = "Jeg er her.\r");
                s.Click("btnOmsetDokument");
                var box = Ui.Dialog<MsgBoxz>("Omsetjing");
                Assert.Contains("Dokumentet må vere lagra", Ui.Shown(box));
                Assert.Equal("Jeg er her.", s.Paragraphs()[0]);
            }
        }
    }
}

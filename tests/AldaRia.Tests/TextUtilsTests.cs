/*
 * Exercises TextUtils on the session's active document in three ways: getTextAndLinks cutting a
 * paragraph into pieces at hyperlinks, myIdentifyIllegalChars spotting Word control characters,
 * and replaceSentencesWord writing a translation back. The replacement test builds its input from
 * getTextAndLinks and adds a translation to each piece. Because of that, it relies on the cutting
 * rules the first test pins down. Every edit to the document goes through Ui.Run.
 */
using System.Collections.Generic;
using System.Linq;
using MelnoRel.Ribbon;
using MelnoRel.Utils;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace AldaRia.Tests
{
    /// <summary>The rules TextUtils applies, on the sample document in the Word stand-in.</summary>
    public class TextUtilsTests
    {
        /// <summary>
        /// getTextAndLinks takes both flags by ref, so they are reset first and each call starts
        /// from false and NO_ND_SELECT. The Session argument is not used.
        /// </summary>
        private static List<TextAndLinks> Pieces(Session s, TextUtils textUtils, Word.Range range, out bool links, out ND_SELECTED selected)
        {
            links = false;
            selected = ND_SELECTED.NO_ND_SELECT;
            return textUtils.getTextAndLinks(range, ref links, ref selected);
        }

        [Fact]
        public void GetTextAndLinks_CutsAtLinksAndMarksPiecesWithNothingToTranslate()
        {
            using (var s = new Session())
            {
                var textUtils = s.AddIn.textUtils;
                var doc = s.Word.ActiveDocument;
                var range = doc.Paragraphs[3].Range;
                var pieces = Pieces(s, textUtils, range, out var links, out var selected);
                Assert.True(links);
                Assert.Equal(ND_SELECTED.ND_PARAGRAPH, selected);
                // Three pieces come back: the text before the link, the link's display text, and
                // the rest with its paragraph mark. Joined together they give back the whole
                // paragraph.
                Assert.Equal(new[] { "Hva gjør du nå? Les mer på ", "nettsiden", " hvis du vil.\r" }, pieces.Select(p => p.nb_sentence));
                Assert.Equal(new[] { NB_TEXT_TYPE.FRAGMENT, NB_TEXT_TYPE.HYPERLINK, NB_TEXT_TYPE.FRAGMENT }, pieces.Select(p => p.type).ToArray());
                // start and end are document positions: reading that range back gives exactly the
                // piece's text.
                Assert.All(pieces, p => Assert.Equal(p.nb_sentence, doc.Range(p.start, p.end).Text));

                // A range that stops at the link's end is a part of the paragraph.
                pieces = Pieces(s, textUtils, doc.Range(range.Start, doc.Hyperlinks[1].Range.End), out links, out selected);
                // The range stops at the link's end, so only the leading text and the link come
                // back.
                Assert.Equal(ND_SELECTED.ND_PART, selected);
                Assert.Equal(2, pieces.Count);

                // What follows the link holds no letter: nothing to translate.
                Ui.Run(() => doc.Range(doc.Hyperlinks[1].Range.End, range.End - 1).Text = " 42");
                pieces = Pieces(s, textUtils, doc.Paragraphs[3].Range, out links, out selected);
                Assert.Equal(NB_TEXT_TYPE.NOT_TRANSLATE, pieces.Last().type);
                Assert.Equal(" 42\r", pieces.Last().nb_sentence);
            }
        }

        [Fact]
        public void MyIdentifyIllegalChars_FlagsTheSpecialCharacters()
        {
            // Only strings are checked here, so the session opens no document.
            using (var s = new Session(document: null))
            {
                Assert.False(s.AddIn.textUtils.myIdentifyIllegalChars("Jeg leser boken.\r"));
                Assert.True(s.AddIn.textUtils.myIdentifyIllegalChars("Et bilde \u0001 her.\r"));
                Assert.True(s.AddIn.textUtils.myIdentifyIllegalChars("Felt \u0013 PAGE \u0015\r"));
            }
        }

        [Fact]
        public void ReplaceSentencesWord_TakesThePanesPartsOnlyWhenTheyMatchThePieces()
        {
            using (var s = new Session())
            {
                var doc = s.Word.ActiveDocument;
                // Builds the replacement's input from fresh pieces of paragraph 3, keeping text,
                // type and positions. The link piece gets "nettsida", and the piece starting at
                // the paragraph start gets the opening clause. The tail gets a translation ending
                // in \v and a space.
                List<TextAndLinks> Translated()
                {
                    var pieces = Pieces(s, s.AddIn.textUtils, doc.Paragraphs[3].Range, out _, out _);
                    return pieces.Select(p => new TextAndLinks(p.nb_sentence, p.type, p.start, p.end,
                        p.type == NB_TEXT_TYPE.HYPERLINK ? "nettsida" : p.start == doc.Paragraphs[3].Range.Start ? "Kva gjer du no? Les meir på " : " viss du vil.\v ")).ToList();
                }

                // One part per piece between the markers: the pane's text is written.
                Ui.Run(() => s.AddIn.textUtils.replaceSentencesWord(doc.Paragraphs[3].Range, null,
                    "Kva gjer du? Sjå ¦nettsida¦ om du vil. ¦\n\n", Translated(), true));
                // The pane text splits at ¦ into three parts, one for each piece, so the pane's
                // wording is written rather than the pieces' own translations. The paragraph count
                // shows no break was added.
                Assert.Equal("Kva gjer du? Sjå nettsida om du vil.", s.Paragraphs()[2]);
                Assert.Equal("nettsida", doc.Hyperlinks[1].TextToDisplay);
                Assert.Equal(4, doc.Paragraphs.Count);

                // Undo restores paragraph 3 before the second call.
                Ui.Run(() => doc.Undo());
                // Parts that do not match the pieces: each piece's own translation is written.
                Ui.Run(() => s.AddIn.textUtils.replaceSentencesWord(doc.Paragraphs[3].Range, null,
                    "Ein annan tekst utan markørar", Translated(), true));
                // The pane text has no markers, so the pieces' own translations are written, with
                // "no" and "meir" from the first piece.
                Assert.Equal("Kva gjer du no? Les meir på nettsida viss du vil.", s.Paragraphs()[2]);
                // The fourth paragraph is unchanged, so the write stayed inside paragraph 3.
                Assert.Equal("Dette dokumentet kommer fra skolen.\vHvem skal lese det?", s.Paragraphs()[3]);
            }
        }
    }
}

using System.Collections.Generic;
using MelnoRel.Ribbon;
using Word = Microsoft.Office.Interop.Word;

namespace MelnoRel.Utils
{
    /// <summary>
    /// Turns a document range into the pieces that are sent for translation, and writes the
    /// translated pieces back into the document in their place.
    /// </summary>
    public class TextUtils
    {
        /// <summary>
        /// Spaces and marks at either end of a piece stay as the document has them; a
        /// translation's own are dropped.
        /// </summary>
        private static readonly char[] blanks = { ' ', '\t', '\r', '\n', '\v', '\a' };

        private ThisAddInGlobals thisAddInGlobals { get; set; }

        public TextUtils(ThisAddInGlobals thisAddInGlobals)
        {
            this.thisAddInGlobals = thisAddInGlobals;
        }

        /// <summary>
        /// The range's text in document order: the text of each hyperlink is a HYPERLINK piece of
        /// its own, the text around links FRAGMENT pieces, and a piece with none of the
        /// valid_chars_pattern characters NOT_TRANSLATE. Each piece keeps its document start and
        /// end. cont_links tells whether the range holds links, sel_method whether it is a whole
        /// paragraph (it ends with the paragraph mark) or a part of one.
        /// </summary>
        public List<TextAndLinks> getTextAndLinks(Word.Range range, ref bool cont_links, ref ND_SELECTED sel_method)
        {
            var text = range.Text;
            var pieces = new List<TextAndLinks>();
            void add(int start, int end, NB_TEXT_TYPE type)
            {
                if (end <= start)
                    return;
                var piece = text.Substring(start - range.Start, end - start);
                if (piece.IndexOfAny(thisAddInGlobals.settings.settingsData.char_valid_chars_pattern) < 0)
                    type = NB_TEXT_TYPE.NOT_TRANSLATE;
                pieces.Add(new TextAndLinks(piece, type, start, end));
            }

            int pos = range.Start;
            var links = range.Hyperlinks;
            foreach (Word.Hyperlink link in links)
            {
                add(pos, link.Range.Start, NB_TEXT_TYPE.FRAGMENT);
                add(link.Range.Start, link.Range.End, NB_TEXT_TYPE.HYPERLINK);
                pos = link.Range.End;
            }
            add(pos, range.End, NB_TEXT_TYPE.FRAGMENT);

            cont_links = links.Count > 0;
            sel_method = text.EndsWith("\r") ? ND_SELECTED.ND_PARAGRAPH : ND_SELECTED.ND_PART;
            return pieces;
        }

        /// <summary>
        /// True when the text holds one of the special_chars_pattern characters, which mark
        /// content that can not be translated as text.
        /// </summary>
        public bool myIdentifyIllegalChars(string text)
        {
            return text.IndexOfAny(thisAddInGlobals.settings.settingsData.char_special_chars_pattern) >= 0;
        }

        /// <summary>
        /// Writes the translation of each piece in tal over its place in the document, from the
        /// last piece to the first so that the places still ahead stay where they were. The text
        /// comes from resultText, the pane's text, when its "¦" markers cut it into one part per
        /// piece (and the line breaks after the last marker); else from each piece's nn_sentence.
        /// NOT_TRANSLATE pieces stay as they are, and so do the spaces, line breaks and paragraph
        /// marks at the ends of every piece; a link keeps its address around its translated text.
        /// </summary>
        public void replaceSentencesWord(Word.Range range, string requestTxt, string resultText, List<TextAndLinks> tal, bool cont_links)
        {
            if (tal == null)
                return;
            var edited = resultText.Split('¦');
            bool fromPane = edited.Length == tal.Count + 1;
            for (int i = tal.Count - 1; i >= 0; i--)
            {
                var piece = tal[i];
                var nn = fromPane ? edited[i] : piece.nn_sentence;
                if (piece.type == NB_TEXT_TYPE.NOT_TRANSLATE || nn == null)
                    continue;
                var place = range.Document.Range(piece.start, piece.end);
                var nb = place.Text;
                var lead = nb.Substring(0, nb.Length - nb.TrimStart(blanks).Length);
                var tail = nb.Substring(lead.Length).Substring(nb.Trim(blanks).Length);
                place.Text = lead + nn.Trim(blanks) + tail;
            }
        }
    }
}

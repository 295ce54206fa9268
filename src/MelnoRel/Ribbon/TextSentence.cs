/*
 * Models sentence text with its start and end positions and type. TextAndLinks splits off trailing
 * break characters and colours non-fragment text blue and protected, while TextSentence pairs a
 * span with two word lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MelnoRel.Ribbon
{
    public class TextAndLinks
    {
        public string nb_sentence;
        public string nn_sentence;
        public string eop;
        public NB_TEXT_TYPE type;
        public Color color;
        public bool textprotected;
        public int start;
        public int end;
        public TextAndLinks(string nb_sentence, NB_TEXT_TYPE type, int start, int end, string nn_sentence = null)
        {
            char[] chars = { '\n', '\r', '\u0007', '\u000B' };
            int index = nb_sentence.IndexOfAny(chars);

            // Only a break found after the first character sets eop, to the rest of the string
            // from there: "Hei\r\n" gives "\r\n", but "\rHei" gives "".
            if (index > 0)
            {
                eop = nb_sentence.Substring(index);

            }
            else
            {
                eop = "";
            }
            this.nn_sentence = nn_sentence;
            this.nb_sentence = nb_sentence;
            this.type = type;
            if (type != NB_TEXT_TYPE.FRAGMENT)
            {
                this.color = Color.Blue;
                this.textprotected = true;
            }
            else this.color = Color.Black;
            this.start = start;
            this.end = end;

        }

    }
    
    public class TextSentence
    {
        public int start_pos { get; set; }
        public int end_pos { get; set; }
        public NB_TEXT_TYPE type { get; set; }

        public List<TextWords> bm_words { get; set; }
        public List<TextWords> nn_words { get; set; }
    }
}

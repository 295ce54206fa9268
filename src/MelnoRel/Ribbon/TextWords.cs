/*
 * Describes one piece of split text: the word, its split string, its pos and len, and three flags
 * that start false.
 */
namespace MelnoRel.Ribbon
{
    public class TextWords
    {
        public string word { get; set; }
        public string split { get; set; }
        public int pos { get; set; }
        public int len { get; set; }
        public bool ignore { get; set; } = false;
        public bool eos { get; set; } = false;
        public bool eop { get; set; } = false;

    }
}

// Stand-in for Microsoft Word, the host program of the add-in (the types it uses from
// Microsoft.Office.Interop.Word), with only the members that are called. The document is real:
// its text is paragraphs that each end in '\r' ('\v' is a line break inside one), hyperlinks lie
// over parts of it, ranges follow the edits made before and inside them, edits can be undone
// (a custom undo record makes one step of all edits inside it), and SaveAs/Open read and write a
// minimal .docx (see Docx.cs).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IO = System.IO;

namespace Microsoft.Office.Interop.Word
{
    public enum WdInformation { wdNumberOfPagesInDocument = 4 }

    public enum WdCursorType { wdCursorWait = 0, wdCursorNormal = 2 }

    public class System
    {
        public WdCursorType Cursor { get; set; } = WdCursorType.wdCursorNormal;
    }

    public class Words
    {
    }

    public class Font
    {
    }

    public class Application
    {
        public Application()
        {
            Documents = new Documents(this);
            UndoRecord = new UndoRecord();
        }

        public Documents Documents { get; }
        public System System { get; } = new System();
        public bool ScreenUpdating { get; set; } = true;
        public UndoRecord UndoRecord { get; }

        public Document ActiveDocument => Documents.Active
            ?? throw new global::System.Runtime.InteropServices.COMException("This command is not available because no document is open.");

        public Selection Selection => ActiveDocument.Selection;
    }

    public class Documents : IEnumerable<Document>
    {
        private readonly Application app;
        private readonly List<Document> open = new List<Document>();
        private int made;

        internal Documents(Application app)
        {
            this.app = app;
        }

        internal Document Active { get; set; }

        public int Count => open.Count;

        public Document this[int index] => open[index - 1];

        /// <summary>Opens a .docx; a file that is open already is only made active.</summary>
        public Document Open(object FileName)
        {
            var path = IO.Path.GetFullPath((string)FileName);
            var doc = open.FirstOrDefault(d => d.FullName == path) ?? Show(new Document(app, path));
            Active = doc;
            return doc;
        }

        /// <summary>A new, unsaved document, holding the text of Template when one is named.</summary>
        public Document Add(object Template = null)
        {
            var doc = new Document(app, Template == null ? null : IO.Path.GetFullPath((string)Template));
            doc.Untitled("Dokument" + ++made);
            return Show(doc);
        }

        internal void Close(Document doc)
        {
            open.Remove(doc);
            if (Active == doc)
                Active = open.LastOrDefault();
        }

        private Document Show(Document doc)
        {
            open.Add(doc);
            Active = doc;
            return doc;
        }

        public IEnumerator<Document> GetEnumerator() => open.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface _Document
    {
        void SaveAs(ref object FileName, object FileFormat = null, object LockComments = null, object Password = null,
            object AddToRecentFiles = null, object WritePassword = null, object ReadOnlyRecommended = null,
            object EmbedTrueTypeFonts = null, object SaveNativePictureFormat = null, object SaveFormsData = null,
            object SaveAsAOCELetter = null, object Encoding = null, object InsertLineBreaks = null,
            object AllowSubstitutions = null, object LineEnding = null, object AddBiDiMarks = null);
    }

    public class Document : _Document
    {
        private readonly Application app;
        private readonly List<global::System.WeakReference<Range>> ranges = new List<global::System.WeakReference<Range>>();
        private readonly Stack<Docx.Content> undo = new Stack<Docx.Content>();

        internal string text;
        internal List<Hyperlink> links = new List<Hyperlink>();

        internal Document(Application app, string path)
        {
            this.app = app;
            Load(path == null ? new Docx.Content("\r") : Docx.Read(path));
            FullName = path;
            Saved = true;
            Selection = new Selection(this);
        }

        public string FullName { get; private set; }
        public string Name => IO.Path.GetFileName(FullName);
        /// <summary>The folder the document is saved in; empty while it never was.</summary>
        public string Path => IO.Path.IsPathRooted(FullName) ? IO.Path.GetDirectoryName(FullName) : "";
        public bool Saved { get; set; }
        public Selection Selection { get; }
        public Range Content => Range();
        public Paragraphs Paragraphs => Content.Paragraphs;
        public Hyperlinks Hyperlinks => Content.Hyperlinks;

        public Range Range(object Start = null, object End = null)
            => new Range(this, Start == null ? 0 : (int)Start, End == null ? text.Length : (int)End);

        public void Save()
        {
            object name = FullName;
            SaveAs(ref name);
        }

        public void SaveAs(string FileName)
        {
            object name = FileName;
            SaveAs(ref name);
        }

        /// <summary>A name without a folder is saved in the document's own folder.</summary>
        public void SaveAs(ref object FileName, object FileFormat = null, object LockComments = null, object Password = null,
            object AddToRecentFiles = null, object WritePassword = null, object ReadOnlyRecommended = null,
            object EmbedTrueTypeFonts = null, object SaveNativePictureFormat = null, object SaveFormsData = null,
            object SaveAsAOCELetter = null, object Encoding = null, object InsertLineBreaks = null,
            object AllowSubstitutions = null, object LineEnding = null, object AddBiDiMarks = null)
        {
            var path = IO.Path.GetFullPath(IO.Path.Combine(Path, (string)FileName));
            Docx.Write(path, Snapshot());
            FullName = path;
            Saved = true;
        }

        /// <summary>Makes this the active document, as choosing its window does.</summary>
        public void Activate() => app.Documents.Active = this;

        public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
            => app.Documents.Close(this);

        /// <summary>Takes back the last edit, or the whole of the last custom undo record.</summary>
        public bool Undo()
        {
            if (undo.Count == 0)
                return false;
            Load(undo.Pop());
            foreach (var range in Live())
            {
                range.Start = global::System.Math.Min(range.Start, text.Length);
                range.End = global::System.Math.Min(range.End, text.Length);
            }
            Saved = false;
            return true;
        }

        internal void Untitled(string name) => FullName = name;

        internal void Track(Range range) => ranges.Add(new global::System.WeakReference<Range>(range));

        /// <summary>
        /// Puts value in place of [start, end). Positions after the edit move with it; positions
        /// inside it go to the end of the new text; a hyperlink left empty is gone.
        /// </summary>
        internal void Replace(int start, int end, string value)
        {
            if (!app.UndoRecord.IsRecordingCustomRecord || app.UndoRecord.Take())
                undo.Push(Snapshot());
            text = text.Substring(0, start) + value + text.Substring(end);
            int delta = value.Length - (end - start);
            int Move(int p) => p >= end ? p + delta : p > start ? start + value.Length : p;
            foreach (var range in Live())
            {
                range.Start = Move(range.Start);
                range.End = Move(range.End);
            }
            links.RemoveAll(link => link.Range.Start >= link.Range.End);
            Saved = false;
        }

        private IEnumerable<Range> Live()
        {
            ranges.RemoveAll(r => !r.TryGetTarget(out _));
            return ranges.Select(r => r.TryGetTarget(out var range) ? range : null).Where(r => r != null).ToList();
        }

        private Docx.Content Snapshot()
            => new Docx.Content(text, links.Select(l => new Docx.Link(l.Range.Start, l.Range.End, l.Address)));

        private void Load(Docx.Content content)
        {
            text = content.Text;
            links = content.Links.Select(l => new Hyperlink(new Range(this, l.Start, l.End), l.Address)).ToList();
        }
    }

    public class Range
    {
        internal Range(Document document, int start, int end)
        {
            Document = document;
            Start = start;
            End = end;
            document.Track(this);
        }

        public Document Document { get; }
        public int Start { get; set; }
        public int End { get; set; }
        public bool GrammarChecked { get; set; }
        public int NoProofing { get; set; }

        public string Text
        {
            get => Document.text.Substring(Start, End - Start);
            set => Document.Replace(Start, End, value ?? "");
        }

        /// <summary>The paragraphs the range lies in, found again at each call.</summary>
        public Paragraphs Paragraphs => new Paragraphs(Document, Start, End);

        /// <summary>The hyperlinks that lie wholly inside the range, in document order.</summary>
        public Hyperlinks Hyperlinks => new Hyperlinks(Document.links
            .Where(l => l.Range.Start >= Start && l.Range.End <= End).OrderBy(l => l.Range.Start).ToList());

        /// <summary>Pages as Word's default layout fills them: 90 characters a line, 45 lines a page.</summary>
        public int get_Information(WdInformation Type)
        {
            int lines = Paragraphs.Sum(p => global::System.Math.Max(1, (p.Range.End - p.Range.Start + 89) / 90));
            return global::System.Math.Max(1, (lines + 44) / 45);
        }

        public void Select()
        {
            Document.Selection.Start = Start;
            Document.Selection.End = End;
        }

        public void Copy() => global::System.Windows.Forms.Clipboard.SetText(Text.Replace("\r", "\r\n"));
    }

    public class Selection : Range
    {
        internal Selection(Document document) : base(document, 0, 0)
        {
        }
    }

    public class Paragraph
    {
        internal Paragraph(Range range)
        {
            Range = range;
        }

        public Range Range { get; }
    }

    public class Paragraphs : IEnumerable<Paragraph>
    {
        private readonly List<Paragraph> items = new List<Paragraph>();

        internal Paragraphs(Document document, int start, int end)
        {
            var text = document.text;
            for (int from = 0; from < text.Length;)
            {
                int to = text.IndexOf('\r', from) + 1;
                if (to == 0)
                    to = text.Length;
                if (to > start && (from < end || from == start))
                    items.Add(new Paragraph(new Range(document, from, to)));
                from = to;
            }
        }

        public int Count => items.Count;
        public Paragraph First => items[0];
        public Paragraph this[int index] => items[index - 1];

        public IEnumerator<Paragraph> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Hyperlink
    {
        internal Hyperlink(Range range, string address)
        {
            Range = range;
            Address = address;
        }

        public Range Range { get; }
        public string Address { get; }
        public string TextToDisplay => Range.Text;
    }

    public class Hyperlinks : IEnumerable<Hyperlink>
    {
        private readonly List<Hyperlink> items;

        internal Hyperlinks(List<Hyperlink> items)
        {
            this.items = items;
        }

        public int Count => items.Count;
        public Hyperlink this[int index] => items[index - 1];

        public IEnumerator<Hyperlink> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Custom undo records: every edit between the outermost StartCustomRecord and its
    /// EndCustomRecord is one undo step; records started inside it join it.
    /// </summary>
    public class UndoRecord
    {
        private int depth;
        private bool taken;

        public bool IsRecordingCustomRecord => depth > 0;
        public string CustomRecordName { get; private set; }

        public void StartCustomRecord(string Name = "")
        {
            if (depth++ == 0)
            {
                CustomRecordName = Name;
                taken = false;
            }
        }

        public void EndCustomRecord()
        {
            if (depth > 0)
                depth--;
        }

        /// <summary>True for the first edit of the running record, which keeps the undo step.</summary>
        internal bool Take()
        {
            bool first = !taken;
            taken = true;
            return first;
        }
    }
}

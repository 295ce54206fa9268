// Part of the Word stand-in: reads and writes the minimal .docx that it saves — the paragraphs
// of word/document.xml with their runs (text, tabs, line breaks, and pictures, which Word's text
// shows as '\u0001') and hyperlinks, whose addresses stand in word/_rels/document.xml.rels.
// Everything else in a file that is read is passed over.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
    internal static class Docx
    {
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        private static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        private static readonly XNamespace Types = "http://schemas.openxmlformats.org/package/2006/content-types";
        private static readonly XNamespace Rels = "http://schemas.openxmlformats.org/package/2006/relationships";
        private const string LinkType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink";

        internal class Link
        {
            public Link(int start, int end, string address)
            {
                Start = start;
                End = end;
                Address = address;
            }

            public int Start { get; }
            public int End { get; }
            public string Address { get; }
        }

        internal class Content
        {
            public Content(string text, IEnumerable<Link> links = null)
            {
                Text = text;
                Links = (links ?? Enumerable.Empty<Link>()).ToList();
            }

            public string Text { get; }
            public List<Link> Links { get; }
        }

        internal static Content Read(string path)
        {
            using (var zip = ZipFile.OpenRead(path))
            {
                var targets = new Dictionary<string, string>();
                var relsEntry = zip.GetEntry("word/_rels/document.xml.rels");
                if (relsEntry != null)
                    using (var stream = relsEntry.Open())
                        foreach (var rel in XDocument.Load(stream).Root.Elements(Rels + "Relationship"))
                            targets[(string)rel.Attribute("Id")] = (string)rel.Attribute("Target");

                XDocument document;
                using (var stream = zip.GetEntry("word/document.xml").Open())
                    document = XDocument.Load(stream);

                var text = new StringBuilder();
                var links = new List<Link>();
                void Walk(XElement parent)
                {
                    foreach (var e in parent.Elements())
                    {
                        if (e.Name == W + "t")
                            text.Append(e.Value);
                        else if (e.Name == W + "tab")
                            text.Append('\t');
                        else if (e.Name == W + "br" || e.Name == W + "cr")
                            text.Append('\v');
                        else if (e.Name == W + "drawing")
                            text.Append('\u0001');
                        else if (e.Name == W + "hyperlink")
                        {
                            int start = text.Length;
                            Walk(e);
                            var id = (string)e.Attribute(R + "id");
                            var address = id != null && targets.TryGetValue(id, out var target) ? target : "#" + (string)e.Attribute(W + "anchor");
                            if (text.Length > start)
                                links.Add(new Link(start, text.Length, address));
                        }
                        else if (e.Name != W + "p" && e.Name != W + "pPr" && e.Name != W + "rPr")
                            Walk(e);
                    }
                }
                // Descendants also finds paragraphs inside table cells and inside text boxes held
                // in a drawing, and each adds its text, ending in '\r', to the one string; Word
                // keeps text-box text out of the main text and ends each table cell and row with
                // '\r' and '\a'.
                foreach (var p in document.Descendants(W + "p"))
                {
                    Walk(p);
                    text.Append('\r');
                }
                if (text.Length == 0)
                    text.Append('\r');
                return new Content(text.ToString(), links);
            }
        }

        internal static void Write(string path, Content content)
        {
            var body = new XElement(W + "body");
            var rels = new XElement(Rels + "Relationships");
            var text = content.Text;
            for (int from = 0; from < text.Length;)
            {
                int to = text.IndexOf('\r', from);
                if (to < 0)
                    to = text.Length;
                var p = new XElement(W + "p");
                for (int i = from; i < to;)
                {
                    var link = content.Links.FirstOrDefault(l => l.Start <= i && i < l.End);
                    if (link != null)
                    {
                        int end = global::System.Math.Min(link.End, to);
                        // Every link, even a '#' address that Read built from an anchor, becomes
                        // an external relationship here, whereas Word saves a link to a place in
                        // the document as an anchor attribute with no relationship.
                        var id = "rId" + (rels.Elements().Count() + 1);
                        rels.Add(new XElement(Rels + "Relationship", new XAttribute("Id", id),
                            new XAttribute("Type", LinkType), new XAttribute("Target", link.Address), new XAttribute("TargetMode", "External")));
                        p.Add(new XElement(W + "hyperlink", new XAttribute(R + "id", id), Run(text.Substring(i, end - i))));
                        i = end;
                    }
                    else
                    {
                        int end = content.Links.Where(l => l.Start > i).Select(l => l.Start).DefaultIfEmpty(to).Min();
                        end = global::System.Math.Min(end, to);
                        p.Add(Run(text.Substring(i, end - i)));
                        i = end;
                    }
                }
                body.Add(p);
                from = to + 1;
            }

            if (File.Exists(path))
                File.Delete(path);
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                Put(zip, "[Content_Types].xml", new XElement(Types + "Types",
                    new XElement(Types + "Default",
                        new XAttribute("Extension", "rels"), new XAttribute("ContentType", "application/vnd.openxmlformats-package.relationships+xml")),
                    new XElement(Types + "Default",
                        new XAttribute("Extension", "xml"), new XAttribute("ContentType", "application/xml")),
                    new XElement(Types + "Override",
                        new XAttribute("PartName", "/word/document.xml"),
                        new XAttribute("ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml"))));
                Put(zip, "_rels/.rels", new XElement(Rels + "Relationships", new XElement(Rels + "Relationship",
                    new XAttribute("Id", "rId1"), new XAttribute("Target", "word/document.xml"),
                    new XAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument"))));
                Put(zip, "word/document.xml", new XElement(W + "document",
                    new XAttribute(XNamespace.Xmlns + "w", W), new XAttribute(XNamespace.Xmlns + "r", R), body));
                Put(zip, "word/_rels/document.xml.rels", rels);
            }
        }

        /// <summary>One run: '\t' becomes a tab, '\v' a line break, '\u0001' a picture, the rest text that keeps its spaces.</summary>
        private static XElement Run(string text)
        {
            var run = new XElement(W + "r");
            var piece = new StringBuilder();
            void Flush()
            {
                if (piece.Length > 0)
                    run.Add(new XElement(W + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), piece.ToString()));
                piece.Clear();
            }
            foreach (var c in text)
            {
                if (c == '\t' || c == '\v' || c == '\u0001')
                {
                    Flush();
                    // A picture is written as an empty drawing element, so the image itself is not
                    // saved, unlike Word, which stores it with the file.
                    run.Add(new XElement(W + (c == '\t' ? "tab" : c == '\v' ? "br" : "drawing")));
                }
                else
                    piece.Append(c);
            }
            Flush();
            return run;
        }

        private static void Put(ZipArchive zip, string name, XElement root)
        {
            using (var stream = zip.CreateEntry(name).Open())
                new XDocument(new XDeclaration("1.0", "UTF-8", "yes"), root).Save(stream);
        }
    }
}

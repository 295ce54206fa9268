// Stand-ins for Microsoft Excel and PowerPoint (Microsoft.Office.Interop.Excel and .PowerPoint):
// the add-in's file translation names them beside Word, but only Word hosts this add-in, so they
// are plain declarations of the members it names; opening or saving through them says so.
using System;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    public class Application
    {
        public Workbook ActiveWorkbook { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();
    }

    public class Workbook
    {
        public string FullName { get; set; }
        public string Name { get; set; }
        public bool Saved { get; set; }

        public void SaveAs(object Filename, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange)
            => throw new NotSupportedException("Excel is not part of this stand-in.");

        public void Close() => throw new NotSupportedException("Excel is not part of this stand-in.");
    }

    public class Workbooks
    {
        public Workbook Open(string Filename) => throw new NotSupportedException("Excel is not part of this stand-in.");
        public Workbook Add(object Template) => throw new NotSupportedException("Excel is not part of this stand-in.");
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Application
    {
        public Presentation ActivePresentation { get; set; }
        public Presentations Presentations { get; } = new Presentations();
    }

    public class Presentation
    {
        public string FullName { get; set; }
        public string Name { get; set; }
        /// <summary>An MsoTriState value.</summary>
        public object Saved { get; set; }

        public void SaveAs(string FileName) => throw new NotSupportedException("PowerPoint is not part of this stand-in.");
        public void Close() => throw new NotSupportedException("PowerPoint is not part of this stand-in.");
    }

    public class Presentations
    {
        /// <summary>The three flags are MsoTriState values.</summary>
        public Presentation Open(string FileName, object ReadOnly, object Untitled, object WithWindow)
            => throw new NotSupportedException("PowerPoint is not part of this stand-in.");
    }
}

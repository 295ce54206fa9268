// The short program that does Word's part for the add-in: it opens the document named on its
// command line in the Word stand-in (a new one without), loads the add-in (ThisAddIn) as Office
// does, and shows the document's paragraphs with one button per control of the ribbon XML.
// Clicking a paragraph puts the cursor in it; a button calls its control's callback on the ribbon
// object. Word calls an add-in through COM with no SynchronizationContext, so the callbacks run
// without one here too, and the text is read again as the add-in changes it.
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AldaRia;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // Word's thread has no SynchronizationContext, and no window opened in a call (such
            // as Mono's managed file dialog) puts one there.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            var word = new Word.Application();
            if (args.Length > 0)
                word.Documents.Open(args[0]);
            else
                word.Documents.Add();
            var addIn = new ThisAddIn(word);
            var ribbon = new RibbonUI(addIn.Load());
            Application.Run(new HostForm(word, ribbon, addIn));
        }
    }

    public class HostForm : Form
    {
        private readonly Word.Application word;
        private readonly RibbonUI ribbon;
        private readonly ListBox paragraphs = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };
        private readonly ComboBox documents = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };

        public HostForm(Word.Application word, RibbonUI ribbon, ThisAddIn addIn)
        {
            this.word = word;
            this.ribbon = ribbon;
            Text = "Word";
            Size = new Size(900, 600);
            foreach (var control in ribbon.Controls)
            {
                var button = new Button { Tag = control.Id, AutoSize = true };
                button.Click += (s, e) => Press(control.Id);
                buttons.Controls.Add(button);
            }
            paragraphs.SelectedIndexChanged += (s, e) =>
            {
                if (paragraphs.SelectedIndex >= 0)
                    word.ActiveDocument.Paragraphs[paragraphs.SelectedIndex + 1].Range.Select();
            };
            documents.SelectionChangeCommitted += (s, e) => word.Documents[documents.SelectedIndex + 1].Activate();
            Controls.Add(paragraphs);
            Controls.Add(documents);
            Controls.Add(buttons);
            ribbon.Invalidated += id => Labels();
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (s, e) => ShowDocument();
            timer.Start();
            FormClosed += (s, e) => addIn.Unload();
            Labels();
            ShowDocument();
        }

        private void Press(string id)
        {
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                ribbon.Click(id);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
            ShowDocument();
        }

        private void Labels()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(Labels));
                return;
            }
            foreach (Button button in buttons.Controls)
            {
                var control = ribbon[(string)button.Tag];
                button.Text = (control.Menu != null ? control.Menu + ": " : "") + ribbon.Label(control.Id);
            }
        }

        /// <summary>The open documents and the active one's paragraphs, when they changed.</summary>
        private void ShowDocument()
        {
            var names = word.Documents.Select(d => d.Name + (d.Saved ? "" : " *")).ToArray();
            if (!names.SequenceEqual(documents.Items.Cast<string>()))
            {
                documents.Items.Clear();
                documents.Items.AddRange(names);
            }
            if (word.Documents.Count == 0)
            {
                paragraphs.Items.Clear();
                return;
            }
            var active = word.ActiveDocument;
            documents.SelectedIndex = word.Documents.ToList().IndexOf(active);
            Text = "Word – " + active.Name;
            var texts = active.Paragraphs.Select(p => p.Range.Text.TrimEnd('\r').Replace('\v', '↵')).ToArray();
            if (!texts.SequenceEqual(paragraphs.Items.Cast<string>()))
            {
                int selected = paragraphs.SelectedIndex;
                paragraphs.Items.Clear();
                paragraphs.Items.AddRange(texts);
                if (selected < texts.Length)
                    paragraphs.SelectedIndex = selected;
            }
        }
    }
}

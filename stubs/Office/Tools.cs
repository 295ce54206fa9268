// Stand-in for the Office add-in runtime (Microsoft.Office.Tools): AddInBase, which the add-in's
// ThisAddIn derives from, with its task-pane collection and the start and stop that Office
// raises, and CustomTaskPane, which shows its control in a window of its own while Visible.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    public abstract class AddInBase
    {
        public CustomTaskPaneCollection CustomTaskPanes { get; } = new CustomTaskPaneCollection();

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject() => null;

        /// <summary>What Office does when it loads the add-in: asks for its ribbon, then starts it.</summary>
        public IRibbonExtensibility Load()
        {
            var ribbon = CreateRibbonExtensibilityObject();
            Startup?.Invoke(this, EventArgs.Empty);
            return ribbon;
        }

        /// <summary>What Office does when it closes: stops the add-in and takes its panes away.</summary>
        public void Unload()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
            foreach (var pane in CustomTaskPanes)
                pane.Window.Dispose();
        }
    }

    public class CustomTaskPane
    {
        internal CustomTaskPane(UserControl control, string title)
        {
            Control = control;
            Title = title;
            Window = new Form { Text = title, ShowInTaskbar = false, Size = new Size(control.Width + 16, 760) };
            control.Dock = DockStyle.Fill;
            Window.Controls.Add(control);
            // Closing the window hides the pane, as closing a task pane does in Office.
            Window.FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Visible = false;
                }
            };
        }

        internal Form Window { get; }
        public UserControl Control { get; }
        public string Title { get; }

        public bool Visible
        {
            get => Window.Visible;
            set
            {
                if (Window.InvokeRequired)
                    Window.Invoke(new Action(() => Visible = value));
                else if (Window.Visible != value)
                {
                    Window.Visible = value;
                    VisibleChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public int Width
        {
            get => Window.Width;
            set => Window.Width = value;
        }

        public event EventHandler VisibleChanged;
    }

    public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>
    {
        private readonly List<CustomTaskPane> panes = new List<CustomTaskPane>();

        public CustomTaskPane Add(UserControl control, string title)
        {
            var pane = new CustomTaskPane(control, title);
            panes.Add(pane);
            return pane;
        }

        public int Count => panes.Count;

        public IEnumerator<CustomTaskPane> GetEnumerator() => panes.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

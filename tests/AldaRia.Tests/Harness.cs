using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AldaRia;
using MelnoRel;
using MelnoRel.Utils;
using Microsoft.Office.Core;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AldaRia.Tests
{
    /// <summary>
    /// The UI thread the add-in runs on, as in Word. Calls into the add-in go to it with no
    /// SynchronizationContext, as Word's do; a dialog an action opens is found and answered from
    /// the test while the action waits in it.
    /// </summary>
    public static class Ui
    {
        private static Control anchor;

        [System.Runtime.InteropServices.DllImport("libc")]
        private static extern void _exit(int status);
        private static readonly List<Exception> failures = new List<Exception>();

        static Ui()
        {
            var ready = new ManualResetEventSlim();
            Control created = null;
            Thread thread = null;
            // At the end the UI thread leaves its message loop and the process ends at once:
            // Mono would otherwise go on finalizing windows and drawing objects of other threads
            // at exit, which now and then ends in a crash after every test has passed.
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                CloseAll();
                anchor.Invoke(new Action(Application.ExitThread));
                thread.Join(5000);
                Console.Out.Flush();
                _exit(Environment.ExitCode);
            };
            thread = new Thread(() =>
            {
                // Word's thread has no SynchronizationContext, and no window opened in a call
                // (such as Mono's managed file dialog) puts one there.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                Application.ThreadException += (s, e) => { lock (failures) failures.Add(e.Exception); };
                created = new Control();
                created.CreateControl();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            anchor = created;
        }

        /// <summary>
        /// Starts the action on the UI thread and returns at once; with uiContext, under the UI
        /// thread's SynchronizationContext, as a host that installs one calls.
        /// </summary>
        public static void Post(Action action, bool uiContext = false)
        {
            anchor.BeginInvoke(new Action(() =>
            {
                var context = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(uiContext ? new WindowsFormsSynchronizationContext() : null);
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    lock (failures) failures.Add(e);
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(context);
                }
            }));
        }

        public static T Get<T>(Func<T> func) => (T)anchor.Invoke(func);

        public static void Run(Action action) => anchor.Invoke(action);

        /// <summary>
        /// Waits until probe, run on the UI thread (or on the test's own when onUi is false, for
        /// a UI thread that waits itself), gives true; fails the test with what the UI threw.
        /// </summary>
        public static void Until(Func<bool> probe, string what, int seconds = 120, bool onUi = true)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (true)
            {
                lock (failures)
                    if (failures.Count > 0)
                    {
                        var e = failures[0];
                        failures.Clear();
                        throw new Exception("The UI failed while waiting for " + what, e);
                    }
                if (onUi ? Get(probe) : probe())
                    return;
                if (DateTime.Now > end)
                    throw new TimeoutException("Waited in vain for " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>The open windows, read from the test's thread: a dialog may be up on any thread.</summary>
        public static List<Form> OpenForms()
        {
            while (true)
                try
                {
                    return Application.OpenForms.Cast<Form>().ToList();
                }
                catch (InvalidOperationException)
                {
                    // A window opened or closed while they were counted.
                }
        }

        /// <summary>The open, visible window of type T (which Text matches head, when given).</summary>
        public static T Dialog<T>(string head = null) where T : Form
        {
            T found = null;
            Until(() => (found = OpenForms().OfType<T>().FirstOrDefault(f => f.Visible && (head == null || f.Text == head))) != null,
                typeof(T).Name + " " + head, onUi: false);
            return found;
        }

        /// <summary>Runs the action on the thread that owns the control.</summary>
        public static void On(Control control, Action action) => control.Invoke(action);

        public static T On<T>(Control control, Func<T> func) => (T)control.Invoke(func);

        public static T Find<T>(Control parent, string name) where T : Control =>
            On(parent, () => (T)parent.Controls.Find(name, true).Single());

        public static string Text(Control parent, string name) => On(parent, () => parent.Controls.Find(name, true).Single().Text);

        /// <summary>Clicks the named button, or the one with that text, as the user does: the pointer enters it first.</summary>
        public static void Click(Control parent, string nameOrText) => parent.BeginInvoke(new Action(() =>
        {
            var button = parent.Controls.Find(nameOrText, true).OfType<Button>().FirstOrDefault()
                ?? All(parent).OfType<Button>().First(b => b.Text == nameOrText);
            MouseEnter(button);
            button.PerformClick();
        }));

        public static void MouseEnter(Control control) =>
            typeof(Control).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });

        public static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>All the text a window shows.</summary>
        public static string Shown(Control window) =>
            On(window, () => window.Text + "\n" + string.Join("\n", All(window).Select(c => c.Text)));

        /// <summary>Closes the windows that are up and disposes the hidden ones, on their threads.</summary>
        public static void CloseAll()
        {
            foreach (var form in OpenForms())
                try
                {
                    form.BeginInvoke(new Action(() =>
                    {
                        if (form.Visible)
                            form.Close();
                        else
                            form.Dispose();
                    }));
                }
                catch (Exception)
                {
                }
            lock (failures)
                failures.Clear();
        }
    }

    /// <summary>
    /// Word with a document open and the add-in started as Word starts it, in a user folder of
    /// its own, with the language-service stand-in on a free port of this machine.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public const string ServiceKey = "YOUR_LICENSE_KEY";

        public Session(bool accepted = true, bool licensed = true, string document = "eksempel.docx", params string[] serviceKeys)
        {
            Folder = Path.Combine(Path.GetTempPath(), "aldaria-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("APPDATA", Folder);
            Directory.CreateDirectory(Path.Combine(Folder, "Jalvobex"));
            Port = FreePort();
            // The first start writes config.json; it is then pointed at this machine.
            var config = new ConfigStatic(Path.Combine(Folder, "Jalvobex", "config.json"));
            config.configDataStatic.host = "http://127.0.0.1";
            config.configDataStatic.port = Port.ToString();
            config.configDataStatic.godkjenn = accepted;
            config.saveConfig();

            Service = new LanguageService.Server(Port, serviceKeys.Length > 0 ? serviceKeys : new[] { ServiceKey });
            Service.Start();

            DocumentPath = Path.Combine(Folder, "dokument.docx");
            if (document != null)
                File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Session).Assembly.Location), document), DocumentPath);
            Ui.Run(() =>
            {
                Word = new Word.Application();
                if (document != null)
                    Word.Documents.Open(DocumentPath);
                AddIn = new ThisAddIn(Word);
                Ribbon = new RibbonUI(AddIn.Load());
            });
            // Tests of what lies behind the terms and licence checks start there by setting the
            // state, as an accepted and licensed add-in has it.
            if (licensed)
                Globals.isActivated = true;
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public string Folder { get; }
        public string Jalvobex => Path.Combine(Folder, "Jalvobex");
        public int Port { get; }
        public string DocumentPath { get; }
        public LanguageService.Server Service { get; }
        public Word.Application Word { get; private set; }
        public ThisAddIn AddIn { get; private set; }
        public RibbonUI Ribbon { get; private set; }
        public ThisAddInGlobals Globals => AddIn.thisAddInGlobals;

        /// <summary>Clicks the ribbon control as Office does; returns while a dialog it opens is up.</summary>
        public void Click(string id, bool uiContext = false) => Ui.Post(() => Ribbon.Click(id), uiContext);

        /// <summary>The paragraphs of the active document, without their paragraph marks.</summary>
        public string[] Paragraphs() => Ui.Get(() => Word.ActiveDocument.Paragraphs.Select(p => p.Range.Text.TrimEnd('\r')).ToArray());

        public void Select(int paragraph) => Ui.Run(() => Word.ActiveDocument.Paragraphs[paragraph].Range.Select());

        /// <summary>Closes what the test left open, until the UI thread is free to stop the add-in.</summary>
        public void Dispose()
        {
            var stopped = new ManualResetEventSlim();
            Ui.Post(() =>
            {
                AddIn.Unload();
                stopped.Set();
            });
            do
                Ui.CloseAll();
            while (!stopped.Wait(200));
            for (int i = 0; i < 50 && Ui.OpenForms().Any(f => f.Visible); i++)
            {
                Ui.CloseAll();
                Thread.Sleep(100);
            }
            // What the windows threw while closing belongs to no test.
            Ui.CloseAll();
            Service.Stop();
        }
    }

    /// <summary>
    /// A gateway in front of the language-service stand-in, on a free port of this machine: it
    /// passes each request on, but answers one whose text errorPage gives a page for with that
    /// page, as a gateway's error.
    /// </summary>
    public sealed class Gateway : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public Gateway(int servicePort, Func<string, string> errorPage)
        {
            Port = Session.FreePort();
            listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                    try
                    {
                        var context = listener.GetContext();
                        var page = errorPage(context.Request.QueryString["q"]);
                        byte[] body;
                        if (page == null)
                            using (var client = new WebClient())
                                body = client.DownloadData($"http://127.0.0.1:{servicePort}{context.Request.Url.PathAndQuery}");
                        else
                        {
                            context.Response.StatusCode = 502;
                            body = System.Text.Encoding.UTF8.GetBytes(page);
                        }
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                        // Dispose closed the listener.
                    }
            }) { IsBackground = true }.Start();
        }

        public int Port { get; }

        public void Dispose() => listener.Close();
    }
}

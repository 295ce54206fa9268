/*
 * Shared state for the add-in, passed around as a single object. It holds the configuration, the
 * settings, the logger, an HTTP helper, a message box and a set of status flags. ApiProcess,
 * HttpLoggingHandler and Util keep a reference to it and read and write these members directly.
 * The constructor does not set logger, so logger must be assigned before ApiProcess or
 * HttpLoggingHandler run, because both write to it. DictPane groups one pane control and its task
 * pane with a start and end position.
 */
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using MelnoRel.Ribbon;
using MelnoRel.Utils;
using Serilog;
using Serilog.Events;
using VelbeVan;
using System;
using System.Threading;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace MelnoRel {
    /// <summary>
    /// Pairs a pane control with its hosting task pane, along with a start and end value
    /// (rangeStart and rangeEnd) for the text it covers.
    /// </summary>
    public class DictPane {
        public OversettPaneControl oversettPane { set; get; }
        public CustomTaskPane customTaskPane { set; get; }
        public int rangeStart { set; get; }
        public int rangeEnd { set; get; }
    }

    public class ThisAddInGlobals {
        public bool productFoundAndValid { get; set; }
        public int nStatus;
        public DateTime noResponseFromApyShown = new DateTime(1970, 1, 1);
        public int nDaysLeft;
        public string returnMsg;
        public bool isActivated { get; set; }
        public bool needsActivation;
        public bool activeShowFormat { get; set; }
        public bool hostIsUp { get; set; }
        public bool nnTextManuelChanged { get; set; }
        public bool nnTextFromSelection { get; set; }
        public LicenseUtils lv { get; set; }
        public bool vilkaarOk { get; set; }
        public bool selectEnabled { set; get; }
        public int customTaskPaneWidth { set; get; }
        public string customTaskPaneText { set; get; }
        public Word.Words words { set; get; }
        public ILogger logger { set; get; }
        public Config config { set; get; }
        public ConfigStatic configStatic { set; get; }
        public Settings settings { set; get; }
        public HttpsWebRequest nnRequest { set; get; }
        public MsgBoxz mbox { set; get; }
        public HttpsWebRequest webReq { set; get; }
        public OversettPaneControl activeOversettPane { set; get; }
        public CustomTaskPane activeCustomTaskPane { set; get; }
        public bool oversettPaneControl_Visible;
        public bool outlookAutoOmsett;
        public Util util;
        public bool isVisible { get; set; }
        public Mutex customTaskPaneMutex;

        /// <summary>
        /// settings and configStatic are stored before the helpers are built, because MsgBoxz and
        /// vilkaarOk read from them. vilkaarOk copies the bool once, so later changes to godkjenn
        /// do not reach it. nStatus and nDaysLeft start at -1. hostIsUp starts as true, so the
        /// first TranslateRequestNNAsync call sends its request without pinging first.
        /// </summary>
        public ThisAddInGlobals(Config config, ConfigStatic configStatic, Settings settings) {
            this.settings = settings;
            this.config = config;
            this.configStatic = configStatic;
            webReq = new HttpsWebRequest(logger);
            lv = new LicenseUtils();
            util = new Util(this);
            mbox = new MsgBoxz(settings.settingsData);
            vilkaarOk = configStatic.configDataStatic.godkjenn;
            productFoundAndValid = true;
            isActivated = false;
            needsActivation = true;
            returnMsg = string.Empty;
            nStatus = -1;
            nDaysLeft = -1;
            hostIsUp = true;
            nnTextManuelChanged = false;
            nnTextFromSelection = false;
            oversettPaneControl_Visible = false;
            // A named system mutex that starts unowned. Any process in the session that opens the
            // name "CustomTaskPaneMutex" gets this same mutex.
            customTaskPaneMutex = new Mutex(false, "CustomTaskPaneMutex");
        }
    }
}

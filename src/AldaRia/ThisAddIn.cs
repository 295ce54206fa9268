using System;
using System.IO;
using System.Windows.Forms;
using AldaRia.Utils;
using MelnoRel;
using MelnoRel.Ribbon;
using MelnoRel.Utils;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Serilog;
using Serilog.Events;
using Word = Microsoft.Office.Interop.Word;

namespace AldaRia
{
    /// <summary>
    /// The add-in that Word starts. On start it reads the configuration in %APPDATA%\Jalvobex,
    /// checks the licence, and joins the language-service calls, the side pane and the ribbon.
    /// </summary>
    public partial class ThisAddIn : AddInBase
    {
        public ThisAddInGlobals thisAddInGlobals { get; set; }
        public HttpsFileRequest httpsFileRequest { get; set; }
        public MenuRibbon menuRibbon { get; set; }
        public ContextUtils contextUtils { get; set; }
        public TextUtils textUtils { get; set; }
        public ApiProcess apiProcess { get; set; }
        /// <summary>Set while a translation is being written into the document.</summary>
        public bool _oversett_called;
        public Word.Application Application { get; }

        public ThisAddIn(Word.Application application)
        {
            Application = application;
            Globals.ThisAddIn = this;
            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            string appData = Environment.ExpandEnvironmentVariables("%APPDATA%\\Jalvobex");
            Directory.CreateDirectory(appData);
            // ConfigStatic comes first: a new or outdated config.json brings the shipped files in.
            var configStatic = new ConfigStatic(appData + "\\config.json");
            var config = new Config(appData + "\\userconfig.json");
            var settings = new Settings(appData + "\\settings.json");
            thisAddInGlobals = new ThisAddInGlobals(config, configStatic, settings);
            var logger = new LoggerConfiguration()
                .MinimumLevel.Is(config.configData.debug ? LogEventLevel.Debug : LogEventLevel.Information)
                .WriteTo.File(appData + "\\log\\log.txt", rollingInterval: RollingInterval.Day)
                .CreateLogger();
            thisAddInGlobals.logger = logger;
            thisAddInGlobals.isActivated = thisAddInGlobals.lv.CheckAtStartup(out thisAddInGlobals.needsActivation, out thisAddInGlobals.returnMsg, out thisAddInGlobals.nStatus, out thisAddInGlobals.nDaysLeft, configStatic.activeConfig.name);

            thisAddInGlobals.webReq = new HttpsWebRequest(logger);
            apiProcess = new ApiProcess(configStatic.configDataStatic.host, int.Parse(configStatic.configDataStatic.port), true, true, thisAddInGlobals.webReq, thisAddInGlobals);
            textUtils = new TextUtils(thisAddInGlobals);
            contextUtils = new ContextUtils(this, logger, textUtils);
            contextUtils.setApplication(Application);
            httpsFileRequest = new HttpsFileRequest(thisAddInGlobals, Application, null, null, apiProcess);
            menuRibbon.SetApplication(Application);

            var pane = new OversettPaneControl(thisAddInGlobals);
            pane.setTexts();
            pane.fillSprakmallDD();
            pane.changeText = contextUtils.changeText;
            pane.updateStilmaal = contextUtils.updateStilmaal;
            var customTaskPane = CustomTaskPanes.Add(pane, settings.settingsData.txtOversettPaneControl);
            customTaskPane.Width = thisAddInGlobals.customTaskPaneWidth = config.configData.panelwidth;
            thisAddInGlobals.activeOversettPane = pane;
            thisAddInGlobals.activeCustomTaskPane = customTaskPane;
            // A hidden pane means automatic mode: translations replace the text at once.
            customTaskPane.Visible = settings.settingsData.showPanelOnStart;
            pane.setAuto(!customTaskPane.Visible);
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            if (thisAddInGlobals.config.save)
            {
                thisAddInGlobals.config.configData.panelwidth = thisAddInGlobals.customTaskPaneWidth;
                thisAddInGlobals.config.saveConfig();
            }
        }

        protected override IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            menuRibbon = new MenuRibbon(this);
            return menuRibbon;
        }

        /// <summary>
        /// Shows the terms of use; accepting them is kept in config.json, so later starts do not
        /// ask again.
        /// </summary>
        public void checkVilkaar()
        {
            var about = new About(thisAddInGlobals) { StartPosition = FormStartPosition.CenterParent };
            if (about.ShowDialog() == DialogResult.OK)
            {
                thisAddInGlobals.vilkaarOk = true;
                thisAddInGlobals.configStatic.configDataStatic.godkjenn = true;
                thisAddInGlobals.configStatic.saveConfig();
            }
        }

        /// <summary>The language variant changed in the pane: the ribbon draws its menus again.</summary>
        public void updateStatus()
        {
            menuRibbon.invalidateContextMenues();
        }

        /// <summary>The translation is written: nothing is waiting for approval any more.</summary>
        public void resetSelected()
        {
            thisAddInGlobals.selectEnabled = false;
        }
    }

    /// <summary>The running add-in, for the parts that are not handed it.</summary>
    internal static class Globals
    {
        internal static ThisAddIn ThisAddIn { get; set; }
    }
}

/*
 * Connects a Word ribbon and its context menus to the add-in's translation services, so each
 * button or menu click turns into a translation of one paragraph, the whole document or a file on
 * disk. Most handlers first pass through checkLicense, then read the live Word state via the
 * application set by SetApplication, and hand the work to addIn.contextUtils or
 * addIn.httpsFileRequest. Results and errors are reported through the shared
 * addIn.thisAddInGlobals.mbox dialog, filled with texts from the settings data. The ribbon
 * reference arrives in Ribbon_Load and is needed by every method that invalidates a control, so
 * those calls only work after Word has loaded the ribbon.
 */
using System;
using System.Runtime.InteropServices;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using AldaRia.Properties;
using System.Drawing;
using MelnoRel.Ribbon;

using AldaRia;
using static LordaRo.LicenseUtilsStatic;
using System.IO;
using LordaRo;
using System.Reflection;
using System.Windows.Forms;

namespace AldaRia
{
    [ComVisible(true)]
    public class MenuRibbon : IRibbonExtensibility
    {
        /// <summary>
        /// Stays null until Word calls Ribbon_Load; the InvalidateControl calls below depend on it.
        /// </summary>
        private IRibbonUI ribbon;
        private ThisAddIn addIn;
        /// <summary>
        /// Set through SetApplication rather than the constructor; every handler that reads
        /// Selection or ActiveDocument needs it set before the first click.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application application { get; set; }

        /// <summary>
        /// Inserted into the completion message by showFerdig; active_mode is passed as-is to the
        /// file translation requests, and this class never changes either value.
        /// </summary>
        private string active_stilmal { get; set; } = "Moderat nynorsk";
        private string active_mode { get; set; } = "nno_m"; // starup default
        public MenuRibbon(ThisAddIn addIn)
        {
            this.addIn = addIn;
        }
        public void SetApplication(Microsoft.Office.Interop.Word.Application application)
        {
            this.application = application;
        }

        /// <summary>
        /// Returns the same bitmap for every control that asks, whatever the control id.
        /// </summary>
        public Bitmap imageSuper_GetImage(IRibbonControl control)
        {
            return Properties.Resources.Zaltatix64;
        }
        #region vitset funk
        /// <summary>
        /// Translates only the paragraph holding the start of the selection, and goes straight to
        /// Translate without the checkLicense gate the other handlers use.
        /// </summary>
        public void OnTestFunc(IRibbonControl control) {
            var range = application.Selection.Paragraphs.First.Range;
            Translate(range);
        }
        #endregion
        #region OversettFil
        /// <summary>
        /// Lets httpsFileRequest pick and translate a file from disk, using the configured target
        /// language and active_mode.
        /// </summary>
        public void OnTranslateDisk(IRibbonControl control)
        {
            if(!checkLicense())
            {
                return;
            }
            string language = addIn.thisAddInGlobals.configStatic.configDataStatic.currentspraakmaal;
            string filename = "";
            // filename is passed by ref so the request can fill it in; the completion dialog
            // appears only when the call returns true.
            if(addIn.httpsFileRequest.SelectDocFile(language, active_mode, ref filename))
            {
                showFerdig(filename);
            }
        }
        public void OnTranslateDiskCurrent(IRibbonControl control)
        {
            if (!checkLicense())
            {
                return;
            }
            try {
                // A document with unsaved changes is refused, because the current file is
                // translated from its saved state on disk.
                if (application.ActiveDocument.Saved)
                {
                    string language = addIn.thisAddInGlobals.configStatic.configDataStatic.currentspraakmaal;
                    string filename = "";
                    if (addIn.httpsFileRequest.SelectDocFileCurrent(language, active_mode, ref filename))
                    {
                        showFerdig(filename);
                    }
                }
                else
                {
                    addIn.thisAddInGlobals.mbox.setTexts(addIn.thisAddInGlobals.settings.settingsData.txtOmsetAltGrpText, addIn.thisAddInGlobals.settings.settingsData.txtFileMustBeSavedText, addIn.thisAddInGlobals.settings.settingsData.txtOmsetAltHead);
                    addIn.thisAddInGlobals.mbox.ShowDialog();
                }
            }
            catch(Exception e)
            {
                addIn.thisAddInGlobals.mbox.setTexts(addIn.thisAddInGlobals.settings.settingsData.txtOmsetAltGrpText, addIn.thisAddInGlobals.settings.settingsData.txtFileNoDocumentOpen, addIn.thisAddInGlobals.settings.settingsData.txtOmsetAltHead);
                addIn.thisAddInGlobals.mbox.ShowDialog();
            }

        }
        #endregion
        #region Knappar
        /// <summary>
        /// Translates the whole active document into a timestamped copy saved beside the original,
        /// after the licence, page count and saved-path checks have passed.
        /// </summary>
        public async void OnTranslateAll(IRibbonControl control)
        {
            if (!checkLicense())
            {
                return;
            }

            // Hides the task pane and refreshes the show/hide label before the long run starts.
            addIn.thisAddInGlobals.activeCustomTaskPane.Visible = false;
            addIn.menuRibbon.visSkjulInvalidategetLabel();

            var pages = Globals.ThisAddIn.Application.ActiveDocument.Content.get_Information(Microsoft.Office.Interop.Word.WdInformation.wdNumberOfPagesInDocument);
            // Documents longer than maxNumberOfPages are refused before anything is saved or
            // changed.
            if (pages > addIn.thisAddInGlobals.settings.settingsData.maxNumberOfPages)
            {
                addIn.thisAddInGlobals.mbox.setTexts(addIn.thisAddInGlobals.settings.settingsData.txtOmsetPageErrorAltGrpText, 
                    addIn.thisAddInGlobals.settings.settingsData.txtOmsetPageErrorAltText, 
                    addIn.thisAddInGlobals.settings.settingsData.txtOmsetPageErrorAltHead);
                addIn.thisAddInGlobals.mbox.ShowDialog();
                return;
            }

            string thisfilename = application.ActiveDocument.Name;
            string origFilename = application.ActiveDocument.FullName;

            // Path is empty for a document that has never been saved, so there is no folder in
            // which to place the copy.
            if(String.IsNullOrEmpty(application.ActiveDocument.Path))
            {
                addIn.thisAddInGlobals.mbox.setTexts(addIn.thisAddInGlobals.settings.settingsData.txtOmsetAltGrpText, 
                    addIn.thisAddInGlobals.settings.settingsData.txtFileMustBeSavedText, 
                    addIn.thisAddInGlobals.settings.settingsData.txtOmsetAltHead);
                addIn.thisAddInGlobals.mbox.ShowDialog();
                return;
            }

            // For "Rapport.docx" this gives "Rapport", and the copy becomes "Rapport-" plus a
            // yyyyMMdd-HH.mm.ss stamp plus ".docx"; a ".doc" name keeps its extension in front of
            // the stamp.
            string addText = thisfilename.Replace(".docx", "");

            string translatedFilename = addText + "-" + DateTime.Now.ToString("yyyyMMdd-HH.mm.ss") + ".docx";
            object filename = Path.Combine(application.ActiveDocument.Path, translatedFilename);
            // After SaveAs the open document is the new copy, so the translation below changes the
            // copy and leaves the original file as it was.
            application.ActiveDocument.SaveAs(ref filename, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);


            await TranslateAll();

            switch (addIn.thisAddInGlobals.hostIsUp)
            {
                case true:
                    // Because SaveAs gave the document a new name, this comparison differs after a
                    // normal run; the copy is saved and closed, then both files are reopened.
                    if (application.ActiveDocument.Name != thisfilename) // file was renamed. Open original
                    {
                        string newOrigName = application.ActiveDocument.FullName;
                        application.ActiveDocument.Save();
                        application.ActiveDocument.Close();

                        Globals.ThisAddIn.Application.Documents.Open(origFilename);
                        Globals.ThisAddIn.Application.Documents.Open(newOrigName);
                    }
                    // The message is built by showFerdig from active_stilmal; the file name
                    // argument does not appear in it.
                    showFerdig(translatedFilename);
                    break;
                // When hostIsUp is false, no completion dialog is shown.
                default:
                    break;
            }
        }
        #endregion
        #region Visning
        public void OnShowHidePanel(IRibbonControl control)
        {
            if (!checkLicense())
            {
                return;
            }
            try 
            {
                // Both branches re-enable the pane button; hiding turns auto mode on, while
                // showing turns it off and refills the style dropdown.
                if (addIn.thisAddInGlobals.activeCustomTaskPane.Visible)
                {
                    addIn.thisAddInGlobals.activeOversettPane.setBtnAktivate(true);
                    addIn.thisAddInGlobals.activeCustomTaskPane.Visible = false;
                    addIn.thisAddInGlobals.activeOversettPane.setAuto(true);
                }
                else
                {
                    addIn.thisAddInGlobals.activeOversettPane.setBtnAktivate(true);
                    addIn.thisAddInGlobals.activeCustomTaskPane.Visible = true;
                    addIn.thisAddInGlobals.activeOversettPane.setAuto(false);
                    addIn.thisAddInGlobals.activeOversettPane.fillSprakmallDD();
                }
                // Makes Word call the label callback again, so the button text follows the new
                // visibility.
                ribbon.InvalidateControl("btnVisSkjulRedigering");
            }
            catch(Exception e)
            {
                addIn.thisAddInGlobals.mbox.setTexts(addIn.thisAddInGlobals.settings.settingsData.txtOmsetAltGrpText, addIn.thisAddInGlobals.settings.settingsData.txtFileNoDocumentOpen, addIn.thisAddInGlobals.settings.settingsData.txtOmsetAltHead);
                addIn.thisAddInGlobals.mbox.ShowDialog();
            }

        }
        /// <summary>
        /// Label callback for the show/hide button; it checks the visibility of activeOversettPane,
        /// and a missing pane or any exception gives "Vis redigering".
        /// </summary>
        public string VisSkjul_Label(IRibbonControl control)
        {
            try
            {
                if (addIn.thisAddInGlobals.activeCustomTaskPane == null)
                {
                    return "Vis redigering";
                }
                else
                {
                    if (addIn.thisAddInGlobals.activeOversettPane != null)
                    {
                        return (addIn.thisAddInGlobals.activeOversettPane.Visible) ? "Skjul redigering" : "Vis redigering";
                    }
                }
            }
            catch(Exception e) {
            }
            return "Vis redigering";
        }
        /// <summary>
        /// Unlike VisSkjul_Label, this reads the visibility of activeCustomTaskPane; it returns the
        /// label and also invalidates the button.
        /// </summary>
        public string visSkjulInvalidategetLabel()
        {
            string label = (addIn.thisAddInGlobals.activeCustomTaskPane != null && addIn.thisAddInGlobals.activeCustomTaskPane.Visible) ? "Skjul redigering" : "Vis redigering";
            ribbon.InvalidateControl("btnVisSkjulRedigering");
            return label;
        }

        public void invalidateContextMenues()
        {
            ribbon.InvalidateControl("ContextMenuText");
        }

        /// <summary>
        /// Formats txtOmsetAltFerdigText with active_stilmal as placeholder {0} and shows it as a
        /// modal dialog.
        /// </summary>
        private void showFerdig(string filename)
        {
            addIn.thisAddInGlobals.mbox.setTexts(addIn.thisAddInGlobals.settings.settingsData.txtOmsetAltGrpText, 
                String.Format(addIn.thisAddInGlobals.settings.settingsData.txtOmsetAltFerdigText, active_stilmal), 
                addIn.thisAddInGlobals.settings.settingsData.txtOmsetAltHead);
            addIn.thisAddInGlobals.mbox.ShowDialog();
        }
        #endregion
        #region Context

        /// <summary>
        /// The context-menu handlers below all translate the first paragraph of the current
        /// selection, whatever kind of element was right-clicked.
        /// </summary>
        public void ContextOversettParagraph()
        {
            if (!checkLicense())
            {
                return;
            }
            var range = application.Selection.Paragraphs.First.Range;
            Translate(range);
        }
        public void OnContextMenuHyperlink(IRibbonControl control)
        {
            if(!checkLicense())
            {
                return;
            }
            var range = application.Selection.Paragraphs.First.Range;
            Translate(range);
        }
        public void OnContextMenuTextParagraph(IRibbonControl control)
        {
            if (!checkLicense())
            {
                return;
            }
            var range = application.Selection.Paragraphs.First.Range;
            Translate(range);
        }
        public void OnContextMenuTextTable(IRibbonControl control)
        {
            if (!checkLicense())
            {
                return;
            }
            var range = application.Selection.Paragraphs.First.Range;
            Translate(range);
        }
        public void OnContextMenuList(IRibbonControl control)
        {
            if (!checkLicense())
            {
                return;
            }
            var range = application.Selection.Paragraphs.First.Range;
            Translate(range);
        }
        /// <summary>
        /// Unlike the menu handlers, this uses the range chosen by the caller.
        /// </summary>
        public void TranslateSelection(Microsoft.Office.Interop.Word.Range range)
        {
            if (!checkLicense())
            {
                return;
            }
            Translate(range);
        }

        private void Translate(Microsoft.Office.Interop.Word.Range range)
        {
            // The result of Oversett is not awaited here, so the callers return without waiting
            // for it to finish.
            addIn.contextUtils.Oversett(range, application);
        }
        #endregion
        #region Common
        /// <summary>
        /// Returns true only when the terms are accepted and the product is activated; in every
        /// other case the current action is dropped and only a later click can go ahead.
        /// </summary>
        public bool checkLicense()
        {
            if (!addIn.thisAddInGlobals.vilkaarOk)
            {
                // Shows the terms step and returns false, even if the user accepts the terms
                // during that call.
                addIn.checkVilkaar();
                return false;
            }
            if (!addIn.thisAddInGlobals.isActivated)
            {
                addIn.thisAddInGlobals.isActivated = addIn.thisAddInGlobals.lv.DisplayCustomForm(addIn.thisAddInGlobals.isActivated, out addIn.thisAddInGlobals.returnMsg, out addIn.thisAddInGlobals.nStatus, out addIn.thisAddInGlobals.nDaysLeft);
                // The startup check overwrites the result from the form, so isActivated ends up
                // holding the second value; the method still returns false this time.
                addIn.thisAddInGlobals.isActivated = addIn.thisAddInGlobals.lv.CheckAtStartup(out addIn.thisAddInGlobals.needsActivation, out addIn.thisAddInGlobals.returnMsg, out addIn.thisAddInGlobals.nStatus, out addIn.thisAddInGlobals.nDaysLeft, addIn.thisAddInGlobals.configStatic.activeConfig.name);
                return false;
            }
            
            return true;
        }
        /// <summary>
        /// Translates the document paragraph by paragraph, one at a time, inside a single custom
        /// undo record, so one Undo reverses the whole run.
        /// </summary>
        private async System.Threading.Tasks.Task TranslateAll()
        {
            application.System.Cursor = Microsoft.Office.Interop.Word.WdCursorType.wdCursorWait;

            startEndUndoRecord(this.application, true, "Dokument...");

            // These are the paragraphs of the document that holds the selection, which after
            // OnTranslateAll's SaveAs is the copy.
            Microsoft.Office.Interop.Word.Paragraphs paragraphs = Globals.ThisAddIn.Application.Selection.Document.Paragraphs;

            addIn.thisAddInGlobals.activeOversettPane.setAuto(true);

            try
            {
                // Word collections are 1-based, and Count is read again on each pass, so
                // paragraphs added or removed by a translation change where the loop ends.
                for (int i = 1; i <= paragraphs.Count; i++)
                {
                    // Paragraphs flagged by myIdentifyIllegalChars are left untranslated.
                    if (!addIn.textUtils.myIdentifyIllegalChars(paragraphs[i].Range.Text))
                    {
                        await addIn.contextUtils.Oversett(paragraphs[i].Range, application);
                    }
                }
            }
            finally
            {
                // Runs even if a translation throws, so the undo record is closed, auto mode is
                // reset and the wait cursor is removed.
                startEndUndoRecord(this.application, false);

                addIn.thisAddInGlobals.activeOversettPane.setAuto(false);
                application.System.Cursor = Microsoft.Office.Interop.Word.WdCursorType.wdCursorNormal;
            }
        }
        #endregion
        #region Innstillinger
        public void OnSettings(IRibbonControl control)
        {
            if (!checkLicense())
            {
                return;
            }
            // The task pane is hidden before the modal settings form opens.
            addIn.thisAddInGlobals.activeCustomTaskPane.Visible = false;

            FrmSettings frmSettings = new FrmSettings(addIn.thisAddInGlobals);
            frmSettings.StartPosition = FormStartPosition.CenterParent;
            frmSettings.ShowDialog();
        }

        /// <summary>
        /// Hotkey path: translates the selection's first paragraph without checking the licence,
        /// then puts focus back on the pane's translate button.
        /// </summary>
        public void hotKey(OversettPaneControl o)
        {
            Microsoft.Office.Interop.Word.Range range = application.Selection.Paragraphs.First.Range;
            Translate(range);
            o.setBtnOversettFocus();
        }
        #endregion
        #region Common

        public void startEndUndoRecord(Microsoft.Office.Interop.Word.Application app, bool start, string text = null)
        {
            if (start)
            {
                // Needs a non-null text when start is true; "Dokument..." has 11 characters, so it
                // is cut to its first 10 and "..." is added, giving "Dokument.....".
                app.UndoRecord.StartCustomRecord(text.Substring(0, text.Length < 10 ? text.Length : 10) + "...");
                return;
            }
            app.UndoRecord.EndCustomRecord();
        }

        #endregion
        #region Ribbon
        /// <summary>
        /// Returns the same embedded ribbon XML for every ribbonID.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            return GetResourceText("AldaRia.MenuRibbon.xml");
        }

        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            // Word calls this once the ribbon XML loads; the reference is kept for the later
            // invalidation calls.
            this.ribbon = ribbonUI;
        }

        /// <summary>
        /// Matches manifest resource names with a case-insensitive comparison and returns the first
        /// match's full text, or null when no name matches.
        /// </summary>
        private string GetResourceText(string resourceName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }
        #endregion
    }
}

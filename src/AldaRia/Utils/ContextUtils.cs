/*
 * Translates a Word range piece by piece through the add-in's API and writes the result back into
 * the document. Oversett splits the range with TextUtils, sends each translatable piece, and keeps
 * the range, pieces and link flag in shared properties. When the pane is in auto mode it calls
 * changeText at once. Otherwise that state waits here until changeText is called. changeText
 * replaces the text as one custom undo step, with screen updating off meanwhile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Serilog.Core;
using System.Diagnostics;
using Application = Microsoft.Office.Interop.Word.Application;
using Font = Microsoft.Office.Interop.Word.Font;

using MelnoRel;
using MelnoRel.Utils;
using MelnoRel.Ribbon;

using Serilog;
using AldaRia.Properties;
using MelnoRel.Data;

namespace AldaRia.Utils
{
    public partial class ContextUtils
    {
        /// <summary>
        /// Range, pieces and link flag shared between Oversett and changeText; each Oversett run
        /// overwrites them, even when it translated nothing.
        /// </summary>
        public Range currentrange { get; set; } = null;

        /// <summary>
        /// Read by changeText as the source text; Oversett sets it only outside auto mode.
        /// </summary>
        public string requestTxt { get; set; } = null;
        /// <summary>
        /// Outside auto mode this holds only the last piece's response, not the joined translation.
        /// </summary>
        public string resultTxt { get; set; } = null;
        public bool cont_links { get; set; } = false;
        public List<TextAndLinks> glob_tal { get; set; } = null;
        private Serilog.ILogger logger   { get; set; } = null;
        private TextUtils       textUtils { get; set; } = null;
        private ThisAddIn       addIn    { get; set; } = null;
        /// <summary>
        /// Set by setApplication and again by each Oversett call; while null, changeText replaces
        /// text without undo grouping, screen control or reselection.
        /// </summary>
        private Application     appl     { get; set; } = null;

        public ContextUtils(ThisAddIn addIn, ILogger logger, TextUtils textUtils)
        {
            this.logger = logger;
            this.addIn = addIn;
            this.textUtils = textUtils;
        }
        public void setApplication(Application appl)
        {
            this.appl = appl;
        }
        /// <summary>
        /// The argument is only logged; the status refresh is what the add-in sees.
        /// </summary>
        public void updateStilmaal(string s)
        {
            logger.Debug("stilmaal change from:" + s);
            addIn.updateStatus();
        }

        /// <summary>
        /// Ranges of three characters or fewer skip translation, leaving tal null and resultText
        /// empty, yet the state is still stored and auto mode still calls changeText.
        /// </summary>
        public async Task Oversett(Range range, Application app)
        {
            appl = app;
            string rangeText = range.Text;
            string resp = "";
            string resultText = "";
            bool cont_links = false;
            ND_SELECTED sel_method = ND_SELECTED.NO_ND_SELECT;
            List<TextAndLinks> tal = null;
            {
                // A text of "abc" (length 3) fails this test.
                if (rangeText != null && rangeText.Length > 3)
                {
                    tal = textUtils.getTextAndLinks(range, ref cont_links, ref sel_method);
                    // Outside auto mode the source pieces are shown in the pane before any request
                    // is sent.
                    if (!(this.addIn.thisAddInGlobals.activeOversettPane.getAuto()))
                    {
                        this.addIn.thisAddInGlobals.activeCustomTaskPane.Visible = true;
                        this.addIn.thisAddInGlobals.activeOversettPane.setBokmaalText(tal);
                    }
                    for (int i = 0; i < tal.Count; i++)
                    {
                        // Pieces marked NOT_TRANSLATE and texts of one character keep their own
                        // text as the response.
                        if (tal[i].type == NB_TEXT_TYPE.NOT_TRANSLATE || tal[i].nb_sentence.Length <= 1)
                        {
                            resp = tal[i].nb_sentence;
                            resultText += rangeText;
                        }
                        else
                        {
                            // Carriage returns become vertical tabs before sending, and each
                            // request gets a trailing newline.
                            tal[i].nb_sentence = tal[i].nb_sentence.Replace("\r", "\x0B");
                            this.logger.Debug("request Text rep:<" + tal[i].nb_sentence + ">");
                            TranslateRequest tr = await this.addIn.apiProcess.TranslateRequestNNAsync(tal[i].nb_sentence + "\n");
                            if (tr.respJson != null) {
                                // Newlines in the answer become spaces, and a blank answer falls
                                // back to the source piece.
                                resp = tr.respJson.Replace("\n", " ");
                                if (resp.Trim() == "") resp = tal[i].nb_sentence;
                                resultText += rangeText;
                            } else {
                                addIn.thisAddInGlobals.logger.Warning("Oversett responce is null");
                                // A piece with no answer keeps its own text.
                                resp = tal[i].nb_sentence;
                                // If this returns true, Oversett stops here, so selectEnabled is
                                // not set and no state is stored.
                                if (Util.showNoResponseFromApy(addIn.thisAddInGlobals))
                                {
                                    return;
                                }
                            }
                        }
                        // Only pieces not sent to the API still hold carriage returns to turn into
                        // newlines; the piece is rebuilt with its response as the translation.
                        tal[i].nb_sentence = tal[i].nb_sentence.Replace("\r", "\n");
                        tal[i] = new TextAndLinks(tal[i].nb_sentence, tal[i].type, tal[i].start, tal[i].end, resp);
                    }
                    this.logger.Debug("responce Text:<" + resp + ">");
                    // Only the last piece's response is tested before the pane gets the formatted
                    // pieces.
                    if (resp != null && resp.Length > 0)
                    {
                        this.addIn.thisAddInGlobals.activeOversettPane.invokeNynorskTextFormated(tal);
                    }
                }
                this.addIn.thisAddInGlobals.selectEnabled = true;
            }
            if (this.addIn.thisAddInGlobals.activeOversettPane.getAuto())
            {
                currentrange = range;
                this.cont_links = cont_links;
                glob_tal = tal;
                this.changeText(resultText);
            }
            else
            {
                currentrange = range;
                this.cont_links = cont_links;
                glob_tal = tal;
                resultTxt = resp;
                requestTxt = rangeText;
            }
        }

        /// <summary>
        /// The flag is raised for the whole call and lowered in the outer finally, even when
        /// replacement throws.
        /// </summary>
        public void changeText(String resultText)
        {
            addIn._oversett_called = true;
            try
            {
                if (currentrange != null && currentrange.Text != null)
                {
                    if (appl != null)
                    {
                        appl.ScreenUpdating = false;
                        // The undo label is the first ten characters plus "...": "Hello world!"
                        // gives "Hello worl...", and an empty result gives just "...".
                        appl.UndoRecord.StartCustomRecord(resultText.Substring(0, resultText.Length < 10 ? resultText.Length : 10) + "...");
                    }
                    try
                    {
                        textUtils.replaceSentencesWord(currentrange, requestTxt, resultText, glob_tal, cont_links);

                        if (appl != null)
                        {
                            currentrange.GrammarChecked = true;
                            // Proofing is turned off for the replaced text.
                            currentrange.NoProofing = (int)MsoTriState.msoTrue;
                            // Collapsing the range to its end and selecting it puts the caret
                            // after the new text.
                            currentrange.Start = currentrange.End;
                            currentrange.Select();
                        }
                    }
                    finally
                    {
                        // A failed replacement still ends the undo record and turns drawing back on.
                        if (appl != null)
                        {
                            appl.UndoRecord.EndCustomRecord();
                            appl.ScreenUpdating = true;
                        }
                    }

                    // Reached only when replacement did not throw.
                    addIn.resetSelected();
                }
            }
            finally
            {
                addIn._oversett_called = false;
            }
        }
    }
}

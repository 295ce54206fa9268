/*
 * Sends the open Office document, or one the user picks, to the configured server's translateWord
 * endpoint and opens the returned file as a new unsaved document. Either public entry point first
 * pings the host, then clears a temp folder, builds the URL from host, port and stilmal, and calls
 * UploadAsync. The caller then blocks on the result and writes the returned stream to a
 * time-stamped file. HTTP failures and timeouts are reported through checkStatusCode. Other
 * failures are turned into texts for the shared message box. The Word, Excel and PowerPoint
 * handles passed to the constructor decide appModeExt, which every switch uses to pick the
 * application calls.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MelnoRel.Utils
{
    public class HttpsFileRequest
    {
        MelnoRel.ThisAddInGlobals thisAddInGlobals;
        WebRequestHandler handler = new WebRequestHandler();
        /// <summary>
        /// Replaced by a fresh instance on every UploadAsync call, so this initial instance is
        /// never used to send anything.
        /// </summary>
        HttpClient client = new HttpClient();
        Microsoft.Office.Interop.Word.Application wordApplication;
        Microsoft.Office.Interop.Excel.Application excelApplication;
        Microsoft.Office.Interop.PowerPoint.Application powerApplication;
        ApiProcess apiProcess;

        /// <summary>
        /// Native cursor call used to show the wait cursor while the upload blocks the calling
        /// thread, and to put the default cursor back afterwards.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SetCursor(IntPtr cursorHandle);

        public HttpsFileRequest(MelnoRel.ThisAddInGlobals thisAddInGlobals, Microsoft.Office.Interop.Word.Application wordAppl, Microsoft.Office.Interop.Excel.Application excelAppl, Microsoft.Office.Interop.PowerPoint.Application powerAppl, ApiProcess aprocess)
        {
            this.thisAddInGlobals = thisAddInGlobals;
            wordApplication = wordAppl;
            excelApplication = excelAppl;
            powerApplication = powerAppl;
            apiProcess = aprocess;
            // When several applications are passed, the later checks overwrite the earlier ones,
            // so PowerPoint wins over Excel and Excel over Word. When all three are null,
            // appModeExt stays null and no switch case matches.
            if (wordAppl != null) appModeExt = ".docx";
            if (excelAppl != null) appModeExt = ".xlsx";
            if (powerAppl != null) appModeExt = ".pptx";
        }
        /// <summary>
        /// Extension for temp and result files; it also selects the Office branch in each switch.
        /// </summary>
        private string appModeExt;

        /// <summary>
        /// Returns the path of a fixed subfolder under the user temp path, creating it if needed
        /// and deleting every file directly inside it. Subfolders are not touched. Any failure,
        /// such as a locked file, is swallowed and the path is still returned, so leftover files
        /// may remain. Because each upload calls this, the result file from the previous run is
        /// deleted on the next run.
        /// </summary>
        private string createTmpFolder()
        {
            string tmpDir = Path.GetTempPath() +  "NynorobotTemp" + '\\';
            try
            {
                Directory.CreateDirectory(tmpDir);
                foreach (string file in Directory.GetFiles(tmpDir))
                {
                    File.Delete(file);
                }
            }
            catch (Exception e) { }

            return tmpDir;
        }
        /// <summary>
        /// Uploads the active document: saves a temp copy, closes the document, uploads the copy,
        /// reopens the original and opens the result as a new unsaved document. Returns false on a
        /// connection abort, a save failure, an empty result or an exception. The filename argument
        /// is not written here.
        /// </summary>
        public bool SelectDocFileCurrent(string stilmal, string mode, ref string filename)
        {
            // Aborts only when the ping fails and the no-connection dialog is actually shown.
            // showNoResponseFromApy returns false within two minutes of its last showing, so in
            // that window the method goes on and the upload itself fails later.
            if (!CheckForInternetConnection() && Util.showNoResponseFromApy(thisAddInGlobals))
            {
                return false;
            }

            string filenameOrig = string.Empty;
            try
            {
                // The original path is captured before the document is closed below so it can be
                // reopened afterwards. With no active document the error is logged and
                // filenameOrig stays empty.
                switch (appModeExt)
                {
                    case ".docx":
                        filenameOrig = wordApplication.ActiveDocument.FullName;
                        break;
                    case ".xlsx":
                        filenameOrig = excelApplication.ActiveWorkbook.FullName;
                        break;
                    case ".pptx":
                        filenameOrig = powerApplication.ActivePresentation.FullName;
                        break;

                }


            }
            catch (Exception e)
            {
                thisAddInGlobals.logger.Error("No active document!");
            }
            string port = "";
            string tmpFolder = createTmpFolder();
            // A port of "-1" means none is appended. With port 8080 the URL becomes host +
            // ":8080/translateWord?stilmal=" + stilmal; stilmal is appended as is, without
            // encoding.
            if (thisAddInGlobals.configStatic.configDataStatic.port != "-1") port = ":" + thisAddInGlobals.configStatic.configDataStatic.port;
            string url = thisAddInGlobals.configStatic.configDataStatic.host + port + "/translateWord?stilmal=" + stilmal;

            // A GUID name keeps the uploaded copy from clashing with anything else in the temp
            // folder.
            string filenameTmp = tmpFolder + Guid.NewGuid() + appModeExt;
            // Spaces in stilmal become underscores. For example, stilmal "A B" in Word mode gives
            // tmpFolder + "A_B_" + a MM-dd-yyyy_HHmmss stamp + ".docx".
            string filenameDest = tmpFolder + stilmal.Replace(' ', '_') + "_" + DateTime.Now.ToString("MM-dd-yyyy_HHmmss") + appModeExt;


            SetCursor(Cursors.WaitCursor.Handle);
            try
            {
                //save the locaal files first
                switch (appModeExt)
                {
                    case ".docx":
                        // SaveAs makes the temp copy the active document, and closing it means
                        // Office no longer holds that file while UploadAsync reads it. The user's
                        // original is reopened from filenameOrig once the upload finishes.
                        wordApplication.ActiveDocument.SaveAs(filenameTmp);
                        wordApplication.ActiveDocument.Close(Type.Missing, Type.Missing, Type.Missing);
                        break;
                    case ".xlsx":
                        // xlNoChange keeps the workbook's current access mode for the saved copy.
                        excelApplication.ActiveWorkbook.SaveAs(filenameTmp, AccessMode: XlSaveAsAccessMode.xlNoChange);
                        excelApplication.ActiveWorkbook.Close();
                        break;
                    case ".pptx":
                        powerApplication.ActivePresentation.SaveAs(filenameTmp);
                        powerApplication.ActivePresentation.Close();
                        break;

                }
            }
            catch (Exception exception)
            {
                string errText;
                // Two specific HResult values are mapped to the in-use and illegal-name texts;
                // only the illegal-name case is logged, with the temp path added. Otherwise the
                // inner exception message is used if there is one, and the must-be-saved text if
                // not.
                if (exception.HResult == -2146233088)
                {
                    errText = thisAddInGlobals.settings.settingsData.txtFileIsInUseError;
                }
                else if (exception.HResult == -2146233067)
                {
                    errText = thisAddInGlobals.settings.settingsData.txtFileNameIsIllegalError + "\n" + filenameTmp;
                    thisAddInGlobals.logger.Error(errText);
                }
                else if (exception.InnerException != null)
                {
                    errText = exception.InnerException.Message;
                }
                else
                {
                    errText = thisAddInGlobals.settings.settingsData.txtFileMustBeSavedText;
                }
                // The cursor is reset before the modal dialog so it does not stay a wait cursor
                // while the user reads the message.
                SetCursor(Cursors.Default.Handle);
                this.thisAddInGlobals.mbox.setGenneralTexts(errText);
                this.thisAddInGlobals.mbox.ShowDialog();

                return false;
            }

            try
            {
                // Blocks on Result. The awaits inside UploadAsync use ConfigureAwait(false), so
                // their continuations do not need this thread to be free. A null result means
                // UploadAsync already reported or logged the failure.
                Task<Stream> upload = UploadAsync(url, filenameTmp);

                if (upload.Result != null)
                {
                    //Write result and save

                    Stream fileStream = File.Create(filenameDest);
                    // The whole response is copied into filenameDest, and the file is closed
                    // before Office opens it.
                    upload.Result.CopyTo(fileStream);
                    fileStream.Close();

                    switch (appModeExt)
                    {
                        case ".docx":
                            //Open the returned results files                    
                            wordApplication.Documents.Open(filenameOrig);
                            // Documents.Add creates a new untitled document based on the result
                            // file, so the temp file is not edited in place. Saved = false makes
                            // Word prompt to save when the document is closed.
                            wordApplication.Documents.Add(filenameDest).Saved = false;
                            break;
                        case ".xlsx":
                            excelApplication.Workbooks.Open(filenameOrig);
                            // Workbooks.Add likewise opens the result as a new workbook based on
                            // the file, marked unsaved.
                            excelApplication.Workbooks.Add(filenameDest).Saved = false;

                            break;
                        case ".pptx":
                            // The tri-states are ReadOnly, Untitled and WithWindow: the original
                            // opens editable and with its own name. The result opens as an
                            // untitled copy and is marked unsaved.
                            powerApplication.Presentations.Open(filenameOrig, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
                            powerApplication.Presentations.Open(filenameDest, MsoTriState.msoFalse, MsoTriState.msoTrue, MsoTriState.msoTrue).Saved = MsoTriState.msoFalse;
                            break;

                    }
                }
                else
                {
                    // Nothing came back: the document closed for the upload is opened again.
                    switch (appModeExt)
                    {
                        case ".docx":
                            wordApplication.Documents.Open(filenameOrig);
                            break;
                        case ".xlsx":
                            excelApplication.Workbooks.Open(filenameOrig);
                            break;
                        case ".pptx":
                            powerApplication.Presentations.Open(filenameOrig, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
                            break;
                    }
                    return false;
                }
            }
            catch (Exception exception)
            {
                // The in-use HResult gets its own text; any other failure shows the inner
                // exception message if there is one, otherwise the exception's own message. This
                // covers errors rethrown by Result, since they are wrapped in an
                // AggregateException.
                string errText;
                if (exception.HResult == -2146233088)
                {
                    errText = thisAddInGlobals.settings.settingsData.txtFileIsInUseError;
                }
                else
                {
                    errText = exception.InnerException != null ? exception.InnerException.Message : exception.Message;
                }
                SetCursor(Cursors.Default.Handle);
                this.thisAddInGlobals.mbox.setGenneralTexts(errText);
                this.thisAddInGlobals.mbox.ShowDialog();
                return false;
            }


            SetCursor(Cursors.Default.Handle);
            return true;
        }

        /// <summary>
        /// Pings only the host part of the configured URI, with a 32-byte buffer and a one-second
        /// timeout. It is true only on an ICMP success reply. An unparsable host or a ping error is
        /// logged as a warning and gives false.
        /// </summary>
        private bool CheckForInternetConnection()
        {
            try
            {
                using (System.Net.NetworkInformation.Ping myPing = new System.Net.NetworkInformation.Ping())
                {
                    String host = new Uri(thisAddInGlobals.configStatic.configDataStatic.host).Host;
                    byte[] buffer = new byte[32];
                    int timeout = 1000;
                    PingOptions pingOptions = new PingOptions();
                    PingReply reply = myPing.Send(host, timeout, buffer, pingOptions);
                    return (reply.Status == IPStatus.Success);
                }
            }
            catch (Exception ex)
            {
                this.thisAddInGlobals.logger.Warning("NO internet connection!");
                return false;
            }
        }



        /// <summary>
        /// Same upload flow, but for a file the user picks in a dialog, which is never closed or
        /// saved first. The picked file is reopened beside the result. Returns false if the dialog
        /// is cancelled, the connection check aborts, the result is null or an exception occurs.
        /// </summary>
        public bool SelectDocFile(string stilmal, string mode, ref string filename)
        {
            bool retval = true;
            if (!CheckForInternetConnection() && Util.showNoResponseFromApy(thisAddInGlobals))
            {
                return false;
            }
            string port = "";
            string tmpFolder = createTmpFolder();
            if (thisAddInGlobals.configStatic.configDataStatic.port != "-1") port = ":" + thisAddInGlobals.configStatic.configDataStatic.port;
            string url = thisAddInGlobals.configStatic.configDataStatic.host + port + "/translateWord?stilmal=" + stilmal;

            string filenameDest;
            Task<Stream> upload;
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                // The pattern after "|" is "*" plus the extension, so in Excel mode the dialog
                // lists only *.xlsx files.
                fileDialog.Filter = this.appModeExt + "files (*." + this.appModeExt + ")|*" + this.appModeExt;
                fileDialog.FilterIndex = 1;
                fileDialog.RestoreDirectory = true;
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    filenameDest = tmpFolder + stilmal.Replace(' ', '_') + "_" + DateTime.Now.ToString("MM-dd-yyyy_HHmmss") + appModeExt;
                    // The ref argument receives the destination path before the upload, so the
                    // caller gets it even when the upload then fails.
                    filename = filenameDest;
                    SetCursor(Cursors.WaitCursor.Handle);

                    try
                    {

                        // Blocks on the upload in the same way as SelectDocFileCurrent. Here the
                        // source is the picked file rather than a temp copy.
                        upload = UploadAsync(url, fileDialog.FileName);
                        if (upload.Result != null)
                        {
                            using (Stream fileStream = File.Create(filenameDest))
                            {
                                upload.Result.CopyTo(fileStream);
                            }

                            switch (appModeExt)
                            {
                                case ".docx":
                                    //Open the returned results files                    
                                    wordApplication.Documents.Open(fileDialog.FileName);
                                    // The picked file is opened, and the result becomes a new
                                    // unsaved document based on the downloaded file.
                                    wordApplication.Documents.Add(filenameDest).Saved = false;
                                    break;
                                case ".xlsx":
                                    excelApplication.Workbooks.Open(fileDialog.FileName);
                                    excelApplication.Workbooks.Add(filenameDest).Saved = false;

                                    break;
                                case ".pptx":
                                    powerApplication.Presentations.Open(fileDialog.FileName, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
                                    powerApplication.Presentations.Open(filenameDest, MsoTriState.msoFalse, MsoTriState.msoTrue, MsoTriState.msoTrue).Saved = MsoTriState.msoFalse;
                                    break;

                            }
                            retval = true;
                        }
                        else
                        {
                            retval = false;
                        }

                    }
                    catch (Exception exception)
                    {
                        // Same message choice as the second catch in SelectDocFileCurrent, but the
                        // cursor is reset only after the dialog closes.
                        if (exception.HResult == -2146233088)
                        {
                            string errText = thisAddInGlobals.settings.settingsData.txtFileIsInUseError;
                            this.thisAddInGlobals.mbox.setGenneralTexts(errText);
                            this.thisAddInGlobals.mbox.ShowDialog();
                            retval = false;
                        }
                        else
                        {
                            string errText2 = exception.InnerException != null ? exception.InnerException.Message : exception.Message;
                            this.thisAddInGlobals.mbox.setGenneralTexts(errText2);
                            this.thisAddInGlobals.mbox.ShowDialog();
                            retval = false;
                        }
                    }
                    SetCursor(Cursors.Default.Handle);
                    return retval;
                }
            }
            // Reached only when the dialog is not confirmed with OK.
            return false;
        }

        /// <summary>
        /// Posts the file as a multipart form and returns the response body stream, or null after a
        /// non-success status, a timeout or a general exception. Every await uses
        /// ConfigureAwait(false) because both callers block on Result.
        /// </summary>
        private async Task<Stream> UploadAsync(string url, string filename)
        {

            // This sets TLS 1.2 for the whole process's ServicePointManager, not just this
            // request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            handler.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            // The file is opened read-only with FileShare.Read, so other readers are allowed while
            // it is sent.
            HttpContent streamContent = new StreamContent(File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read));
            HttpResponseMessage response = null;
            client = new HttpClient();
            MultipartFormDataContent form = new MultipartFormDataContent();
            // The timeout is read from config in seconds. HttpClient rejects a value of zero or
            // less, and that exception faults the task, so the caller sees it from Result.
            client.Timeout = new TimeSpan(0, 0, thisAddInGlobals.configStatic.configDataStatic.timeout);
            // Create a cancellation token source.
            CancellationTokenSource cts = new CancellationTokenSource();

            try
            {
                // Add the uploaded file
                form.Add(streamContent, "file", Path.GetFileNameWithoutExtension(filename));
                // When the apikey flag is set, the request carries JSON Accept plus x-user and
                // x-api-key headers taken from configStatic. Otherwise a plain POST is sent
                // without them.
                if (thisAddInGlobals.configStatic.configDataStatic.apikey)
                {
                    var httprequest = new HttpRequestMessage
                    {
                        Method = HttpMethod.Post,
                        RequestUri = new Uri(url),
                        Headers = {
                            { HttpRequestHeader.Accept.ToString(), "application/json" },
                            { "x-user",  thisAddInGlobals.configStatic.apikeyUser},
                            { "x-api-key",  thisAddInGlobals.configStatic.apikeyVal}
                        },
                        Content = form
                    };
                    response = await client.SendAsync(httprequest).ConfigureAwait(false);
                }
                else
                {
                    response = await client.PostAsync(url, form).ConfigureAwait(false);
                }



                // A non-success status is reported by checkStatusCode, and null tells the caller
                // that nothing came back.
                if (!response.IsSuccessStatusCode)
                {
                    this.checkStatusCode(thisAddInGlobals.configStatic.configDataStatic.host, thisAddInGlobals.settings.settingsData, response, null);
                    return null;
                }

            }
            catch (WebException webException)
            {
                thisAddInGlobals.logger.Error(string.Format("WebException: Message{0}\n Inner:{1}", webException.Message, webException.InnerException));
            }
            catch (TaskCanceledException e)
            {
                // cts is never passed to the request, so a caught cancellation never carries its
                // token. Every TaskCanceledException here is therefore reported as the configured
                // timeout text.
                if (e.CancellationToken != cts.Token)
                {
                    this.checkStatusCode(thisAddInGlobals.configStatic.configDataStatic.host, thisAddInGlobals.settings.settingsData, null, thisAddInGlobals.settings.settingsData.webReqFeilTextTimeout);

                    return null;
                }
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged; the caller gets null and shows no dialog of
                // its own.
                thisAddInGlobals.logger.Error(string.Format("Exception: Message{0}\n Inner:{1}", ex.Message, ex.InnerException));
                return null;
            }

            // The caller copies the body stream to the destination file.
            var stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            return stream;

        }

        /// <summary>
        /// With no response, shows the given errtext in a new MsgBoxz. A 403 shows webReqFeilText
        /// formatted with the quoted reason phrase as {0} and the host as {1}. Any other status is
        /// only logged. Each call builds its own MsgBoxz instead of using the shared mbox.
        /// </summary>
        private void checkStatusCode(string host, Data.SettingsData settingsData, HttpResponseMessage response, string errtext)
        {
            if (response == null)
            {
                Ribbon.MsgBoxz m2 = new Ribbon.MsgBoxz(settingsData);
                m2.setTexts(settingsData.webReqFeilGrp, errtext, settingsData.webReqFeilHead, false, null);
                m2.ShowDialog();
                return;
            }
            if (response.StatusCode == HttpStatusCode.Forbidden)
            {
                string txt = string.Format(settingsData.webReqFeilText, "'" + response.ReasonPhrase + "'", host);
                Ribbon.MsgBoxz m = new Ribbon.MsgBoxz(settingsData);
                m.setTexts(settingsData.webReqFeilGrp, txt, settingsData.webReqFeilHead, false, null);
                m.ShowDialog();
                return;
            }

            thisAddInGlobals.logger.Error(string.Format("Error: ReasonPhrase:{0},  StatusCode:{1}\nContent:{2}", response.ReasonPhrase, response.StatusCode, response.Content));




        }
    }
}

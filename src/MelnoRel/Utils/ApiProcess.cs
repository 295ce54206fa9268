/*
 * Sends text for translation and tracks whether the host can be reached. TranslateRequestNNAsync
 * builds a TranslateRequest from the static configuration and hands it to
 * HttpsWebRequest.NDApyRequest, which fills respJson. The shared hostIsUp flag decides whether a
 * ping runs first. An exception marks the host down, so the next call pings again. When the host
 * is down, the call can show a connection dialog and then return an empty respJson.
 */
using MelnoRel.Data;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MelnoRel.Utils {
    public class ApiProcess {
        public HttpsWebRequest webReq;
        public string host { get; set; }
        public int hostport { get; set; }
        public bool hostUp { get; set; }
        public bool hostUpErrDialogShow { get; set; } = true;
        private ThisAddInGlobals thisAddInGlobals { set; get; }

        public void setOversettPaneControl_Visible(bool visible) {
            thisAddInGlobals.oversettPaneControl_Visible = visible;
        }

        public ApiProcess(string host, int hostport, bool hostUp, bool hostUpErrDialogShow
                       , HttpsWebRequest webReq, ThisAddInGlobals thisAddInGlobals) {
            this.thisAddInGlobals = thisAddInGlobals;
            this.host = host;
            this.hostport = hostport;
            this.hostUp = hostUp;
            this.hostUpErrDialogShow = hostUpErrDialogShow;
            this.webReq = webReq;
        }

        /// <summary>
        /// Returns the request with respJson set to the translated text, null after a service
        /// error, or an empty string when the host is down. Asterisks in the text become U+FF0A
        /// (fullwidth asterisk), so the only plain '*' that reaches the service is the one
        /// NDApyRequest appends.
        /// </summary>
        public async Task<TranslateRequest> TranslateRequestNNAsync(string requestText) {
            // The ping runs only after an earlier call has marked the host down. The result
            // updates both the shared hostIsUp flag and the local hostUp copy.
            if (!thisAddInGlobals.hostIsUp) {
                thisAddInGlobals.hostIsUp = hostUp = CheckForInternetConnection();
            }
            //Siste store * er ikke et jokertegn
            var requestTxt = requestText.Replace("*", "\uFF0A");
            var trReq = new TranslateRequest {
                spraakmaal = thisAddInGlobals.configStatic.configDataStatic.currentspraakmaal,
                host = thisAddInGlobals.configStatic.configDataStatic.host,
                port = thisAddInGlobals.configStatic.configDataStatic.port,
                text = requestTxt
            };

            if (thisAddInGlobals.hostIsUp) {
                try {
                    await webReq.NDApyRequest(trReq, thisAddInGlobals.configStatic, thisAddInGlobals.settings.settingsData);
                }
                catch (Exception e) {
                    // The exception is logged and the host marked down, so the next request checks
                    // it again; respJson keeps whatever NDApyRequest set, possibly nothing.
                    thisAddInGlobals.logger.Error("TranslateRequestNNAsync" + e.Message);
                    thisAddInGlobals.hostIsUp = hostUp = false;
                }
                // The request is returned even after an exception, with respJson left as
                // NDApyRequest set it.
                return trReq;
            }
            // After the dialog closes, a second ping decides whether the dialog may appear on a
            // later failure. If that ping fails, later calls stay silent.
            if (hostUpErrDialogShow) {
                var text = String.Format(thisAddInGlobals.settings.settingsData.txtIngenForbindelseText, trReq.host);
                thisAddInGlobals.mbox.setTexts(thisAddInGlobals.settings.settingsData.txtIngenForbindelseGrpText
                                   , text
                                   , thisAddInGlobals.settings.settingsData.txtIngenForbindelseHead);
                thisAddInGlobals.mbox.ShowDialog();
                thisAddInGlobals.mbox.Visible = false;
                hostUpErrDialogShow = CheckForInternetConnection();
            }
            // An empty string marks the host-down case, which keeps it apart from the null that
            // NDApyRequest sets for a service error.
            trReq.respJson = "";
            return trReq;
        }

        public bool CheckForInternetConnection() {
            var hostForPing = thisAddInGlobals.configStatic.configDataStatic.host;
            var ind = hostForPing.IndexOf("//");
            if (ind > 0)
                hostForPing = hostForPing.Substring(ind + 2);

            try {
                using (var ping = new System.Net.NetworkInformation.Ping()) {
                    var buffer = new byte[32];
                    var timeout = 1000;
                    var pingOptions = new System.Net.NetworkInformation.PingOptions();
                    var reply = ping.Send(hostForPing, timeout, buffer, pingOptions);
                    return reply.Status == System.Net.NetworkInformation.IPStatus.Success;
                }
            }
            catch (Exception) {
                return false;
            }
        }
    }
}

/*
 * Calls the host's /translateText endpoint in one of three ways, chosen by flags in the static
 * configuration: a licence key in a GET query, user and key headers on a POST, or a plain GET. A
 * reply holding responseData puts the translated text into trReq.respJson. Any other reply is read
 * as a ResponseStatus, logged, and leaves respJson null; a 403 code also shows a dialog.
 * HttpRequestException and JsonException are logged and swallowed. Other exceptions reach the
 * caller, where ApiProcess catches them.
 */
using MelnoRel.Data;
using MelnoRel.Ribbon;
using Newtonsoft.Json;
using Serilog;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Net = System.Net;

namespace MelnoRel.Utils {
    public class HttpsWebRequest {
        private ILogger _logger { get; set; }
        private static WebRequestHandler handler = new WebRequestHandler();
        /// <summary>
        /// One static HttpClient serves every instance and every call.
        /// </summary>
        private static HttpClient client = new HttpClient();

        public HttpsWebRequest(ILogger logger) {
            _logger = logger;
        }

        /// <summary>
        /// trReq.text must not be null. licensekey is checked before apikey, so when both flags are
        /// set the licence-key GET is used.
        /// </summary>
        public async Task NDApyRequest(TranslateRequest trReq, ConfigStatic configStatic, SettingsData settingsData) {
            // This sets the TLS protocol for the whole process's ServicePointManager, not only for
            // this request, and it runs again on every call.
            Net.ServicePointManager.SecurityProtocol = Net.SecurityProtocolType.Tls12;
            try {
                string GETUrl = null;
                // Each CR becomes LF, so "a\r\nb" is sent as "a\n\nb".
                trReq.text = trReq.text.Replace('\r', '\n');
                var port = "";
                if (trReq.port != "-1")
                    port = ":" + trReq.port;
                HttpResponseMessage httpResponseMessage;
                if (configStatic.configDataStatic.licensekey) {
                    // The URL-encoded text is followed by "%0A*", an encoded newline plus an
                    // asterisk. "Hei" is sent as "q=Hei%0A*".
                    GETUrl = trReq.host + port + "/translateText?key=" + configStatic.licensekey + "&stilmal="
                        + trReq.spraakmaal + "&q=" + Net.WebUtility.UrlEncode(trReq.text) + "%0A*";
                    httpResponseMessage = await client.GetAsync(GETUrl).ConfigureAwait(false);
                }
                else if (configStatic.configDataStatic.apikey) {
                    // The POST carries everything in the query string and has no body. Only the
                    // credentials travel in headers.
                    var requestMessage = new HttpRequestMessage {
                        Method = HttpMethod.Post,
                        RequestUri = new Uri(trReq.host + port + "/translateText?stilmal="
                        + trReq.spraakmaal + "&q=" + Net.WebUtility.UrlEncode(trReq.text) + "%0A*"),
                    };
                    requestMessage.Headers.Add(Net.HttpRequestHeader.Accept.ToString(), "application/json");
                    requestMessage.Headers.Add("x-user", configStatic.apikeyUser);
                    requestMessage.Headers.Add("x-api-key", configStatic.apikeyVal);
                    httpResponseMessage = await client.SendAsync(requestMessage);
                }
                else {
                    GETUrl = trReq.host + port + "/translateText?stilmal="
                        + trReq.spraakmaal + "&q=" + Net.WebUtility.UrlEncode(trReq.text) + "%0A*";
                    httpResponseMessage = await client.GetAsync(GETUrl).ConfigureAwait(false);
                }
                // The body is decoded as UTF-8 whatever charset the response declares.
                var contents = await httpResponseMessage.Content.ReadAsByteArrayAsync();
                string responseData = Encoding.UTF8.GetString(contents, 0, contents.Length);
                var apyTranslated = JsonConvert.DeserializeObject<ApyTranslated>(responseData);
                // A missing responseData means an error body, which is read again as a
                // ResponseStatus; an empty body gives an empty one.
                if (apyTranslated?.responseData is null) {

                    var responseStatus = JsonConvert.DeserializeObject<ResponseStatus>(responseData) ?? new ResponseStatus();
                    _logger.Error("NDApyRequest Error:" + "\n\tmessage:" + responseStatus.message
                        + "\n\tcode:" + responseStatus.code);
                    _logger.Error("\tstatus:" + responseStatus.status
                        + "\n\texplanation:" + responseStatus.explanation);

                    checkStatusCode(trReq, settingsData, responseStatus);

                    // Null marks a service error, which keeps it apart from the empty string
                    // ApiProcess uses when the host is down.
                    trReq.respJson = null;

                    return;
                }
                _logger.Debug("translatedText:" + apyTranslated.responseData.translatedText);
                trReq.respJson = apyTranslated.responseData.translatedText;

            }
            catch (HttpRequestException httpe) {
                // respJson keeps its previous value after either caught exception.
                _logger.Error("NDApyRequest exception:\nError: Message :{0} ", httpe.Message);
            }
            catch (JsonException jsone) {
                // A body that is not JSON, such as a gateway's error page, is a service error.
                _logger.Error("NDApyRequest exception:\nError: Message :{0} ", jsone.Message);
            }
        }

        /// <summary>
        /// Acts only when the code inside the JSON body is 403; other codes are only logged by the
        /// caller. The server message is quoted into the text, and a new dialog is shown modally.
        /// </summary>
        private static void checkStatusCode(TranslateRequest trReq, SettingsData settingsData, ResponseStatus responseStatus) {
            if (responseStatus.code == (int)Net.HttpStatusCode.Forbidden) {
                string txt = string.Format(settingsData.webReqFeilText
                           , "'" + responseStatus.message + "'", trReq.host);

                var mbox = new MelnoRel.Ribbon.MsgBoxz(settingsData);
                mbox.setTexts(settingsData.webReqFeilGrp, txt, settingsData.webReqFeilHead);
                mbox.ShowDialog();
            }
        }
    }
}

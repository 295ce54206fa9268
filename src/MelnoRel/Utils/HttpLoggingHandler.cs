/*
 * An HTTP message handler that logs each request and its response at Debug level through the
 * shared logger, then returns the response unchanged. It needs an inner handler to forward to, as
 * any DelegatingHandler does.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Serilog;

namespace MelnoRel.Utils {
    public class HttpLoggingHandler : DelegatingHandler {
        private ThisAddInGlobals thisAddInGlobals { get; set; }

        public HttpLoggingHandler(ThisAddInGlobals thisAddInGlobals) {
            this.thisAddInGlobals = thisAddInGlobals;
        }

        protected override async Task<HttpResponseMessage>
            SendAsync(HttpRequestMessage request,
                      CancellationToken cancellationToken) {
            thisAddInGlobals.logger.Debug("Request:");
            // GetLeftPart(UriPartial.Path) drops the query string, so query parameters such as a
            // key are not written to the log.
            thisAddInGlobals.logger.Debug(request.Method + " " + request.RequestUri?.GetLeftPart(UriPartial.Path));
            if (request.Content != null) {
                thisAddInGlobals.logger.Debug(await request.Content.ReadAsStringAsync());
            }
            // The request body is read before it is forwarded, and the response body after it
            // arrives. Both are logged as text.
            var response = await base.SendAsync(request, cancellationToken);
            thisAddInGlobals.logger.Debug("Response:");
            thisAddInGlobals.logger.Debug(response.ToString());
            if (response.Content != null) {
                thisAddInGlobals.logger.Debug(await response.Content.ReadAsStringAsync());
            }
            return response;
        }
    }
}

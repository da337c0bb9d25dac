/*
 * Sits in an HttpClient handler chain and writes each request and its response to Logger at debug
 * level. Each entry has the message summary from ToString, then the body as text when there is
 * content, then a blank line as a separator. The request is logged in full before it is passed to
 * the inner handler.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace WeighbridgeModule.Utils
{
    /// <summary>
    /// An HTTP handler that logs requests and responses.
    /// </summary>
    public class HttpLoggingHandler : DelegatingHandler
    {
        private static readonly string LogSource = "HttpLoggingHandler";
        /// <summary>
        /// Initializes a new instance of the <see cref="HttpLoggingHandler"/> class.
        /// </summary>
        public HttpLoggingHandler(HttpMessageHandler innerHandler)
            : base(innerHandler)
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            GenLib.Utils.Logger.Debug(LogSource, "Request:");
            GenLib.Utils.Logger.Debug(LogSource, request.ToString());
            if (request.Content != null)
            {
                var content = await request.Content.ReadAsStringAsync();
                GenLib.Utils.Logger.Debug(LogSource, content);
            }
            GenLib.Utils.Logger.Debug(LogSource, string.Empty);

            // An exception or cancellation from the inner handler propagates from here, so a
            // failed call leaves only the request half in the log.
            HttpResponseMessage response = await base.SendAsync(request, cancellationToken);

            GenLib.Utils.Logger.Debug(LogSource, "Response:");
            GenLib.Utils.Logger.Debug(LogSource, response.ToString());
            if (response.Content != null)
            {
                var content = await response.Content.ReadAsStringAsync();
                GenLib.Utils.Logger.Debug(LogSource, content);
            }
            GenLib.Utils.Logger.Debug(LogSource, string.Empty);

            return response;
        }
    }
}

/*
 * Holds a few HTTP header names and string keys for named HTTP clients.
 */
namespace BaseRazorClassLibrary.Constants
{
    public static class HttpConstants
    {
        /// <summary>
        /// Header names are case-insensitive under HTTP, so this matches any casing of the header
        /// on the wire.
        /// </summary>
        public const string CorrelationIdHeaderName = "X-Correlation-Id";

        /// <summary>
        /// Client-name keys: whatever registers a client and whatever resolves it by name must use
        /// the identical string.
        /// </summary>
        public const string CloudCockpitAPIAuthenticatedClient = "CloudCockpitAPIAuthenticatedClient";
        public const string CloudCockpitAPIUnauthenticatedClient = "CloudCockpitAPIUnauthenticatedClient";
        public const string CloudCockpitAPIAuthenticatedNoErrorHandlingClient = "CloudCockpitAPIAuthenticatedNoErrorHandlingClient";
        public const string CloudCockpitAPITelemetryAuthenticatedClient = "CloudCockpitAPITelemetryAuthenticatedClient";
        public const string ExternalFilesClient = "ExternalFilesClient";
        /// <summary>
        /// Header name for a continuation token, kept among the client keys but used as a header.
        /// </summary>
        public const string ContinuationTokenHeaderName = "X-ContinuationToken";
    }
}

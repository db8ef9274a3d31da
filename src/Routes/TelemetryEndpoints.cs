/*
 * Holds telemetry API paths built by interpolating Base, so Logs becomes '/v1/telemetry/logs' and
 * follows any change to Base.
 */
namespace BaseRazorClassLibrary.Routes
{
    public static class TelemetryEndpoints
    {
        public const string Base = "/v1/telemetry";
        public const string Logs = $"{Base}/logs";
        public const string BusinessMetrics = $"{Base}/businessMetrics";
        public const string PageViews = $"{Base}/pageViews";
        public const string Exceptions = $"{Base}/exceptions";
    }
}

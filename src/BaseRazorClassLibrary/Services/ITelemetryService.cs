/*
 * Sends telemetry (business metrics with string properties, page views, log messages and
 * exceptions), each returning the HTTP response. Logs default to Information severity and
 * exceptions to Error.
 */
using BaseRazorClassLibrary.Enums;
using System.Net.Http;

namespace BaseRazorClassLibrary.Services;

public interface ITelemetryService
{
    Task<HttpResponseMessage> TrackBusinessMetric(string businessMetricName, Dictionary<string, string> customProperties);
    Task<HttpResponseMessage> TrackPageView();
    Task<HttpResponseMessage> TrackLog(string message, LogEventLevel severityLevel = LogEventLevel.Information);
    Task<HttpResponseMessage> TrackException(string message, Exception exception, LogEventLevel severityLevel = LogEventLevel.Error);
}

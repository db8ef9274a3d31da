/*
 * Sends four kinds of telemetry (business metrics, page views, logs and exceptions) as JSON to
 * fixed relative paths under /v1/telemetry through a dedicated named client. Each record is
 * stamped with the version, environment and application name read from options at construction.
 * Each public method builds its model with a static factory, posts it, and returns the response.
 * Any exception is swallowed and turns into a null result, while a non-success status is returned
 * as is, not thrown. No method accepts a cancellation token.
 */
using System.Net.Http.Json;
using BaseRazorClassLibrary.Enums;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Options;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Options;

namespace BaseRazorClassLibrary.Services;

public class TelemetryService : ITelemetryService
{
    private readonly IHttpClientFactory _clientFactory;
    private readonly TelemetryBasePropertiesOptions _telemetryBasePropertiesOptions;
    private readonly NavigationManager _navigationManager;
    
    public TelemetryService(IOptions<TelemetryBasePropertiesOptions> telemetryBasePropertiesOptions, IHttpClientFactory clientFactory, NavigationManager navigationManager)
    {
        _clientFactory = clientFactory;
        _navigationManager = navigationManager;
        // The options snapshot is taken once here, so later changes to the configured values are
        // not seen by this instance.
        _telemetryBasePropertiesOptions = telemetryBasePropertiesOptions.Value;
    }
    
    /// <inheritdoc />
    public async Task<HttpResponseMessage?> TrackBusinessMetric(string businessMetricName, Dictionary<string, string> customProperties)
    {
        // Stays null if anything in the try block throws, which is how callers tell a failed send
        // from a received response.
        HttpResponseMessage? response = null;
        try
        {
            var businessMetric = BusinessMetricModel.CreateNew(businessMetricName, customProperties, _telemetryBasePropertiesOptions.Version, _telemetryBasePropertiesOptions.Environment, _telemetryBasePropertiesOptions.ApplicationName);
            // The path is relative, so the named client needs a BaseAddress. Without one, the
            // request throws, and the catch below turns that into a null return.
            response = await _clientFactory.CreateClient("CloudCockpitAPITelemetryAuthenticatedClient")
                .PostAsJsonAsync("/v1/telemetry/businessMetrics", businessMetric);
        }
        catch (Exception)
        {
            // ignored
        }

        return response;
    }

    /// <inheritdoc />
    public async Task<HttpResponseMessage?> TrackPageView()
    {
        HttpResponseMessage? response = null;
        try
        {
            // The current absolute URI is read once, so both the relative path and the full URI
            // describe the same page.
            var uri = _navigationManager.Uri; 
            // ToBaseRelativePath strips the app base, so with a base of /app/ and a page at
            // /app/orders?x=1 the path is orders?x=1. A URI outside the base throws and ends up as
            // a null return.
            var pageViewMetric = PageViewModel.CreateNew(_navigationManager.ToBaseRelativePath(uri), uri, _telemetryBasePropertiesOptions.Version, _telemetryBasePropertiesOptions.Environment, _telemetryBasePropertiesOptions.ApplicationName);
            response = await _clientFactory.CreateClient("CloudCockpitAPITelemetryAuthenticatedClient")
                .PostAsJsonAsync("/v1/telemetry/pageViews", pageViewMetric);
        }
        catch (Exception)
        {
            // ignored
        }

        return response;
    }

    /// <inheritdoc />
    public async Task<HttpResponseMessage?> TrackLog(string message, LogEventLevel severityLevel = LogEventLevel.Information)
    {
        HttpResponseMessage? response = null;
        try
        {
            // The severity defaults to Information when the caller gives none, while
            // TrackException defaults to Error.
            var log = LogModel.CreateNew(message, severityLevel, _telemetryBasePropertiesOptions.Version, _telemetryBasePropertiesOptions.Environment, _telemetryBasePropertiesOptions.ApplicationName);
            response = await _clientFactory.CreateClient("CloudCockpitAPITelemetryAuthenticatedClient")
                .PostAsJsonAsync("/v1/telemetry/logs", log);
        }
        catch (Exception)
        {
            // ignored
        }

        return response;
    }

    /// <inheritdoc />
    public async Task<HttpResponseMessage?> TrackException(string message, Exception exception, LogEventLevel severityLevel = LogEventLevel.Error)
    {
        HttpResponseMessage? response = null;
        try
        {
            // The exception object is handed to ExceptionModel.Create together with the message,
            // so both are posted in one record.
            var log = ExceptionModel.Create(message, exception, severityLevel, _telemetryBasePropertiesOptions.Version, _telemetryBasePropertiesOptions.Environment, _telemetryBasePropertiesOptions.ApplicationName);
            response = await _clientFactory.CreateClient("CloudCockpitAPITelemetryAuthenticatedClient")
                .PostAsJsonAsync("/v1/telemetry/exceptions", log);
        }
        catch (Exception)
        {
            // ignored
        }

        return response;
    }
}

/*
 * Wraps the alerts endpoints of a backend HTTP API. Each method creates a named client from the
 * injected factory, builds a path with an optional query string or JSON body, and then either
 * deserializes the response or returns it to the caller. Settings reads and writes, paged filtered
 * listing, resolution updates, export requests and dashboard counters are independent calls that
 * share no state beyond the factory. Some methods go through HttpClientRequestHelper.ExecuteAsync
 * and others call HttpClient directly, so the status handling that applies depends on the method.
 */
using System.Net.Http.Json;
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Helpers;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Routes;
using BaseRazorClassLibrary.ViewModels.Alerts;
using BaseRazorClassLibrary.ViewModels.Reports;
using Microsoft.AspNetCore.WebUtilities;
using Newtonsoft.Json;

namespace BaseRazorClassLibrary.Services;

public class AlertsService : IAlertsService
{
    private readonly IHttpClientFactory _clientFactory;

    public AlertsService(IHttpClientFactory clientFactory)
    {
        _clientFactory = clientFactory;
    }

    public async Task<AlertSettingsViewModel> GetAlertSettings(CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        // GetFromJsonAsync throws HttpRequestException on a non-success status and can return null
        // when the body is JSON null.
        return await client.GetFromJsonAsync<AlertSettingsViewModel>("/v1/Alerts/alert-settings", cancellationToken);
    }

    public async Task UpdateAlertSettings(AlertSettingsViewModel alertSettings, CancellationToken cancellationToken)
    {
        // This call uses a differently named client from the rest of the class. The response is
        // neither read nor returned.
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedNoErrorHandlingClient");

        var req = new HttpRequestMessage(HttpMethod.Put, "/v1/Alerts/alert-settings")
        {
            Content = JsonContent.Create(alertSettings)
        };

        await HttpClientRequestHelper.ExecuteAsync(client, req, cancellationToken);
    }

    public async Task<PagedCollection<AlertViewModel>> GetAlerts(string entityName, HashSet<AlertSeverity> severities,
        HashSet<AlertStatus> statuses, HashSet<AlertPolicy> policies, int pageNumber, int pageSize,
        SortFilter sortFilter, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        // Paging values are always sent. Every other parameter is added only when it carries a
        // filter.
        IDictionary<string, string> queryParams = new Dictionary<string, string>
        {
            { "pageNumber", pageNumber.ToString() },
            { "pageSize", pageSize.ToString() }
        };

        if (!string.IsNullOrWhiteSpace(entityName))
        {
            queryParams.Add("entityName", entityName);
        }

        // The three sets must be non-null because Count is read directly, and an empty set means
        // no filter. A non-empty set is sent as a JSON array of each member's Name, so two
        // severities become text such as ["A","B"], which AddQueryString then URL-encodes.
        if (severities.Count != 0)
        {
            queryParams.Add("severities", JsonConvert.SerializeObject(severities.Select(x => x.Name)));
        }

        if (statuses.Count != 0)
        {
            queryParams.Add("statuses", JsonConvert.SerializeObject(statuses.Select(x => x.Name)));
        }

        if (policies.Count != 0)
        {
            queryParams.Add("policies", JsonConvert.SerializeObject(policies.Select(x => x.Name)));
        }

        // sortFilter may be null. bool.ToString yields "True" or "False", so page 2 of size 20
        // sorted descending gives
        // ?pageNumber=2&pageSize=20&sortPropertyName=Name&AscendingOrder=False.
        if (sortFilter != null)
        {
            queryParams.Add("sortPropertyName", sortFilter.PropertyName);
            queryParams.Add("AscendingOrder", sortFilter.AscendingOrder.ToString());
        }

        var req = new HttpRequestMessage(HttpMethod.Get, QueryHelpers.AddQueryString("/v1/Alerts",
            queryParams));

        var res = await HttpClientRequestHelper.ExecuteAsync(client, req, cancellationToken);

        // The body is deserialized only from the response that ExecuteAsync hands back.
        return await res.Content.ReadFromJsonAsync<PagedCollection<AlertViewModel>>(cancellationToken);
    }

    public async Task<HttpResponseMessage> UpdateAlertResolution(Guid alertId, AlertResolution resolution,
        CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        // The PATCH body is just the resolution's Name serialized as a JSON string. The raw
        // response is returned so the caller can inspect its status.
        return await client.PatchAsJsonAsync(AlertsEndpoints.AlertById(alertId), resolution.Name, cancellationToken);
    }

    public async Task<HttpResponseMessage> RequestAlertExport(string entityName, SortFilter sortFilter,
        HashSet<AlertSeverity> severities, HashSet<AlertStatus> statuses, HashSet<AlertPolicy> policies,
        CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        // The parameters are serialized with Newtonsoft rather than System.Text.Json and sent as
        // UTF-8 application/json. A blank entityName becomes null, and a null sortFilter gives a
        // null property name with AscendingOrder false. Each set is spread into the model's
        // collections, so none of the sets may be null.
        var req = new HttpRequestMessage(HttpMethod.Post, "/v1/Alerts/export")
        {
            Content = new StringContent(JsonConvert.SerializeObject(new AlertsReportParametersViewModel
            {
                EntityName = !string.IsNullOrWhiteSpace(entityName) ? entityName : null,
                SortPropertyName = sortFilter?.PropertyName,
                AscendingOrder = sortFilter != null ? sortFilter.AscendingOrder : false,
                AlertSeverities = [.. severities],
                AlertStatuses = [.. statuses],
                AlertPolicies = [.. policies]
            }), System.Text.Encoding.UTF8, "application/json")
        };

        // The response is returned unread, which leaves the export result to the caller.
        return await HttpClientRequestHelper.ExecuteAsync(client, req, cancellationToken);
    }

    public async Task<int> GetUnresolvedAlertsCount(CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        // The response body must be a bare JSON number.
        return await client.GetFromJsonAsync<int>("/v1/Alerts/unresolved-alert-count", cancellationToken);
    }

    public async Task<int> GetLastSevenDaysAlertsCount(CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        return await client.GetFromJsonAsync<int>("/v1/Alerts/last-seven-days-alert-count", cancellationToken);
    }

    public async Task<List<AlertsBySeverityCountViewModel>> GetAlertsBySeverityCount(CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        var req = new HttpRequestMessage(HttpMethod.Get, "/v1/Alerts/count-by-severity");

        var res = await HttpClientRequestHelper.ExecuteAsync(client, req, cancellationToken);

        return await res.Content.ReadFromJsonAsync<List<AlertsBySeverityCountViewModel>>(cancellationToken);
    }
}

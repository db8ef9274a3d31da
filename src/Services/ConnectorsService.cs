/*
 * Reads connectors from the backend, either the full list or one connector by its byte id. Each
 * request goes through HttpClientRequestHelper.ExecuteAsync, and the response body is deserialized
 * from JSON.
 */
using System.Net.Http.Json;
using BaseRazorClassLibrary.Helpers;
using BaseRazorClassLibrary.Models.Connectors;
using BaseRazorClassLibrary.Routes;

namespace BaseRazorClassLibrary.Services;

public class ConnectorsService : IConnectorsService
{
    private readonly IHttpClientFactory _httpClientFactory;

    public ConnectorsService(IHttpClientFactory httpClientFactory)
    {
        _httpClientFactory = httpClientFactory;
    }

    public async Task<List<ConnectorViewModel>> GetConnectorsAsync(CancellationToken cancellationToken)
    {
        var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        var req = new HttpRequestMessage(HttpMethod.Get, "/v1/connectors");

        var res = await HttpClientRequestHelper.ExecuteAsync(client, req, cancellationToken);

        return await res.Content.ReadFromJsonAsync<List<ConnectorViewModel>>(cancellationToken);
    }

    public async Task<ConnectorViewModel> GetByIdAsync(byte connectorId, CancellationToken cancellationToken)
    {
        var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        // Because the id is a byte, it can only range from 0 to 255. The route text comes from
        // ConnectorsEndpoints.
        var req = new HttpRequestMessage(HttpMethod.Get, ConnectorsEndpoints.Connector(connectorId));

        var res = await HttpClientRequestHelper.ExecuteAsync(client, req, cancellationToken);

        return await res.Content.ReadFromJsonAsync<ConnectorViewModel>(cancellationToken);
    }
}

/*
 * Calls the connector connections endpoints. Listing, creating and fetching a single connection go
 * through HttpClientRequestHelper.ExecuteAsync and deserialize JSON, while the existence check
 * sends a HEAD request straight through the client. Every method creates the same named client per
 * call, and the methods share no other state.
 */
using System.Net.Http.Json;
using System.Text.Json;
using BaseRazorClassLibrary.Helpers;
using BaseRazorClassLibrary.Models.Connectors;
using BaseRazorClassLibrary.Routes;

namespace BaseRazorClassLibrary.Services;

public class ConnectorConnectionsService : IConnectorConnectionsService
{
    private readonly IHttpClientFactory _httpClientFactory;

    public ConnectorConnectionsService(IHttpClientFactory httpClientFactory)
    {
        _httpClientFactory = httpClientFactory;
    }

    public async Task<IEnumerable<ConnectorConnectionViewModel>> GetConnectorConnectionsAsync(
        CancellationToken cancellationToken)
    {
        var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        var req = new HttpRequestMessage(HttpMethod.Get, "/v1/connectors/connections");

        var res = await HttpClientRequestHelper.ExecuteAsync(client, req, cancellationToken);

        // ReadFromJsonAsync can return null when the body is JSON null.
        return await res.Content.ReadFromJsonAsync<IEnumerable<ConnectorConnectionViewModel>>(cancellationToken);
    }

    public async Task CreateConnectorConnectionAsync(ConnectorConnectionCreationRequest connectionCreationRequest,
        CancellationToken cancellationToken)
    {
        var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        var req = new HttpRequestMessage(HttpMethod.Post, "/v1/connectors/connections")
        {
            Content = JsonContent.Create(connectionCreationRequest)
        };

        // The creation response is neither read nor returned.
        await HttpClientRequestHelper.ExecuteAsync(client, req, cancellationToken);
    }

    public async Task<ConnectorConnectionViewModel> GetConnectionAsync(Guid connectionId, CancellationToken cancellationToken)
    {
        var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        var req = new HttpRequestMessage(HttpMethod.Get, ConnectorConnectionsEndpoints.ById(connectionId));

        var res = await HttpClientRequestHelper.ExecuteAsync(client, req, cancellationToken);

        return await res.Content.ReadFromJsonAsync<ConnectorConnectionViewModel>(cancellationToken);
    }

    public async Task<bool> HasConnectionsAsync(CancellationToken cancellationToken)
    {
        var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        // HEAD carries no body. Any success status means connections exist, and any other status
        // yields false rather than an exception, though transport errors from SendAsync still
        // propagate.
        var req = new HttpRequestMessage(HttpMethod.Head, "/v1/connectors/connections");

        var res = await client.SendAsync(req, cancellationToken);

        return res.IsSuccessStatusCode;
    }
}

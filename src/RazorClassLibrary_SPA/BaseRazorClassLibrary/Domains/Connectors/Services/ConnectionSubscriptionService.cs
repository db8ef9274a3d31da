/*
 * Wraps the backend calls that link subscriptions and orders to a connector connection and that
 * read back contracts, mapping state and quantity. Each method takes a fresh client named
 * "CloudCockpitAPIAuthenticatedClient" from the factory and builds its path with
 * ConnectorConnectionsEndpoints. Where a method has query values, QueryHelpers adds them to the
 * path before the request is sent through the ExecuteAsync helper. Read methods deserialize the
 * JSON body with System.Net.Http.Json, and write methods discard the response. No state is kept
 * between calls apart from the injected factory, so the methods can be called in any order.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using BaseRazorClassLibrary.Helpers;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Models.Connectors;
using BaseRazorClassLibrary.Routes;
using Microsoft.AspNetCore.WebUtilities;

namespace BaseRazorClassLibrary.Services.Connectors
{
    public class ConnectionSubscriptionService : IConnectionSubscriptionService
    {
        private readonly IHttpClientFactory _httpClientFactory;

        public ConnectionSubscriptionService(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// Fetches one page of subscriptions linked to the connection. Paging goes two ways:
        /// pageNumber and pageSize travel as query values, and a continuation token travels as a
        /// header when one is given.
        /// </summary>
        public async Task<PagedCollection<ConnectionSubscriptionViewModel>> GetConnectionSubscriptionsAsync(
            Guid connectionId, Guid? customerId, int pageNumber, string? offerName, int pageSize, string continuationToken, CancellationToken cancellationToken
            )
        {
            var httpClient = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var parameters = new Dictionary<string, string?>
            {
                { "pageNumber", pageNumber.ToString() },
                { "pageSize", pageSize.ToString() }
            };

            // A blank or whitespace-only offer name is left out, so no empty offerName parameter
            // is sent.
            if (!string.IsNullOrWhiteSpace(offerName))
            {
                parameters["offerName"] = offerName;
            }
            if (customerId.HasValue)
            {
                // HasValue was checked first, so ToString on the Guid? yields the Guid text rather
                // than an empty string.
                parameters["customerId"] = customerId.ToString();
            }

            if (!string.IsNullOrWhiteSpace(continuationToken))
            {
                // The header is set on this client instance only. The factory returns a new
                // HttpClient for each CreateClient call, so the token does not carry into later
                // requests.
                httpClient.DefaultRequestHeaders.Add("X-ContinuationToken", continuationToken);
            }

            // Example: with pageNumber 2, pageSize 20 and no filters, the path is
            // /v1/connectors/connections/{connectionId}/subscriptions?pageNumber=2&pageSize=20.
            // AddQueryString escapes each value.
            var request = new HttpRequestMessage(
                HttpMethod.Get,
                QueryHelpers.AddQueryString(ConnectorConnectionsEndpoints.Subscriptions(connectionId), parameters)
                );

            var response = await httpClient.ExecuteAsync(request, cancellationToken);
            // The body is read with the web serializer defaults, so JSON property names match
            // case-insensitively.
            return await response.Content.ReadFromJsonAsync<PagedCollection<ConnectionSubscriptionViewModel>>(cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Posts the view model as the JSON body to the same subscriptions collection path that the
        /// list call reads from. The response is discarded.
        /// </summary>
        public async Task CreateConnectionSubscriptionAsync(ConnectionSubscriptionViewModel mappingViewModel, Guid connectionId, CancellationToken cancellationToken)
        {
            var httpClient = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var request = new HttpRequestMessage(
                HttpMethod.Post,
                ConnectorConnectionsEndpoints.Subscriptions(connectionId)
                )
            {
                Content = JsonContent.Create(mappingViewModel)
            };

            _ = await httpClient.ExecuteAsync(request, cancellationToken);
        }

        /// <summary>
        /// Lists the contracts a subscription could be linked to on this connection. subscriptionId
        /// is always sent, and the name search is sent only when it has non-whitespace text.
        /// </summary>
        public async Task<IEnumerable<ConnectionContractViewModel>?> GetPossibleContractsForSubscriptionConnectionAsync(
            Guid connectionId, string? contractNameSearchValue, Guid subscriptionId, CancellationToken cancellationToken
            )
        {
            var httpClient = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var parameters = new Dictionary<string, string?>
            {
                { "subscriptionId", subscriptionId.ToString() }
            };

            if (!string.IsNullOrWhiteSpace(contractNameSearchValue))
            {
                parameters["contractNameSearchValue"] = contractNameSearchValue;
            }

            var request = new HttpRequestMessage(
                HttpMethod.Get,
                QueryHelpers.AddQueryString(ConnectorConnectionsEndpoints.PossibleContractsForSubscriptionConnection(connectionId), parameters)
                );

            var response = await httpClient.ExecuteAsync(request, cancellationToken);
            // A JSON null body yields null, hence the nullable return type.
            return await response.Content.ReadFromJsonAsync<IEnumerable<ConnectionContractViewModel>>(cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Starts a synchronization for one linked subscription with a POST that has no body.
        /// </summary>
        public async Task SyncConnectionSubscriptionAsync(Guid connectionId, Guid connectionSubscriptionId, CancellationToken cancellationToken)
        {
            var httpClient = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var request = new HttpRequestMessage(
                HttpMethod.Post,
                ConnectorConnectionsEndpoints.SubscriptionsSynchronizations(connectionId, connectionSubscriptionId)
                );

            _ = await httpClient.ExecuteAsync(request, cancellationToken);
        }

        /// <summary>
        /// Follows the same pattern as the subscription contract lookup but is scoped to an order.
        /// orderId and connectionCustomerCompanyId are always in the query, and the search text is
        /// optional.
        /// </summary>
        public async Task<IEnumerable<ConnectionContractViewModel>?> GetPossibleContractsForOrderAsync(
            Guid connectionId, string? contractNameSearchValue, Guid orderId, string connectionCustomerCompanyId, CancellationToken cancellationToken
            )
        {
            var httpClient = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var parameters = new Dictionary<string, string?>
            {
                { "orderId", orderId.ToString()},
                { "connectionCustomerCompanyId", connectionCustomerCompanyId }
            };

            if (!string.IsNullOrWhiteSpace(contractNameSearchValue))
            {
                parameters["contractNameSearchValue"] = contractNameSearchValue;
            }

            var request = new HttpRequestMessage(
                HttpMethod.Get,
                QueryHelpers.AddQueryString(ConnectorConnectionsEndpoints.PossibleContractsForOrder(connectionId), parameters)
                );

            var response = await httpClient.ExecuteAsync(request, cancellationToken);
            return await response.Content.ReadFromJsonAsync<IEnumerable<ConnectionContractViewModel>>(cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Maps an order by posting to the connection's orders/{orderId} path. Only two view-model
        /// fields are sent, under new names: ValueToMap becomes orderLocalIdentifierToMap and
        /// TextToDisplayIfMapped becomes externalOrderLocalIdentifierToDisplay. Other fields are
        /// not sent.
        /// </summary>
        public async Task TriggerSubscriptionMappingAsync(Guid connectionId, Guid orderId, ConnectionSubscriptionViewModel mappingViewModel, CancellationToken cancellationToken)
        {
            var httpClient = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var request = new HttpRequestMessage(
                HttpMethod.Post,
                ConnectorConnectionsEndpoints.TriggerSubscriptionMapping(connectionId, orderId)
                )
            {
                Content = JsonContent.Create(new
                {
                    orderLocalIdentifierToMap = mappingViewModel.ValueToMap,
                    externalOrderLocalIdentifierToDisplay = mappingViewModel.TextToDisplayIfMapped
                })
            };

            _ = await httpClient.ExecuteAsync(request, cancellationToken);
        }

        /// <summary>
        /// Looks up a subscription's connection link from the customer side, under
        /// /v1/customers/{customerId}/subscriptions/{subscriptionId}/connection, rather than under
        /// the connection routes.
        /// </summary>
        public async Task<ConnectionSubscriptionViewModel?> GetConnectionSubscriptionBySubscriptionIdAsync(Guid customerId, Guid subscriptionId, CancellationToken cancellationToken)
        {
            var httpClient = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var request = new HttpRequestMessage(
                HttpMethod.Get,
                ConnectorConnectionsEndpoints.SubscriptionConnectionBySubscriptionId(customerId, subscriptionId)
                );

            HttpResponseMessage response = await httpClient.ExecuteAsync(request, cancellationToken);

            return await response.Content.ReadFromJsonAsync<ConnectionSubscriptionViewModel>(cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Reads the quantity as a bare JSON number; a body of null gives a null result.
        /// </summary>
        public async Task<int?> GetSubscriptionQuantityOnConnection(Guid connectionId, Guid customerId, Guid subscriptionId, CancellationToken cancellationToken)
        {
            var httpClient = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var request = new HttpRequestMessage(
                HttpMethod.Get,
                ConnectorConnectionsEndpoints.ConnectionSubscriptionQuantity(connectionId, customerId, subscriptionId)
                );

            HttpResponseMessage response = await httpClient.ExecuteAsync(request, cancellationToken);

            return await response.Content.ReadFromJsonAsync<int?>(cancellationToken: cancellationToken);
        }
    }
}

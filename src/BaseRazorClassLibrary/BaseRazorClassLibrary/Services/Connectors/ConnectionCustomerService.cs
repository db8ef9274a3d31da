/*
 * Wraps the authenticated API's routes for customers on a connector connection. Each method asks
 * the injected factory for a fresh named client and builds a URL from
 * ConnectorConnectionsEndpoints plus optional query parameters. It sends the request through
 * HttpClientRequestHelper.ExecuteAsync and deserializes the JSON body. Nothing but the factory is
 * kept between calls, so the methods can be called in any order. Paged reads take a page number
 * and also an opaque continuation token, which goes in a request header.
 */
using BaseRazorClassLibrary.Helpers;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Models.Connectors;
using BaseRazorClassLibrary.Routes;
using Microsoft.AspNetCore.WebUtilities;
using System.Net.Http.Json;

namespace BaseRazorClassLibrary.Services.Connectors
{
    public class ConnectionCustomerService : IConnectionCustomerService
    {
        /// <summary>
        /// Only the factory is stored. Each call creates its own client instance, so a header added
        /// in one call is not seen by other calls.
        /// </summary>
        private readonly IHttpClientFactory _httpClientFactory;

        public ConnectionCustomerService(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// Fetches one page of customer mappings for a connection. The returnUnmappedCustomers flag
        /// is sent through bool.ToString(), so the query holds "True" or "False".
        /// </summary>
        public async Task<PagedCollection<ConnectionCustomerViewModel>> GetCustomerMappingAsync(Guid connectionId, int pageNumber, string companyName, int pageSize, string continuationToken, bool returnUnmappedCustomers, CancellationToken cancellationToken)
        {
            var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var parameters = new Dictionary<string, string>
            {
                { "pageNumber", pageNumber.ToString() },
                { "pageSize", pageSize.ToString() },
                { "returnUnmappedCustomers", returnUnmappedCustomers.ToString() }
            };

            // A null, empty or whitespace-only name is left out entirely, not sent as an empty
            // filter.
            if (!string.IsNullOrWhiteSpace(companyName))
            {
                parameters["companyName"] = companyName;
            }

            // The token travels as a header on this call's client, not in the query. On a first
            // page, with a null or blank token, no header is sent.
            if (!string.IsNullOrWhiteSpace(continuationToken))
            {
                client.DefaultRequestHeaders.Add("X-ContinuationToken", continuationToken);
            }

            // AddQueryString URL-encodes and appends each pair. For example, page 2, size 25 and
            // false give "?pageNumber=2&pageSize=25&returnUnmappedCustomers=False" on the
            // customers route.
            var request = new HttpRequestMessage(HttpMethod.Get, QueryHelpers.AddQueryString(ConnectorConnectionsEndpoints.Customers(connectionId), parameters));

            var response = await HttpClientRequestHelper.ExecuteAsync(client, request, cancellationToken);
            // A body of JSON null deserializes to null, and that null is returned as is.
            var pagedCollection = await response.Content.ReadFromJsonAsync<PagedCollection<ConnectionCustomerViewModel>>(cancellationToken);

            return pagedCollection;
        }

        /// <summary>
        /// Posts the view model as JSON to the same customers route that the paged read uses. The
        /// response body is not read.
        /// </summary>
        public async Task CreateConnectionCustomerMappingAsync(ConnectionCustomerViewModel mappingViewModel, Guid connectionId, CancellationToken cancellationToken)
        {
            var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var request = new HttpRequestMessage(HttpMethod.Post, ConnectorConnectionsEndpoints.Customers(connectionId))
            {
                Content = JsonContent.Create(mappingViewModel)
            };

            await HttpClientRequestHelper.ExecuteAsync(client, request, cancellationToken);
        }

        /// <summary>
        /// Lists the customers that can be picked for mapping. With no companyName the dictionary
        /// stays empty, so no query pairs are added to the route.
        /// </summary>
        public async Task<IEnumerable<ConnectionCustomerViewModel>> GetPossibleConnectionCustomersAsync(Guid connectionId, string? companyName, CancellationToken cancellationToken)
        {
            var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var parameters = new Dictionary<string, string>();

            if (!string.IsNullOrWhiteSpace(companyName))
            {
                parameters["companyName"] = companyName;
            }

            var request = new HttpRequestMessage(HttpMethod.Get, QueryHelpers.AddQueryString(ConnectorConnectionsEndpoints.PossibleCustomers(connectionId), parameters));

            var response = await HttpClientRequestHelper.ExecuteAsync(client, request, cancellationToken);
            var collection = await response.Content.ReadFromJsonAsync<IEnumerable<ConnectionCustomerViewModel>>(cancellationToken);

            return collection;
        }

        /// <summary>
        /// Returns the mapped customers as one plain list, with no paging or filter parameters.
        /// </summary>
        public async Task<List<ConnectionCustomerViewModel>> GetConnectionMappedCustomersAsync(Guid connectionId, CancellationToken cancellationToken)
        {
            var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var request = new HttpRequestMessage(HttpMethod.Get, ConnectorConnectionsEndpoints.MappedCustomers(connectionId));

            var response = await HttpClientRequestHelper.ExecuteAsync(client, request, cancellationToken);
            var collection = await response.Content.ReadFromJsonAsync<List<ConnectionCustomerViewModel>>(cancellationToken);

            return collection;
        }

        public async Task<ConnectionCustomerViewModel> GetCustomerConnectionMappingAsync(Guid connectionId, Guid customerId, CancellationToken cancellationToken)
        {
            var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            // The endpoint helper takes customerId first and connectionId second, the reverse of
            // this method's parameter order.
            var request = new HttpRequestMessage(HttpMethod.Get, ConnectorConnectionsEndpoints.CustomerConnectionMapping(customerId, connectionId));

            HttpResponseMessage response;
            try
            {
                // An ApiErrorException whose error type equals EntityNotFoundException, ignoring
                // case, means no mapping exists and gives null. If ErrorResponse or Type is null,
                // or the type differs, the filter is false and the exception propagates.
                response = await HttpClientRequestHelper.ExecuteAsync(client, request, cancellationToken);
            }
            catch (Exceptions.ApiErrorException ex) when (ex.ErrorResponse?.Type?.Equals("EntityNotFoundException", StringComparison.OrdinalIgnoreCase) == true)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<ConnectionCustomerViewModel>(cancellationToken);
        }
    }
}

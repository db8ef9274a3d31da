/*
 * Wraps the authenticated API's routes for offers on a connector connection. It supports paged
 * listing, creating a mapping, listing candidate offers, reading one offer's mapping and checking
 * whether an offer can be mapped. Every method creates a fresh named client, builds the URL from
 * ConnectorConnectionsEndpoints with query parameters and sends it through
 * HttpClientRequestHelper.ExecuteAsync. It then deserializes the JSON reply. An offer is
 * identified by its id together with segment, term and billing frequency. The single-mapping
 * lookup turns a not-found API error into null.
 */
using BaseRazorClassLibrary.Helpers;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Models.Connectors;
using BaseRazorClassLibrary.Routes;
using Microsoft.AspNetCore.WebUtilities;
using System.Net.Http.Json;

namespace BaseRazorClassLibrary.Services.Connectors
{
    public class ConnectionOfferService : IConnectionOfferService
    {
        /// <summary>
        /// The only shared state; no HttpClient is held across calls.
        /// </summary>
        private readonly IHttpClientFactory _httpClientFactory;

        public ConnectionOfferService(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// Reads one page of offer mappings. The continuation token, when present, is passed as a
        /// header beside the numeric page parameters.
        /// </summary>
        public async Task<PagedCollection<ConnectionOfferViewModel>> GetConnectionOffersAsync(Guid connectionId, int pageNumber, string offerName, int pageSize, string continuationToken, bool returnUnmappedOffers, CancellationToken cancellationToken)
        {
            var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var parameters = new Dictionary<string, string>
            {
                { "pageNumber", pageNumber.ToString() },
                { "pageSize", pageSize.ToString() },
                { "returnUnmappedOffers", returnUnmappedOffers.ToString() }
            };

            // Whitespace-only or null names are omitted, so the server applies no name filter.
            if (!string.IsNullOrWhiteSpace(offerName))
            {
                parameters["offerName"] = offerName;
            }

            if (!string.IsNullOrWhiteSpace(continuationToken))
            {
                // The header is added to this call's own client, so it does not reach later
                // requests.
                client.DefaultRequestHeaders.Add("X-ContinuationToken", continuationToken);
            }

            // For example, page 1, size 10 and true produce
            // "?pageNumber=1&pageSize=10&returnUnmappedOffers=True" on the offers route.
            var request = new HttpRequestMessage(HttpMethod.Get, QueryHelpers.AddQueryString(ConnectorConnectionsEndpoints.Offers(connectionId), parameters));

            var response = await HttpClientRequestHelper.ExecuteAsync(client, request, cancellationToken);
            var pagedCollection = await response.Content.ReadFromJsonAsync<PagedCollection<ConnectionOfferViewModel>>(cancellationToken);

            return pagedCollection;
        }

        /// <summary>
        /// Sends the mapping as JSON to the same offers route used for listing; no result is read
        /// back.
        /// </summary>
        public async Task CreateConnectionOfferAsync(ConnectionOfferViewModel mappingViewModel, Guid connectionId, CancellationToken cancellationToken)
        {
            var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var request = new HttpRequestMessage(HttpMethod.Post, ConnectorConnectionsEndpoints.Offers(connectionId))
            {
                Content = JsonContent.Create(mappingViewModel)
            };

            await HttpClientRequestHelper.ExecuteAsync(client, request, cancellationToken);
        }

        /// <summary>
        /// With a blank offerName the dictionary is empty and no query pairs are appended to the
        /// possible-offers route.
        /// </summary>
        public async Task<IEnumerable<ConnectionOfferViewModel>> GetPossibleConnectionOffersAsync(Guid connectionId, string offerName, CancellationToken cancellationToken)
        {
            var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var parameters = new Dictionary<string, string>();

            if (!string.IsNullOrWhiteSpace(offerName))
            {
                parameters["offerName"] = offerName;
            }

            var request = new HttpRequestMessage(HttpMethod.Get, QueryHelpers.AddQueryString(ConnectorConnectionsEndpoints.PossibleOffers(connectionId), parameters));

            var response = await HttpClientRequestHelper.ExecuteAsync(client, request, cancellationToken);
            var collection = await response.Content.ReadFromJsonAsync<IEnumerable<ConnectionOfferViewModel>>(cancellationToken);

            return collection;
        }

        /// <summary>
        /// Reads the mapping for one offer variant. Segment, term and billing frequency are always
        /// put in the query because they narrow the offer id to a single variant.
        /// </summary>
        public async Task<ConnectionOfferViewModel> GetOfferConnectionMappingAsync(Guid connectionId, Guid offerId, string offerSegment, string offerTerm, string offerBillingFrequency, CancellationToken cancellationToken)
        {
            var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var parameters = new Dictionary<string, string>
            {
                { "offerSegment", offerSegment },
                { "offerTerm", offerTerm },
                { "offerBillingFrequency", offerBillingFrequency }
            };

            // The endpoint helper receives offerId before connectionId.
            var request = new HttpRequestMessage(HttpMethod.Get, QueryHelpers.AddQueryString(ConnectorConnectionsEndpoints.OfferConnectionMapping(offerId, connectionId), parameters));

            HttpResponseMessage response;
            try
            {
                // An ApiErrorException typed EntityNotFoundException, matched case-insensitively,
                // yields null to mean "not mapped". Every other error, and one lacking
                // ErrorResponse or Type, propagates.
                response = await HttpClientRequestHelper.ExecuteAsync(client, request, cancellationToken);
            }
            catch (Exceptions.ApiErrorException ex) when (ex.ErrorResponse?.Type?.Equals("EntityNotFoundException", StringComparison.OrdinalIgnoreCase) == true)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<ConnectionOfferViewModel>(cancellationToken);
        }

        /// <summary>
        /// Asks the API whether this offer variant may be mapped. It sends the same three query
        /// parameters as the mapping lookup.
        /// </summary>
        public async Task<bool> GetOfferMappingEligibilityAsync(Guid connectionId, Guid offerId, string offerSegment, string offerTerm, string offerBillingFrequency, CancellationToken cancellationToken)
        {
            var client = _httpClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var parameters = new Dictionary<string, string>
            {
                { "offerSegment", offerSegment },
                { "offerTerm", offerTerm },
                { "offerBillingFrequency", offerBillingFrequency }
            };

            var request = new HttpRequestMessage(HttpMethod.Get, QueryHelpers.AddQueryString(ConnectorConnectionsEndpoints.OfferMappingEligibility(offerId, connectionId), parameters));

            var response = await HttpClientRequestHelper.ExecuteAsync(client, request, cancellationToken);
            var result = await response.Content.ReadFromJsonAsync<ConnectionOfferMappingEligibility>(cancellationToken);

            // Only the IsEligible flag of the deserialized reply is passed back to the caller.
            return result.IsEligible;
        }
    }
}

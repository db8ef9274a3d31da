/*
 * Wraps the subscription endpoints of a remote HTTP API as async methods: each method creates a
 * named client from the factory, builds its route with SubscriptionsEndpoints, optionally appends
 * query parameters through QueryHelpers.AddQueryString (which URL-encodes keys and values), and
 * sends one request. Most read methods deserialize JSON with GetFromJsonAsync, which throws
 * HttpRequestException on a non-success status. Most write methods instead return the raw
 * HttpResponseMessage, so callers must check the status themselves. The only state is the injected
 * factory, so calls need no particular order. Most optional filters are added to the URL only when
 * present rather than sent empty.
 */
using System.Globalization;
using System.Net.Http.Json;
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Helpers;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Routes;
using BaseRazorClassLibrary.ViewModels.AuditLogs;
using BaseRazorClassLibrary.ViewModels.Subscriptions;
using Microsoft.AspNetCore.WebUtilities;

namespace BaseRazorClassLibrary.Services;

public class SubscriptionsService : ISubscriptionsService
{
    /// <summary>
    /// Each method asks this factory for a fresh client per call; the factory pools the underlying
    /// handlers, so clients are neither cached nor disposed here.
    /// </summary>
    private readonly IHttpClientFactory _clientFactory;

    public SubscriptionsService(IHttpClientFactory clientFactory)
    {
        _clientFactory = clientFactory;
    }

    /// <summary>
    /// Builds the paged, filtered query for one customer's subscriptions. pageNumber and pageSize
    /// are always sent, and each filter is added only under the conditions checked below.
    /// </summary>
    public async Task<PagedCollection<SubscriptionListItem>> GetSubscriptions(int pageNumber, string searchValue, int pageSize, SortFilter sortFilter,
        HashSet<SubscriptionStatus> filteredStatuses, HashSet<OfferType> filteredOfferTypes, Guid customerId, string? resellerId,
        CancellationToken cancellationToken = default)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        var queriesDictionary = new Dictionary<string, string>
        {
            {"pageNumber", pageNumber.ToString()},
            {"pageSize", pageSize.ToString()}
        };

        // Null, empty or whitespace-only search text is left out entirely rather than sent as an
        // empty value.
        if (!string.IsNullOrWhiteSpace(searchValue))
        {
            queriesDictionary.Add("searchValue", searchValue);
        }

        if (sortFilter is not null)
        {
            queriesDictionary.Add("sortPropertyName", sortFilter.PropertyName);
            // bool.ToString gives "True" or "False", and that capitalised text is what goes into
            // the query.
            queriesDictionary.Add("AscendingOrder", sortFilter.AscendingOrder.ToString());
        }

        // Unlike the other filters, this one is always added. An empty set sends an empty value, a
        // null set makes Select throw ArgumentNullException, and two statuses whose names are A
        // and B are sent as "A|B".
        queriesDictionary.Add("subscriptionStatuses", string.Join("|", filteredStatuses.Select(x => x.Name)));

        // Offer types are skipped when the set is null or empty, so an empty set sends no
        // parameter at all, whereas an empty status set sends one.
        if (filteredOfferTypes is not null && filteredOfferTypes.Count > 0)
        {
            queriesDictionary.Add("subscriptionOfferTypes", string.Join("|", filteredOfferTypes.Select(x => x.Name)));
        }

        // Only null is checked here, so an empty resellerId is still sent as "resellerId=".
        if (resellerId is not null)
        {
            queriesDictionary.Add("resellerId", resellerId);
        }

        // The trailing ! only silences the nullable warning. A body of JSON null would still come
        // back as null, and a non-success status throws before any deserialization.
        return (await client.GetFromJsonAsync<PagedCollection<SubscriptionListItem>>(
            QueryHelpers.AddQueryString(SubscriptionsEndpoints.GetSubscriptions(customerId), queriesDictionary), cancellationToken))!;
    }

    public async Task<SubscriptionViewModel?> GetSubscriptionById(Guid customerId, Guid subscriptionId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // Returns null only when the body is the JSON literal null; a non-success status throws
        // instead.
        return await client.GetFromJsonAsync<SubscriptionViewModel>(SubscriptionsEndpoints.GetSubscription(customerId, subscriptionId), cancellationToken);
    }

    public async Task<bool> HasBaseProduct(Guid customerId, Guid offerId, Guid? resellerId, Guid providerInstanceId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        
        // providerInstanceId is always sent, and resellerId is added only when it has a value.
        var queriesDictionary = new Dictionary<string, string>{{"providerInstanceId", providerInstanceId.ToString()}};

        if (resellerId.HasValue)
        {
            queriesDictionary.Add("resellerId", resellerId.ToString()!);
        }
        
        // The endpoint must answer with a bare JSON true or false; any other body makes
        // deserialization throw.
        return await client.GetFromJsonAsync<bool>(QueryHelpers.AddQueryString(SubscriptionsEndpoints.HasBaseProduct(customerId, offerId), queriesDictionary), cancellationToken);
    }

    public async Task<HttpResponseMessage> CancelSubscription(Guid customerId, Guid subscriptionId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // Uses the same route as GetSubscriptionById and UpdateSubscription; only the HTTP verb,
        // DELETE here, tells the three operations apart.
        return await client.DeleteAsync(SubscriptionsEndpoints.GetSubscription(customerId, subscriptionId), cancellationToken);
    }

    public async Task<HttpResponseMessage> SuspendSubscription(Guid customerId, Guid subscriptionId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // PostAsJsonAsync serializes string.Empty as the JSON string "", so the request carries a
        // two-character JSON body rather than no body.
        return await client.PostAsJsonAsync(SubscriptionsEndpoints.SuspendSubscription(customerId, subscriptionId), string.Empty, cancellationToken);
    }

    public async Task<HttpResponseMessage> ReactivateSubscription(Guid customerId, Guid subscriptionId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        return await client.PostAsJsonAsync(SubscriptionsEndpoints.ReactivateSubscription(customerId, subscriptionId), string.Empty, cancellationToken);
    }

    public async Task<HttpResponseMessage> UpdateSubscription(Guid customerId, Guid subscriptionId, SubscriptionBaseInfoViewModel subscriptionBaseInfo,
        CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        
        // PATCH on the subscription route, with the whole view model serialized as the JSON body.
        return await client.PatchAsJsonAsync(SubscriptionsEndpoints.GetSubscription(customerId, subscriptionId), subscriptionBaseInfo, cancellationToken);
    }

    public async Task<HttpResponseMessage> UpdateSubscriptionPriceMargin(Guid customerId, Guid subscriptionId, PriceMargin priceMargin, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // Sends the PriceMargin object as JSON to its own route, separate from the general PATCH
        // in UpdateSubscription.
        return await client.PatchAsJsonAsync(SubscriptionsEndpoints.UpdateSubscriptionPriceMargin(customerId, subscriptionId), priceMargin,
            cancellationToken);
    }

    public async Task<HttpResponseMessage> UpdateSubscriptionInternalId(Guid customerId, Guid subscriptionId, string internalId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // A plain string is serialized as a JSON string literal, so an internalId of ABC goes out
        // as "ABC" in quotes, not as raw text.
        return await client.PatchAsJsonAsync(SubscriptionsEndpoints.UpdateSubscriptionInternalId(customerId, subscriptionId), internalId,
            cancellationToken);
    }

    public async Task<HttpResponseMessage> UpdateSubscriptionPONumber(Guid customerId, Guid subscriptionId, string poNumber,
        CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // Same shape as UpdateSubscriptionInternalId: the PO number is sent as a quoted JSON
        // string.
        return await client.PatchAsJsonAsync(SubscriptionsEndpoints.UpdateSubscriptionPONumber(customerId, subscriptionId), poNumber,
            cancellationToken);
    }

    public async Task<HttpResponseMessage> UpdateSubscriptionAssociatedReseller(Guid customerId, Guid subscriptionId, Guid? resellerId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // A null resellerId is serialized as the JSON literal null and sent, not skipped.
        return await client.PatchAsJsonAsync(SubscriptionsEndpoints.UpdateSubscriptionAssociatedReseller(customerId, subscriptionId), resellerId,
            cancellationToken);
    }

    /// <summary>
    /// The parameters arrive as (id, customerId) but the endpoint builder takes (customerId, id),
    /// so keep this swap in mind when changing either signature.
    /// </summary>
    public async Task<IEnumerable<SubscriptionTransitionViewModel>> GetSubscriptionEligibleTransitions(Guid id, Guid customerId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        return (await client.GetFromJsonAsync<IEnumerable<SubscriptionTransitionViewModel>>(
            SubscriptionsEndpoints.GetSubscriptionEligibleTransitions(customerId, id), cancellationToken))!;
    }

    public async Task<List<SubscriptionListItem>> GetEligibleSubscriptions(Guid customerId, Guid subscriptionId, Guid offerId, string? resellerId,
        CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        var queriesDictionary = new Dictionary<string, string>{{ "offerId", offerId.ToString() }};

        // Here resellerId is skipped when null or empty, unlike GetSubscriptions, which only
        // checks for null.
        if (!string.IsNullOrEmpty(resellerId))
        {
            queriesDictionary.Add("resellerId", resellerId);
        }
        
        return (await client.GetFromJsonAsync<List<SubscriptionListItem>>(QueryHelpers.AddQueryString(SubscriptionsEndpoints.GetEligibleSubscriptions(customerId, subscriptionId), queriesDictionary), cancellationToken))!;
    }

    public async Task<HttpResponseMessage> UpgradeSubscription(Guid customerId, Guid subscriptionId, SubscriptionTransitionViewModel subscriptionTransition,
        CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // POSTs the chosen transition, typically one returned by
        // GetSubscriptionEligibleTransitions, as the JSON body.
        return await client.PostAsJsonAsync(SubscriptionsEndpoints.UpgradeSubscription(customerId, subscriptionId), subscriptionTransition,
            cancellationToken);
    }

    /// <summary>
    /// customerId may be null and is passed straight to the route builder, while resellerId goes
    /// into the query only when present.
    /// </summary>
    public async Task<PagedCollection<SubscriptionRenewalViewModel>> GetUpcomingSubscriptionRenewals(int pageNumber, int pageSize, Guid? customerId, Guid? resellerId,
        CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        var queriesDictionary = new Dictionary<string, string>{{ "pageNumber", pageNumber.ToString() }, {"pageSize", pageSize.ToString() }};

        if (resellerId is not null)
        {
            queriesDictionary.Add("resellerId", resellerId.ToString()!);
        }
        
        var getSubscriptionRequests =
            await client.GetFromJsonAsync<PagedCollection<SubscriptionRenewalViewModel>>(
                QueryHelpers.AddQueryString(SubscriptionsEndpoints.GetSubscriptionUpcomingRenewals(customerId),
                    queriesDictionary), cancellationToken);

        return getSubscriptionRequests!;
    }

    public async Task<HttpResponseMessage> SyncSubscription(Guid customerId, Guid subscriptionId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // PUT with the same "" JSON body used by SuspendSubscription and ReactivateSubscription.
        return await client.PutAsJsonAsync(SubscriptionsEndpoints.SyncSubscription(customerId, subscriptionId), string.Empty, cancellationToken);
    }

    public async Task<PriceViewModel?> GetRevenuePrice(Guid customerId, Guid subscriptionId, BillingFrequency billingFrequency, CancellationToken cancellationToken, PriceMargin? customPriceMargin = null)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        var queryParameters = new Dictionary<string, string> {{ "billingFrequency", billingFrequency.Name }};

        // The custom margin is sent only when both the margin and its Value are non-null, so a
        // margin with no value falls back to the default pricing request.
        if (customPriceMargin is not null && customPriceMargin.Value is not null)
        {
            queryParameters.Add("customMarginRule", customPriceMargin.MarginRule.Name);
            // InvariantCulture keeps the decimal point fixed, so a value of 12.5 is sent as 12.5
            // even under a culture that writes 12,5.
            queryParameters.Add("customMarginValue", customPriceMargin.Value?.ToString(CultureInfo.InvariantCulture)!);
        }
        
        return await client.GetFromJsonAsync<PriceViewModel>(
            QueryHelpers.AddQueryString(SubscriptionsEndpoints.GetRevenuePrice(customerId, subscriptionId), queryParameters),
            cancellationToken);
    }

    public async Task<SubscriptionListItem?> GetBaseProduct(Guid customerId, Guid offerId, string resellerId, Guid providerInstanceId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        var queriesDictionary = new Dictionary<string, string>{{"providerInstanceId", providerInstanceId.ToString()}};

        // Empty strings are skipped along with null; calling ToString on a string returns the same
        // string.
        if (!string.IsNullOrEmpty(resellerId))
        {
            queriesDictionary.Add("resellerId", resellerId.ToString()!);
        }
        
        return await client.GetFromJsonAsync<SubscriptionListItem>(QueryHelpers.AddQueryString(SubscriptionsEndpoints.GetBaseProduct(customerId, offerId), queriesDictionary), cancellationToken);
    }

    public async Task<PagedCollection<OutdatedSubscriptionConsumptionViewModel>> GetOutdatedSubscriptionConsumptions(Guid providerInstanceId, int pageNumber, int pageSize, Guid? resellerId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        // All three parameters are required and always sent, and resellerId is appended only when
        // it has a value.
        var queryParameters = new Dictionary<string, string>
        {
            { "providerInstanceId", providerInstanceId.ToString() },
            { "pageNumber", pageNumber.ToString() },
            { "pageSize", pageSize.ToString() }
        };

        if (resellerId is not null)
        {
            queryParameters.Add("resellerId", resellerId.ToString()!);    
        }
        
        return (await client.GetFromJsonAsync<PagedCollection<OutdatedSubscriptionConsumptionViewModel>>(QueryHelpers.AddQueryString(SubscriptionsEndpoints.GetOutdatedSubscriptionConsumptions(), queryParameters), cancellationToken))!;
    }

    public async Task<HttpResponseMessage> CreateOutdatedSubscriptionConsumptionsReportFile(Guid providerInstanceId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        
        var queryParameters = new Dictionary<string, string> { { "providerInstanceId", providerInstanceId.ToString() } };
        
        // PostAsync with null content sends no body at all; the provider instance travels only in
        // the query string.
        return await client.PostAsync(QueryHelpers.AddQueryString(SubscriptionsEndpoints.CreateOutdatedSubscriptionConsumptionsReportFile(), queryParameters), null, cancellationToken);
    }

    public async Task<int> GetOutdatedSubscriptionConsumptionsCount(Guid? resellerId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        
        // Starts empty, and AddQueryString with no entries returns the route unchanged, so with no
        // reseller the URL has no query string.
        var queryParameters = new Dictionary<string, string>();

        if (resellerId is not null)
        {
            queryParameters.Add("resellerId", resellerId.ToString()!);
        }
        
        return await client.GetFromJsonAsync<int>(QueryHelpers.AddQueryString(SubscriptionsEndpoints.GetOutdatedSubscriptionConsumptionsCount(), queryParameters), cancellationToken);
    }

    public async Task<PagedCollection<SynchronizableAuditLogViewModel>> GetSubscriptionAuditLogs(Guid subscriptionId, Guid customerId, int pageNumber, int pageSize, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        
        var queryParameters = new Dictionary<string, string>
        {
            { "pageNumber", pageNumber.ToString() },
            { "pageSize", pageSize.ToString() }
        };
        
        // Only paging is sent here; the customer and subscription identify the log through the
        // route.
        return (await client.GetFromJsonAsync<PagedCollection<SynchronizableAuditLogViewModel>>(QueryHelpers.AddQueryString(SubscriptionsEndpoints.GetSubscriptionAuditLogs(customerId, subscriptionId), queryParameters), cancellationToken))!;
    }

    public async Task<PagedCollection<SubscriptionsWithoutPECViewModel>> GetSubscriptionsWithoutPEC(int pageNumber, int pageSize, Guid? resellerId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        var queryParameters = new Dictionary<string, string> { { "pageNumber", pageNumber.ToString() }, { "pageSize", pageSize.ToString() } };

        if (resellerId is not null)
        {
            queryParameters.Add("resellerId", resellerId.ToString()!);
        }
        
        return (await client.GetFromJsonAsync<PagedCollection<SubscriptionsWithoutPECViewModel>>(QueryHelpers.AddQueryString(SubscriptionsEndpoints.GetSubscriptionsWithoutPEC(), queryParameters), cancellationToken))!;
    }

    public async Task RequestSubscriptionsWithoutPecExport(CancellationToken cancellationToken)
    {
        // Uses the separately registered client named with NoErrorHandling rather than the client
        // used by every other method here.
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedNoErrorHandlingClient");
        
        var requestMessage = new HttpRequestMessage(HttpMethod.Post, SubscriptionsEndpoints.SubscriptionsWithoutPECExport());
        
        // The bodiless POST is handed to HttpClientRequestHelper, and no result is returned to the
        // caller.
        await HttpClientRequestHelper.ExecuteAsync(client, requestMessage, cancellationToken);
    }

    public async Task<List<ResourcesWithoutPECViewModel>?> GetResourcesWithoutPEC(Guid customerId, Guid subscriptionId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        // Returns null when the body is JSON null; a non-success status throws.
        return await client.GetFromJsonAsync<List<ResourcesWithoutPECViewModel>>(
            SubscriptionsEndpoints.GetResourcesWithoutPEC(customerId, subscriptionId), cancellationToken);
    }

    public async Task<int> GetSubscriptionsWithoutPECCount(CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // Unlike GetOutdatedSubscriptionConsumptionsCount, this count takes no reseller filter.
        return await client.GetFromJsonAsync<int>(SubscriptionsEndpoints.GetSubscriptionsWithoutPECCount(), cancellationToken);
    }

    public async Task<bool> HasSubscriptions(Guid customerId, Guid providerInstanceId, SubscriptionStatus subscriptionStatus, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        var queriesDictionary = new Dictionary<string, string>
        {
            { "providerInstanceId", providerInstanceId.ToString() },
            { "subscriptionStatus", subscriptionStatus.Name }
        };

        // Reuses the GetSubscriptions route with different query keys, but sends HEAD, so only the
        // status code matters and no body is read.
        var url = QueryHelpers.AddQueryString(SubscriptionsEndpoints.GetSubscriptions(customerId), queriesDictionary);
        
        var request = new HttpRequestMessage(HttpMethod.Head, url);
        var response = await client.SendAsync(request, cancellationToken); 
        
        // Any non-2xx status, including 404, yields false rather than throwing; only transport
        // failures or cancellation raise exceptions.
        return response.IsSuccessStatusCode;
    }

    public async Task<ConflictingSubscriptionsViewModel> GetSubscriptionConflicts(Guid subscriptionId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        
        // A non-success status throws, and the ! does not guard against a JSON null body.
        return (await client.GetFromJsonAsync<ConflictingSubscriptionsViewModel>(SubscriptionsEndpoints.GetSubscriptionConflicts(subscriptionId), cancellationToken))!;
    }
}

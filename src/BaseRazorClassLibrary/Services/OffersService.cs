/*
 * Client side of the offer endpoints of a remote HTTP API. It uploads price lists, lists and
 * fetches offers and their prices, updates offers, and manages which marketplace publishers are
 * selected. Each method creates a named client from the injected factory, turns its optional
 * arguments into query parameters that are added only when set, and sends a single request. Reads
 * made with GetFromJsonAsync throw on a non-success status. The two offer update methods turn
 * failures into exceptions themselves, while upload, report and publisher-update calls return the
 * raw response for the caller to check.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using BaseRazorClassLibrary.Exceptions;
using BaseRazorClassLibrary.Helpers;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Routes;
using BaseRazorClassLibrary.ViewModels;
using BaseRazorClassLibrary.ViewModels.Offers;
using BaseRazorClassLibrary.ViewModels.Providers;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.WebUtilities;

namespace BaseRazorClassLibrary.Services;

public class OffersService : IOffersService
{
    /// <summary>
    /// The only state; it is set once in the constructor and read by every method.
    /// </summary>
    private readonly IHttpClientFactory _clientFactory;

    public OffersService(IHttpClientFactory clientFactory)
    {
        _clientFactory = clientFactory;
    }

    public async Task<HttpResponseMessage> UploadPriceListFile(IBrowserFile priceList, string providerId, string currencies, string offerType, string providerInstances, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // The read limit is set to the file's own size, so a file of any length can be streamed,
        // up to the int conversion below.
        using var ms = priceList.OpenReadStream(priceList.Size);
        var fileContent = new MultipartFormDataContent();

        // Convert.ToInt32 throws OverflowException for a file longer than int.MaxValue bytes.
        fileContent.Add(content: new StreamContent(ms, Convert.ToInt32(priceList.Size)), name: "file", fileName: priceList.Name);
        fileContent.Add(content: new StringContent(providerId), name: "ProviderId");
        // Spaces are stripped from the currency list, so "EUR, USD" is sent as "EUR,USD".
        fileContent.Add(content: new StringContent(currencies.Replace(" ", "")), name: "Currencies");
        fileContent.Add(content: new StringContent(offerType), name: "OfferType");
        fileContent.Add(content: new StringContent(providerInstances), name: "ProviderInstances");

        var response = await client.PostAsync($"/v1/Offers/upload-price-list-file", fileContent, cancellationToken);
        return response;
    }
    public async Task<PagedCollection<OfferListItem>> GetOffers(int pageNumber, int pageSize, SortFilter sortFilter, OffersFilterModel offersFilter,
        string searchValue, string searchField, CancellationToken cancellationToken, Guid? customerId = null, Guid? resellerId = null)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        var queryParameters = new Dictionary<string, string>
        {
            {"pageNumber", pageNumber.ToString()},
            {"pageSize", pageSize.ToString()}
        };

        // A blank or whitespace-only search sends neither searchValue nor searchField, so a
        // searchField given alone is dropped.
        if (!string.IsNullOrWhiteSpace(searchValue))
        {
            queryParameters.Add("searchValue", searchValue);
            queryParameters.Add("searchField", searchField);
        }

        if (sortFilter != null)
        {
            queryParameters.Add("sortPropertyName", sortFilter.PropertyName);
            queryParameters.Add("AscendingOrder", sortFilter.AscendingOrder.ToString());
        }

        if (offersFilter != null)
        {
            // Offer type names are joined with "|", so types named A and B become "A|B"; an empty
            // filter list sends an empty string.
            queryParameters.Add("offerTypes",
                string.Join("|", offersFilter.FilteredOfferTypes.Select(x => x.Name).ToArray()));
            queryParameters.Add("segment", offersFilter.Segment.Name);

            if (offersFilter.ProviderInstanceId != null)
            {
                queryParameters.Add("providerInstanceId", offersFilter.ProviderInstanceId.Value.ToString());
            }
        }

        if (customerId != null)
        {
            queryParameters.Add("customerId", customerId.Value.ToString());
        }
        if (resellerId != null)
        {
            queryParameters.Add("resellerId", resellerId.Value.ToString());
        }

        // Unlike the other reads, this builds an explicit request and sends it through
        // HttpClientRequestHelper.ExecuteAsync along with a fallback error message, then parses
        // the body itself.
        var requestMessage = new HttpRequestMessage(
            HttpMethod.Get, QueryHelpers.AddQueryString("/v1/Offers", queryParameters));

        var response = await HttpClientRequestHelper.ExecuteAsync(
            client, requestMessage, cancellationToken, false, "An unknown error happened during the request");

        var data = await response.Content.ReadFromJsonAsync<PagedCollection<OfferListItem>>(cancellationToken);

        return data;
    }

    public async Task<OfferViewModel> GetOfferById(Guid id, Guid providerInstanceId, Guid? customerId, Guid? resellerId, Enumerations.Segment segment, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // Segment and provider instance are always sent, while customer and reseller are added
        // only when given.
        var queryParameters = new Dictionary<string, string>
        {
            { "segment", segment.Name },
            { "providerInstanceId", providerInstanceId.ToString() }
        };

        if (customerId != null)
        {
            queryParameters.Add("customerId", customerId.Value.ToString());
        }
        if (resellerId != null)
        {
            queryParameters.Add("resellerId", resellerId.Value.ToString());
        }

        var offer = await client.GetFromJsonAsync<OfferViewModel>(
            QueryHelpers.AddQueryString(OffersEndpoints.GetOffer(id), queryParameters), cancellationToken);

        return offer;
    }

    public async Task<PriceViewModel> GetOfferRevenuePrice(Guid id, Guid customerId, Guid providerInstanceId, Guid? resellerId, Enumerations.TermDuration termDuration, Enumerations.BillingFrequency billingFrequency, Enumerations.Segment segment, CancellationToken cancellationToken, PriceMargin customMargin = null)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        var queryParameters = new Dictionary<string, string>
        {
            { "customerId", customerId.ToString() },
            { "providerInstanceId", providerInstanceId.ToString() },
            { "termDuration", termDuration.Name },
            { "billingFrequency", billingFrequency.Name },
            { "segment", segment.Name }
        };

        if (resellerId != null)
        {
            queryParameters.Add("resellerId", resellerId.Value.ToString());
        }
        // A custom margin is sent only with a rule and a value from 0 up to but not including
        // 1000; otherwise it is silently omitted and the server's own margin applies.
        if (customMargin != null && customMargin.MarginRule != null && customMargin.Value != null && customMargin.Value >= 0 && customMargin.Value < 1000)
        {
            queryParameters.Add("customMarginRule", customMargin.MarginRule.Name);
            // Formatted with the invariant culture so 12.5 is sent as "12.5", never "12,5" under a
            // comma-decimal culture.
            queryParameters.Add("customMarginValue", customMargin.Value?.ToString(CultureInfo.InvariantCulture));
        }

        var price = await client.GetFromJsonAsync<PriceViewModel>(
            QueryHelpers.AddQueryString(OffersEndpoints.GetOfferRevenuePrice(id), queryParameters), cancellationToken);

        return price;
    }

    public async Task<IList<OfferListItem>> GetPreRequisiteOffers(Guid id, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        var preRequisiteOffers = await client.GetFromJsonAsync<IList<OfferListItem>>(
            OffersEndpoints.GetPreRequisiteOffers(id), cancellationToken);

        return preRequisiteOffers;
    }

    public async Task<HttpResponseMessage> CreatePriceListReportFile(PriceListReportFileViewModel reportFile, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        var response = await client.PostAsJsonAsync($"/v1/Offers/price-list-files", reportFile, cancellationToken);
        return response;
    }

    public async Task<Guid?> GetSubscriptionNextTermOfferId(Guid subscriptionId, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        var queryParameters = new Dictionary<string, string>
        {
            { "subscriptionId", subscriptionId.ToString() }
        };
        // Deserialized as Guid?, so a JSON null body yields null when no next-term offer exists.
        return await client.GetFromJsonAsync<Guid?>(
            QueryHelpers.AddQueryString("/v1/Offers/get-subscription-next-term-offer-id", queryParameters), cancellationToken);
    }

    public async Task UpdateOffer(EditableOfferViewModel offer, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // offer.Id.Value throws InvalidOperationException before any request if the offer has no
        // id.
        var response = await client.PatchAsJsonAsync(
            OffersEndpoints.GetOffer(offer.Id.Value), offer, cancellationToken);

        // Success returns normally. A non-success status throws ApiErrorException when an error
        // body can be read and a bare Exception otherwise, and a missing response or content also
        // throws a bare Exception.
        if (response != null && response.Content != null)
        {
            if (!response.IsSuccessStatusCode)
            {
                var errors = await response.Content.ReadErrorResponseAsync();
                if (errors != null)
                {
                    throw new ApiErrorException(errors);
                }
                else
                {
                    throw new Exception();
                }
            }
        }
        else
        {
            throw new Exception();
        }
    }

    public async Task UpdateOfferEnabledStatus(Guid id, bool enabled, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // The body is just a JSON true or false; failures are turned into exceptions the same way
        // as in UpdateOffer.
        var response = await client.PatchAsJsonAsync(OffersEndpoints.UpdateOfferEnabledStatus(id), enabled, cancellationToken);

        if (response != null && response.Content != null)
        {
            if (!response.IsSuccessStatusCode)

            {
                var errors = await response.Content.ReadErrorResponseAsync();
                if (errors != null)
                {
                    throw new ApiErrorException(errors);
                }
                else
                {
                    throw new Exception();
                }
            }
        }
        else
        {
            throw new Exception();
        }
    }
    /// <summary>
    /// Same query shape as GetSelectedMarketplacePublishers; only the endpoint differs, returning
    /// every publisher rather than the selected ones.
    /// </summary>
    public async Task<PagedCollection<MarketplacePublisherViewModel>> GetAllMarketplacePublishers(int pageNumber, string searchValue, int pageSize, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        var queryParameters = new Dictionary<string, string>
        {
            {"pageNumber", pageNumber.ToString()},
            {"pageSize", pageSize.ToString()}
        };

        // A blank search is left out, so the whole catalogue is paged.
        if (!string.IsNullOrWhiteSpace(searchValue))
        {
            queryParameters.Add("searchValue", searchValue);
        }

        var data = await client.GetFromJsonAsync<PagedCollection<MarketplacePublisherViewModel>>(
            QueryHelpers.AddQueryString("/v1/Offers/get-all-marketplace-publishers", queryParameters), cancellationToken);

        return data;
    }

    public async Task<PagedCollection<MarketplacePublisherViewModel>> GetSelectedMarketplacePublishers(int pageNumber, string searchValue, int pageSize, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        var queryParameters = new Dictionary<string, string>
        {
            {"pageNumber", pageNumber.ToString()},
            {"pageSize", pageSize.ToString()}
        };

        if (!string.IsNullOrWhiteSpace(searchValue))
        {
            queryParameters.Add("searchValue", searchValue);
        }

        var data = await client.GetFromJsonAsync<PagedCollection<MarketplacePublisherViewModel>>(
            QueryHelpers.AddQueryString("/v1/Offers/get-selected-marketplace-publishers", queryParameters), cancellationToken);

        return data;
    }

    public async Task<HttpResponseMessage> UpdateSelectedMarketplacePublishers(IList<MarketplacePublisherViewModel> publishers, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        // Only the publisher ids are sent, as a JSON array; the listed publishers appear to stand
        // for the full selection to store.
        var publisherIds = publishers.Select(p => p.Id).ToList();
        var response = await client.PatchAsJsonAsync("/v1/Offers/update-selected-marketplace-publishers", publisherIds, cancellationToken);
        return response;
    }
}

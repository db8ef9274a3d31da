/*
 * Gives the UI calls to the reseller endpoints of the backend API: paged and full listing, single
 * lookups, creation, partial updates, custom-domain handling, invoice settings and
 * provider-instance links. Every request goes through the authenticated named client, with routes
 * taken either from literal paths or from ResellersEndpoints. GetAllResellers drives GetResellers
 * page by page, and GetResellerCustomDomainById puts a browser session-storage cache in front of
 * the single-reseller lookup. Reads use GetFromJsonAsync and so throw on a non-success status,
 * while writes return the raw response for the caller to check.
 */
using System.Net.Http.Json;
using BaseRazorClassLibrary.Extensions;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Routes;
using BaseRazorClassLibrary.ViewModels.Resellers;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Configuration;

namespace BaseRazorClassLibrary.Services;

public class ResellersService : IResellersService
{
    private readonly IHttpClientFactory _clientFactory;
    private readonly IConfiguration _configuration;
    /// <summary>
    /// Holds the per-session cache used by GetResellerCustomDomainById.
    /// </summary>
    private readonly ISessionStorageService _sessionStorageService;

    public ResellersService(IHttpClientFactory clientFactory,
        IConfiguration configuration,
        ISessionStorageService sessionStorageService)
    {
        _clientFactory = clientFactory;
        _configuration = configuration;
        _sessionStorageService = sessionStorageService;
    }

    public async Task<PagedCollection<ResellerViewModel>> GetResellers(int pageNumber, int pageSize,
        string searchValue, string searchField, SortFilter sortFilter, CancellationToken cancellationToken, Guid? customerId = default(Guid?), Guid? providerInstanceId = default(Guid?))
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        // Paging parameters are always sent, and QueryHelpers.AddQueryString URL-encodes all
        // values. For example, page 2 of size 25 searching "acme" becomes
        // /v1/Resellers?pageNumber=2&pageSize=25&searchValue=acme.
        var queryParams = new Dictionary<string, string>()
        {
            { "pageNumber", pageNumber.ToString() },
            { "pageSize", pageSize.ToString() }
        };

        // Null, empty and whitespace-only search terms are left out rather than sent as empty
        // filters.
        if (!string.IsNullOrWhiteSpace(searchValue))
            queryParams.Add("searchValue", searchValue);

        if (!string.IsNullOrWhiteSpace(searchField))
            queryParams.Add("searchField", searchField);

        // Sorting is sent only when a property name is given, and the direction goes as bool text
        // "True" or "False".
        if (sortFilter != null && sortFilter.PropertyName != null)
        {
            queryParams.Add("sortPropertyName", sortFilter.PropertyName);
            queryParams.Add("AscendingOrder", sortFilter.AscendingOrder.ToString());
        }

        // customerId is sent only together with providerInstanceId; a customerId passed alone is
        // not added to the query at all.
        if (providerInstanceId.HasValue)
        {
            queryParams.Add("providerInstanceId", providerInstanceId.Value.ToString());
            if (customerId.HasValue)
            {
                queryParams.Add("customerId", customerId.Value.ToString());
            }
        }

        return await client.GetFromJsonAsync<PagedCollection<ResellerViewModel>>(QueryHelpers.AddQueryString("/v1/Resellers", queryParams), cancellationToken);
    }

    public async Task<ResellerViewModel> GetResellerById(Guid id, CancellationToken cancellationToken)
    {
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").GetFromJsonAsync<ResellerViewModel>(ResellersEndpoints.GetReseller(id), cancellationToken);
    }

    public async Task<string> GetResellerCustomDomainById(Guid id, CancellationToken cancellationToken)
    {
        // Session storage is checked first, under a key that embeds the id. A null, empty or
        // whitespace value counts as a miss and leads to the API call.
        string customDomain = await _sessionStorageService.GetItem($"ResellerCustomDomain{id}");

        if (!string.IsNullOrWhiteSpace(customDomain))
        {
            return customDomain;
        }

        // Null-conditional access means a null reseller or a missing custom domain gives null
        // instead of throwing.
        ResellerViewModel reseller = await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").GetFromJsonAsync<ResellerViewModel>(ResellersEndpoints.GetReseller(id), cancellationToken);
        customDomain = reseller?.CustomDomain?.CustomDomain;        
        // The looked-up value is written back under the same key, so later calls in the same
        // browser session are served from storage.
        await _sessionStorageService.SetItem($"ResellerCustomDomain{id}", customDomain);
        
        return customDomain;
    }

    public async Task<HttpResponseMessage> CreateReseller(ResellerViewModel reseller,
        CancellationToken cancellationToken)
    {
        var request = await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").PostAsJsonAsync("/v1/Resellers", reseller, cancellationToken);

        return request;
    }

    public async Task<List<ResellerViewModel>> GetAllResellers(CancellationToken cancellationToken, Guid? customerId = default(Guid?), Guid? providerInstanceId = default(Guid?))
    {
        // Starts from an empty sequence, and each fetched page is folded into it with
        // AddFromPagedCollection.
        var resellers = new List<ResellerViewModel>().AsEnumerable();
        PagedCollection<ResellerViewModel> pagedCollection = null;
        int pageNumber = 1;

        // Runs at least once and repeats while the last page is non-null and reports a next page;
        // a null page ends the loop.
        do
        {
            // Page size is fixed at 25 and no search or sort is applied. With 60 resellers and
            // HasNextPage set accordingly, pages 1, 2 and 3 are requested and the loop stops after
            // page 3.
            pagedCollection = await GetResellers(pageNumber, 25, null, null, null, cancellationToken, customerId, providerInstanceId);

            resellers = resellers.AddFromPagedCollection(pagedCollection);
            pageNumber++;

        } while (pagedCollection != null && pagedCollection.HasNextPage);

        return resellers.ToList();
    }

    public async Task<HttpResponseMessage> UpdateResellerInternalIdentifier(Guid id, string internalIdentifier, CancellationToken cancellationToken)
    {
        // The bare string is serialized as a JSON string body, not wrapped in an object.
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").PatchAsJsonAsync(ResellersEndpoints.ResellerInternalIdentifier(id), internalIdentifier, cancellationToken);
    }
    
    public async Task<HttpResponseMessage> UpdateMargins(Guid id, ProviderReseller providerReseller, CancellationToken cancellationToken)
    {
        // The route combines the reseller id with the provider instance id taken from the payload
        // itself.
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").PatchAsJsonAsync(ResellersEndpoints.UpdateMargins(id,providerReseller.ProviderInstanceId), providerReseller, cancellationToken);
    }

    public async Task<HttpResponseMessage> UpdateAccountInfo(ResellerViewModel reseller, CancellationToken cancellationToken)
    {
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").PatchAsJsonAsync(ResellersEndpoints.AccountInfo(reseller.Id), reseller, cancellationToken);
    }
    
    public async Task<bool> ValidateCustomDomain(string customDomain, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        var queryParams = new Dictionary<string, string>()
        {
            { "customDomain", customDomain }
        };

        // The domain is URL-encoded into the query, and the response body is read as a JSON
        // boolean.
        return await client.GetFromJsonAsync<bool>(QueryHelpers.AddQueryString("/v1/Resellers/validate-custom-domain", queryParams), cancellationToken);
    }

    public async Task<HttpResponseMessage> AddCustomDomain(Guid id, CustomDomainViewModel customDomain, CancellationToken cancellationToken)
    {
        // Only the domain string from the view model is posted, as a JSON string, not the whole
        // view model.
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").PostAsJsonAsync(ResellersEndpoints.AddCustomDomain(id), customDomain.CustomDomain, cancellationToken);
    }

    public async Task<HttpResponseMessage> AddAzureCustomDomain(Guid id, CustomDomainViewModel customDomain, CancellationToken cancellationToken)
    {
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").PostAsJsonAsync(ResellersEndpoints.AddAzureCustomDomain(id), customDomain.CustomDomain, cancellationToken);
    }
    
    public async Task<List<DNSRecord>> GetDNSRecordsForDomain(Guid id, string domain, CancellationToken cancellationToken)
    {
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").GetFromJsonAsync<List<DNSRecord>>(ResellersEndpoints.GetDNSRecordsForDomain(id, domain), cancellationToken);
    }
    
    public async Task<InvoiceSettings> GetInvoiceSettings(Guid id, CancellationToken cancellationToken)
    {
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").GetFromJsonAsync<InvoiceSettings>(ResellersEndpoints.InvoiceSettings(id), cancellationToken);
    }

    public async Task<HttpResponseMessage> UpdateInvoiceSettings(Guid id, InvoiceSettings invoiceSettings, CancellationToken cancellationToken)
    {
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").PutAsJsonAsync(ResellersEndpoints.InvoiceSettings(id), invoiceSettings, cancellationToken);
    }

    public async Task<HttpResponseMessage> AddProviderInstance(Guid resellerId, ProviderReseller providerReseller, CancellationToken cancellationToken)
    {
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").PostAsJsonAsync(ResellersEndpoints.AddProviderInstance(resellerId), providerReseller, cancellationToken);
    }
}

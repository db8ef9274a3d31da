/*
 * Declares reseller operations: paged and full listing, lookup by id, and creation. It also covers
 * updates to the internal identifier, margins, account info, custom domains, invoice settings and
 * provider instances. Every write returns the raw HttpResponseMessage for the caller to check, and
 * every member takes a CancellationToken.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.ViewModels.Resellers;
using System.Net.Http;

namespace BaseRazorClassLibrary.Services;

public interface IResellersService
{
    /// <summary>
    /// Returns one page with its paging data in a PagedCollection. customerId and
    /// providerInstanceId are optional and default to null, and they come after the
    /// CancellationToken, so the token must be passed before either filter.
    /// </summary>
    Task<PagedCollection<ResellerViewModel>> GetResellers(int pageNumber, int pageSize, string searchValue, string searchField, SortFilter sortFilter, CancellationToken cancellationToken, Guid? customerId = default, Guid? providerInstanceId = default);
    Task<ResellerViewModel> GetResellerById(Guid id, CancellationToken cancellationToken);
    Task<string> GetResellerCustomDomainById(Guid id, CancellationToken cancellationToken);
    Task<HttpResponseMessage> CreateReseller(ResellerViewModel reseller, CancellationToken cancellationToken);
    /// <summary>
    /// Unpaged counterpart of GetResellers, with the same two optional filters, returning a plain
    /// list.
    /// </summary>
    Task<List<ResellerViewModel>> GetAllResellers(CancellationToken cancellationToken, Guid? customerId = default, Guid? providerInstanceId = default);
    Task<HttpResponseMessage> UpdateResellerInternalIdentifier(Guid id, string internalIdentifier, CancellationToken cancellationToken);
    Task<HttpResponseMessage> UpdateMargins(Guid id, ProviderReseller providerReseller, CancellationToken cancellationToken);
    Task<HttpResponseMessage> UpdateAccountInfo(ResellerViewModel reseller, CancellationToken cancellationToken);
    /// <summary>
    /// Returns only a bool for the given domain string, so no reason for a rejection reaches the
    /// caller.
    /// </summary>
    Task<bool> ValidateCustomDomain(string customDomain, CancellationToken cancellationToken);
    Task<HttpResponseMessage> AddCustomDomain(Guid id, CustomDomainViewModel customDomain, CancellationToken cancellationToken);
    Task<HttpResponseMessage> AddAzureCustomDomain(Guid id, CustomDomainViewModel customDomain, CancellationToken cancellationToken);
    Task<List<DNSRecord>> GetDNSRecordsForDomain(Guid id, string domain, CancellationToken cancellationToken);
    Task<InvoiceSettings> GetInvoiceSettings(Guid id, CancellationToken cancellationToken);
    Task<HttpResponseMessage> UpdateInvoiceSettings(Guid id, InvoiceSettings invoiceSettings, CancellationToken cancellationToken);
    Task<HttpResponseMessage> AddProviderInstance(Guid resellerId, ProviderReseller providerReseller, CancellationToken cancellationToken);
}

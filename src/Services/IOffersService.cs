/*
 * Declares offer operations: price list upload and report creation, paged and single-offer reads,
 * revenue pricing, edits and enable toggles, and marketplace publisher lists and selection.
 * Several writes return the raw HTTP response for the caller to inspect.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.ViewModels.Offers;
using BaseRazorClassLibrary.ViewModels.Providers;

using Microsoft.AspNetCore.Components.Forms;

namespace BaseRazorClassLibrary.Services;

public interface IOffersService
{
    /// <summary>
    /// Takes the uploaded browser file with provider, currency, offer type and instance filters as
    /// plain strings rather than typed ids or lists.
    /// </summary>
    Task<HttpResponseMessage> UploadPriceListFile(IBrowserFile priceList, string providerId, string currencies, string offerType, string providerInstances, CancellationToken cancellationToken);
    /// <summary>
    /// The optional customerId and resellerId follow the token because C# requires optional
    /// parameters last, so pass them by name or after it.
    /// </summary>
    Task<PagedCollection<OfferListItem>?> GetOffers(int pageNumber, int pageSize, SortFilter sortFilter, OffersFilterModel offersFilter, string searchValue, string searchField, CancellationToken cancellationToken, Guid? customerId = null, Guid? resellerId = null);
    Task<OfferViewModel?> GetOfferById(Guid id, Guid providerInstanceId, Guid? customerId, Guid? resellerId, Segment segment, CancellationToken cancellationToken);
    /// <summary>
    /// Here customerId is required while resellerId stays nullable, and the optional customMargin
    /// again follows the token.
    /// </summary>
    Task<PriceViewModel?> GetOfferRevenuePrice(Guid id, Guid customerId, Guid providerInstanceId, Guid? resellerId, TermDuration termDuration, BillingFrequency billingFrequency, Segment segment, CancellationToken cancellationToken, PriceMargin? customMargin = null);
    Task<IList<OfferListItem>?> GetPreRequisiteOffers(Guid id, CancellationToken cancellationToken);
    Task<HttpResponseMessage> CreatePriceListReportFile(PriceListReportFileViewModel reportFile, CancellationToken cancellationToken);
    Task<Guid?> GetSubscriptionNextTermOfferId(Guid subscriptionId, CancellationToken cancellationToken);
    Task UpdateOffer(EditableOfferViewModel offer, CancellationToken cancellationToken);
    Task UpdateOfferEnabledStatus(Guid id,  bool enabled, CancellationToken cancellationToken);

    /// <summary>
    /// Arguments run pageNumber, searchValue, pageSize, unlike GetOffers where pageSize directly
    /// follows pageNumber.
    /// </summary>
    Task<PagedCollection<MarketplacePublisherViewModel>?> GetAllMarketplacePublishers(int pageNumber, string searchValue, int pageSize, CancellationToken cancellationToken);

    Task<PagedCollection<MarketplacePublisherViewModel>?> GetSelectedMarketplacePublishers(int pageNumber, string searchValue, int pageSize, CancellationToken cancellationToken);

    Task<HttpResponseMessage> UpdateSelectedMarketplacePublishers(IList<MarketplacePublisherViewModel> publishers, CancellationToken cancellationToken);
}

/*
 * Maps offers to a connection. Members cover paged listing, creating a mapping, searching
 * candidate offers by name, reading one offer's mapping, and checking whether an offer may be
 * mapped.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Models.Connectors;

namespace BaseRazorClassLibrary.Services.Connectors;
public interface IConnectionOfferService
{
    /// <summary>
    /// Same paging shape as the customer mapping list: page number plus continuation token, with
    /// pageSize placed after offerName.
    /// </summary>
    Task<PagedCollection<ConnectionOfferViewModel>> GetConnectionOffersAsync(
        Guid connectionId, 
        int pageNumber,
        string offerName,
        int pageSize,
        string continuationToken,
        bool returnUnmappedOffers,
        CancellationToken cancellationToken);

    Task CreateConnectionOfferAsync(
        ConnectionOfferViewModel mappingViewModel,
        Guid connectionId,
        CancellationToken cancellationToken);

    Task<IEnumerable<ConnectionOfferViewModel>> GetPossibleConnectionOffersAsync(
        Guid connectionId, 
        string offerName,
        CancellationToken cancellationToken);

    /// <summary>
    /// An offer mapping is looked up by the connection, the offer id, and segment, term and
    /// billing-frequency strings together.
    /// </summary>
    Task<ConnectionOfferViewModel> GetOfferConnectionMappingAsync(
        Guid connectionId,
        Guid offerId, 
        string offerSegment, 
        string offerTerm,
        string offerBillingFrequency,
        CancellationToken cancellationToken);

    /// <summary>
    /// Uses the same connection, offer id, segment, term and billing-frequency arguments as the
    /// mapping lookup, but returns only a bool.
    /// </summary>
    Task<bool> GetOfferMappingEligibilityAsync(
        Guid connectionId,
        Guid offerId, 
        string offerSegment, 
        string offerTerm, 
        string offerBillingFrequency,
        CancellationToken cancellationToken);
}

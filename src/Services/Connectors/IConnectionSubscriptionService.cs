/*
 * Maps subscriptions to a connection. Members cover paged listing, creating and syncing a mapping,
 * searching candidate contracts for a subscription or an order, triggering a mapping for an order,
 * and reading a subscription's mapping or its quantity on the connection.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Models.Connectors;

namespace BaseRazorClassLibrary.Services.Connectors;
public interface IConnectionSubscriptionService
{
    /// <summary>
    /// customerId is nullable, and paging carries both a page number and a continuation token.
    /// </summary>
    Task<PagedCollection<ConnectionSubscriptionViewModel>> GetConnectionSubscriptionsAsync(
        Guid connectionId,
        Guid? customerId,
        int pageNumber, 
        string offerName,
        int pageSize,
        string continuationToken,
        CancellationToken cancellationToken);

    Task CreateConnectionSubscriptionAsync(
        ConnectionSubscriptionViewModel mappingViewModel,
        Guid connectionId,
        CancellationToken cancellationToken);

    /// <summary>
    /// Candidate contracts for an existing subscription. The order-based variant below also needs
    /// the connection customer's company id as a string.
    /// </summary>
    Task<IEnumerable<ConnectionContractViewModel>> GetPossibleContractsForSubscriptionConnectionAsync(
        Guid connectionId,
        string contractNameSearchValue,
        Guid subscriptionId,
        CancellationToken cancellationToken);

    Task SyncConnectionSubscriptionAsync(
        Guid connectionId, 
        Guid connectionSubscriptionId,
        CancellationToken cancellationToken);

    Task<IEnumerable<ConnectionContractViewModel>> GetPossibleContractsForOrderAsync(
        Guid connectionId,
        string contractNameSearchValue,
        Guid orderId,
        string connectionCustomerCompanyId,
        CancellationToken cancellationToken);

    /// <summary>
    /// Ties the mapping to an order id and returns a bare Task, so no mapping result comes back.
    /// </summary>
    Task TriggerSubscriptionMappingAsync(
        Guid connectionId,
        Guid orderId,
        ConnectionSubscriptionViewModel mappingViewModel,
        CancellationToken cancellationToken);

    /// <summary>
    /// Takes no connection id; the mapping is found from the customer and subscription ids alone.
    /// </summary>
    Task<ConnectionSubscriptionViewModel> GetConnectionSubscriptionBySubscriptionIdAsync(
        Guid customerId,
        Guid subscriptionId,
        CancellationToken cancellationToken);

    /// <summary>
    /// Returns a nullable int, so callers must handle a null quantity.
    /// </summary>
    Task<int?> GetSubscriptionQuantityOnConnection(
        Guid connectionId,
        Guid customerId,
        Guid subscriptionId,
        CancellationToken cancellationToken);
}

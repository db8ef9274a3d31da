/*
 * Maps customers to a connection. Members cover paged listing, creating a mapping, searching
 * candidate customers by company name, and reading either all mapped customers or a single
 * customer's mapping.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Models.Connectors;

namespace BaseRazorClassLibrary.Services.Connectors;
public interface IConnectionCustomerService
{
    /// <summary>
    /// Paging carries both a page number and a continuation token. pageSize follows customerName
    /// rather than pageNumber, so positional calls must keep that order.
    /// </summary>
    Task<PagedCollection<ConnectionCustomerViewModel>> GetCustomerMappingAsync(
        Guid connectionId, 
        int pageNumber,
        string customerName,
        int pageSize,
        string continuationToken,
        bool returnUnmappedCustomers,
        CancellationToken cancellationToken);

    /// <summary>
    /// Returns a bare Task, so only completion, not data or a response, comes back.
    /// </summary>
    Task CreateConnectionCustomerMappingAsync(
        ConnectionCustomerViewModel mappingViewModel,
        Guid connectionId,
        CancellationToken cancellationToken);

    Task<IEnumerable<ConnectionCustomerViewModel>> GetPossibleConnectionCustomersAsync(
        Guid connectionId, 
        string companyName,
        CancellationToken cancellationToken);

    Task<List<ConnectionCustomerViewModel>> GetConnectionMappedCustomersAsync(
        Guid connectionId,
        CancellationToken cancellationToken);

    Task<ConnectionCustomerViewModel> GetCustomerConnectionMappingAsync(
        Guid connectionId, 
        Guid customerId,
        CancellationToken cancellationToken);
}

/*
 * Declares connector connection calls: listing, creating from a request, fetching one by Guid with
 * a nullable result, and a bool existence check; all are asynchronous and cancellable.
 */
using BaseRazorClassLibrary.Models.Connectors;

namespace BaseRazorClassLibrary.Services
{
    public interface IConnectorConnectionsService
    {
        Task<IEnumerable<ConnectorConnectionViewModel>> GetConnectorConnectionsAsync(CancellationToken cancellationToken);

        Task CreateConnectorConnectionAsync(ConnectorConnectionCreationRequest connectionCreationRequest, CancellationToken cancellationToken);

        Task<ConnectorConnectionViewModel?> GetConnectionAsync(Guid connectionId, CancellationToken cancellationToken);

        Task<bool> HasConnectionsAsync(CancellationToken cancellationToken);
    }
}

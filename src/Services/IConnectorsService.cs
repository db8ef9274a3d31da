/*
 * Declares connector lookups; connectors are keyed by a byte id, unlike the Guid ids used for
 * connections.
 */
using BaseRazorClassLibrary.Models.Connectors;

namespace BaseRazorClassLibrary.Services
{
    public interface IConnectorsService
    {
        Task<List<ConnectorViewModel>> GetConnectorsAsync(CancellationToken cancellationToken);

        Task<ConnectorViewModel?> GetByIdAsync(byte connectorId, CancellationToken cancellationToken);
    }
}

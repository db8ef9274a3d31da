/*
 * Exposes a read-only connection creation request plus a synchronous bool check over the creation
 * form.
 */
using BaseRazorClassLibrary.Models.Connectors;

namespace BaseRazorClassLibrary.Interfaces
{
    public interface IConnectorConnectionCreationComponent
    {
        ConnectorConnectionCreationRequest ConnectorConnectionCreationRequest { get; }

        bool ValidatesCreationFormAndUpdatesModelSpecificData();
    }
}

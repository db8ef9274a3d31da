/*
 * Model pairing a contract's id and name, both plain strings.
 */
namespace BaseRazorClassLibrary.Models.Connectors
{
    public class ConnectionContractViewModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}

/*
 * Describes a connector by byte id, name and image URL.
 */
namespace BaseRazorClassLibrary.Models.Connectors
{
    public class ConnectorViewModel
    {
        public byte Id { get; set; }
        public string Name { get; set; }
        public string ImageUrl { get; set; }
    }
}

/*
 * Request model for creating a connector connection. Alias is required and limited to 128
 * characters, with messages from Resources; ConnectorId and Credentials have no validation
 * attributes.
 */
namespace BaseRazorClassLibrary.Models.Connectors
{
using BaseRazorClassLibrary.Shared.ResourceFiles;
using System.ComponentModel.DataAnnotations;

public class ConnectorConnectionCreationRequest
    {
        [Required(ErrorMessageResourceName = nameof(Resources.AliasRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(128, ErrorMessageResourceName = nameof(Resources.AliasMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string Alias { get; set; }
        public byte ConnectorId { get; set; }
        public string Credentials { get; set; }

    }
}

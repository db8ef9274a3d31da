/*
 * Ties a reseller to a provider instance; Status starts as Processing until it is set.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.Models
{
    public class ProviderReseller
    {
        public Guid ProviderInstanceId { get; set; }
        public EntityStatus Status { get; set; } = EntityStatus.Processing;
    }
}

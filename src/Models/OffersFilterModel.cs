/*
 * Offer filter criteria: which offer types to include, a segment, and an optional provider
 * instance id.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.Models
{
    public class OffersFilterModel
    {
        public IEnumerable<OfferType> FilteredOfferTypes { get; set; }
        public Segment Segment { get; set; }
        public Guid? ProviderInstanceId { get; set; }
    }
}

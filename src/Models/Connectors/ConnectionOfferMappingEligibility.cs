/*
 * Model carrying a single boolean that says whether mapping is eligible.
 */
namespace BaseRazorClassLibrary.Models.Connectors
{
    public class ConnectionOfferMappingEligibility
    {
        public bool IsEligible { get; set; }
    }
}

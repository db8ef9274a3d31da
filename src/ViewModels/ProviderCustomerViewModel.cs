/*
 * Holds one customer record tied to a provider instance, with its pricing margins and creation
 * state. The constructor fixes the two provider identifiers, and the other fields are filled in
 * afterwards. OffersPriceMargins is derived from OfferTypeMargins, so that one dictionary is the
 * only place the per-offer margins live.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;
using System.ComponentModel.DataAnnotations;

namespace BaseRazorClassLibrary.ViewModels
{
    public class ProviderCustomerViewModel
    {
        public Guid ProviderInstanceId { get; set; }
        public string InstanceProviderId { get; set; }
        public string ProviderCustomerId { get; set; }
        public string ProviderCustomerData { get; set; }
        [ValidateComplexType]
        public PriceMargin Margin { get; set; }
        public Dictionary<string, PriceMargin> OfferTypeMargins { get; set; }

        /// <summary>
        /// The getter never returns null: a null dictionary gives an empty list. Otherwise it is a
        /// lazy projection of the dictionary values, read when enumerated. [ValidateComplexType]
        /// lets object-graph validation check each margin.
        /// </summary>
        [ValidateComplexType]
        public IEnumerable<PriceMargin> OffersPriceMargins
        {
            get
            {
                if (OfferTypeMargins == null)
                {
                    IEnumerable<PriceMargin> priceMargins = new List<PriceMargin>();
                    return priceMargins;
                }
                else
                {
                    return OfferTypeMargins.Select(x => x.Value);
                }
            }
        }

        /// <summary>
        /// A new record starts as Processing with no creation error until a caller changes these.
        /// </summary>
        public EntityStatus Status { get; set; } = EntityStatus.Processing;
        public CustomerCreationError CustomerCreationError { get; set; } = CustomerCreationError.None;

        public ProviderCustomerViewModel(Guid providerInstanceId, string instanceProviderId)
        {
            ProviderInstanceId = providerInstanceId;
            InstanceProviderId = instanceProviderId;
        }

    }
}

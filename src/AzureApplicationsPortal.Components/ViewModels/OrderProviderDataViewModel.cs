/*
 * Holds the data entered when ordering a subscription entitlement from a provider. Its data
 * annotations let validation check the name, internal ID and monthly budget, taking each error
 * message from the shared Resources file by resource name.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using System.ComponentModel.DataAnnotations;

namespace BaseRazorClassLibrary.ViewModels
{
    public class OrderProviderDataViewModel
    {
        public Guid? SubscriptionEntitlementOfferId { get; set; }

        /// <summary>
        /// Required fails on null, empty or whitespace-only names, and MaxLength then caps the name
        /// at 255 characters.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = nameof(Resources.NameRequired))]
        [MaxLength(255, ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = nameof(Resources.NameMaxLength))]
        public string? SubscriptionEntitlementName { get; set; }

        [MaxLength(255, ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = nameof(Resources.InternalIdMaxLength))]
        public string? SubscriptionEntitlementInternalId { get; set; }

        public string? ProviderParentSubscriptionId { get; set; }

        /// <summary>
        /// Range allows 0 through 99999999 inclusive; a null budget passes, since Range skips null
        /// values.
        /// </summary>
        [Range(0, 99999999, ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = nameof(Resources.MonthlyBudgetNotValid))]
        public decimal? SubscriptionEntitlementMonthlyBudget { get; set; }

        public DateTime? CustomTermEndDate { get; set; }

        public IEnumerable<string>? ActivationLinks { get; set; }
    }
}

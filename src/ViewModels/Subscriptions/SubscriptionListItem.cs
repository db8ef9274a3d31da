/*
 * Holds one row of a subscription list: identity, offer details, status, dates, quantities, three
 * price views, billing and renewal settings, and provider links.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;

namespace BaseRazorClassLibrary.ViewModels.Subscriptions
{
    public class SubscriptionListItem
    {
        public Guid Id { get; set; }
        public string SubscriptionName { get; set; }
        public string OfferName { get; set; }
        public OfferType OfferType { get; set; }
        public bool IsAddonOffer { get; set; }
        public bool IsTrialOffer { get; set; }
        public SubscriptionStatus SubscriptionStatus { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Null when no cancellation deadline is stored.
        /// </summary>
        public DateTime? CancellationAllowedUntil { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// Nullable, unlike Quantity, so a row can lack an assigned-license count.
        /// </summary>
        public int? AssignedLicenses { get; set; }
        /// <summary>
        /// List, revenue and ERP prices are kept as separate PriceViewModel values.
        /// </summary>
        public PriceViewModel ListPrice { get; set; }
        public PriceViewModel RevenuePrice { get; set; }
        public PriceViewModel ERPPrice { get; set; }
        public BillingFrequency BillingFrequency { get; set; }
        public BillingType BillingType { get; set; }
        public TermDuration TermDuration { get; set; }
        public Guid? ParentSubscriptionId { get; set; }
        public string ProviderSubscriptionId { get; set; }
        public bool AutoRenewal { get; set; }
        public AutoRenewSettings? AutoRenewSettings { get; set; }
        public string ProviderData { get; set; }
        public Guid ProviderInstanceId { get; set; }
        public string InternalId { get; set; }
    }
}

/*
 * Holds a full subscription for editing and display. It includes data-annotation rules whose
 * messages come from shared resources, and nested offer, price, margin and auto-renew data.
 * SubscriptionBaseInfoViewModel.CreateNew reads it to build the smaller edit form.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using BaseRazorClassLibrary.ViewModels.Offers;
using System.ComponentModel.DataAnnotations;

namespace BaseRazorClassLibrary.ViewModels.Subscriptions
{
    public class SubscriptionViewModel
    {
        public Guid Id { get; set; }
        public Guid CustomerId { get; set; }
        public Guid ProviderInstanceId { get; set; }
        public Guid? ResellerId { get; set; }

        /// <summary>
        /// Name must be present and at most 255 characters long.
        /// </summary>
        [Required(ErrorMessageResourceName = nameof(Resources.NameRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.NameMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string Name { get; set; }
        public string? ProviderSubscriptionId { get; set; }
        public SubscriptionStatus Status { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime? CancellationAllowedUntil { get; set; }
        public int? Quantity { get; set; }
        public TermDuration TermDuration { get; set; }
        public BillingFrequency BillingFrequency { get; set; }
        /// <summary>
        /// When this is not null, CreateNew uses its BillingFrequency instead of the current
        /// BillingFrequency.
        /// </summary>
        public ScheduledBillingFrequency? NextBillingFrequency { get; set; }
        public Segment Segment { get; set; }
        public bool AutoRenewEnabled { get; set; }

        /// <summary>
        /// [ValidateComplexType] makes object-graph validation check the nested settings and
        /// margin. A null value is skipped.
        /// </summary>
        [ValidateComplexType]
        public AutoRenewSettings? AutoRenewSettings { get; set; }

        [ValidateComplexType]
        public PriceMargin? Margin { get; set; }

        /// <summary>
        /// MaxLengthAttribute treats null as valid, so these optional fields fail only when they
        /// exceed 255 characters.
        /// </summary>
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.InternalIdMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? InternalId { get; set; }

        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.PONumberMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? PONumber { get; set; }

        /// <summary>
        /// null! only silences nullable warnings. Both properties are null at runtime until they
        /// are assigned, so a reader must not assume they are set.
        /// </summary>
        public OfferViewModel Offer { get; set; } = null!;
        public OfferPriceViewModel OfferPrice { get; set; } = null!;
        public string ProviderData { get; set; }

    }
}

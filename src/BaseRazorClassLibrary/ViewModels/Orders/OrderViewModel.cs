/*
 * Order form model that combines the ids of the offer, customer, optional reseller and provider
 * instance with subscription choices, a margin and tracking fields. Data annotations check the
 * name, term, frequency, quantity and reference lengths and take their messages from Resources.
 * Status and operation start out as a processing subscription creation.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using System.ComponentModel.DataAnnotations;

namespace BaseRazorClassLibrary.ViewModels.Orders
{
    public class OrderViewModel
    {
        public Guid OfferId { get; set; }
        public Guid CustomerId { get; set; }
        public Guid? ResellerId { get; set; }
        public Guid ProviderInstanceId { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.NameRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.NameMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string SubscriptionName { get; set; } = null!;
        [Required(ErrorMessageResourceName = nameof(Resources.TermDurationRequired), ErrorMessageResourceType = typeof(Resources))]
        public TermDuration TermDuration { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.BillingFrequencyRequired), ErrorMessageResourceType = typeof(Resources))]
        public BillingFrequency BillingFrequency { get; set; }
        public Segment Segment { get; set; }
        /// <summary>
        /// Quantity is nullable and starts at 1, so clearing the input leaves null and raises the
        /// Required message.
        /// </summary>
        [Required(ErrorMessageResourceName = nameof(Resources.QuantityRequired), ErrorMessageResourceType = typeof(Resources))]
        public int? Quantity { get; set; } = 1;
        public bool AutoRenewEnabled { get; set; } = true;
        /// <summary>
        /// ValidateComplexType lets Blazor's ObjectGraphDataAnnotationsValidator descend into the
        /// PriceMargin and check its own annotations as well.
        /// </summary>
        [ValidateComplexType]
        public PriceMargin SubscriptionMargin { get; set; } = null!;
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.InternalIdMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? SubscriptionInternalId { get; set; }
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.PONumberMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? PONumber { get; set; }
        /// <summary>
        /// New instances default to Processing status and the CreateSubscription operation.
        /// </summary>
        public OrderStatus Status { get; set; } = OrderStatus.Processing;
        public OrderOperationType Operation { get; set; } = OrderOperationType.CreateSubscription;
        public PriceViewModel? Price { get; set; }
        public DateTime CreatedDate { get; set; }
        public string? ProviderData { get; set; }
        public Guid? ParentSubscriptionId { get; set; }
        public string? ErrorMessage { get; set; }
    }
}

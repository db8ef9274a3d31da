/*
 * Lists a subscription with its customer and optional reseller. The reseller id and both names may
 * be null.
 */
namespace BaseRazorClassLibrary.ViewModels.Subscriptions
{
    public class SubscriptionsWithoutPECViewModel
    {
        public Guid SubscriptionId { get; set; }
        public string SubscriptionName { get; set; }
        public Guid? ResellerId { get; set; }
        public string? ResellerName { get; set; }
        public Guid CustomerId { get; set; }
        public string? CustomerName { get; set; }
    }
}

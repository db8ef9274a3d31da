/*
 * Lists a subscription whose consumption data is out of date, with its customer and optional
 * reseller. The parent id, last update and names may be null.
 */
namespace BaseRazorClassLibrary.ViewModels.Subscriptions
{
    public class OutdatedSubscriptionConsumptionViewModel
    {
        public Guid Id { get; set; }
        public Guid? ParentSubscriptionId { get; set; }
        public string SubscriptionName { get; set; }
        public DateTime? LastUpdate { get; set; }
        public Guid CustomerId { get; set; }
        public Guid? ResellerId { get; set; }
        public string? CustomerName { get; set; }
        public string? ResellerName { get; set; }
    }
}

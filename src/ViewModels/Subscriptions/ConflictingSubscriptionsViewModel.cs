/*
 * Pairs a portal-side and a provider-side subscription record of the same shape so they can be
 * shown side by side.
 */
namespace BaseRazorClassLibrary.ViewModels.Subscriptions
{
    public class ConflictingSubscriptionsViewModel
    {
        public SubscriptionConflictCheckInfoViewModel PortalSubscription { get; set; }
        public SubscriptionConflictCheckInfoViewModel ProviderSubscription { get; set; }
    }
}

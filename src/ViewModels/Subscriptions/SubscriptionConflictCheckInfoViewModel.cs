/*
 * Adds an end date and status to the base subscription fields for conflict comparison.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.ViewModels.Subscriptions
{
    public class SubscriptionConflictCheckInfoViewModel : SubscriptionBaseInfoViewModel
    {
        public DateTime EndDate { get; set; }
        public SubscriptionStatus Status { get; set; }
    }
}

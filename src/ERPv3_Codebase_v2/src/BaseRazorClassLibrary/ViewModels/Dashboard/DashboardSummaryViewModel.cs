/*
 * Dashboard counts; each is nullable, so a null count stays distinct from zero.
 */
namespace BaseRazorClassLibrary.ViewModels.Dashboard
{
    public class DashboardSummaryViewModel
    {
        public int? CustomerCount { get; set; }
        public int? ResellerCount { get; set; }
        public int? SubscriptionCount { get; set; }
        public int? SeatsCount { get; set; }
    }
}

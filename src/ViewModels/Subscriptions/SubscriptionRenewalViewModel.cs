/*
 * Holds a subscription due for renewal, with its owner names and a day count.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.ViewModels.Subscriptions
{
    public class SubscriptionRenewalViewModel
    {
        public Guid Id { get; set; }
        public string SubscriptionName { get; set; }
        /// <summary>
        /// DaysLeft is a stored value. Nothing here derives it from EndDate, so whoever fills the
        /// model must keep the two consistent.
        /// </summary>
        public int DaysLeft { get; set; }
        public DateTime EndDate { get; set; }
        public int Quantity { get; set; }
        public TermDuration TermDuration { get; set; }
        public Guid CustomerId { get; set; }       
        public Guid? ResellerId { get; set; }
        public string? CustomerName { get; set; }
        public string? ResellerName { get; set; }
    }
}

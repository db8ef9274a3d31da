/*
 * Holds a subscription as reported by a provider, with string identifiers, quantity and term.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.ViewModels.Subscriptions
{
    public class ProviderSubscriptionViewModel
    {
        public string Id { get; set; }
        /// <summary>
        /// Private setters mean code outside this class can read these three identifiers but cannot
        /// assign them.
        /// </summary>
        public string CustomerId { get; private set; }
        public string InstanceProviderId { get; private set; }
        public string? ResellerId { get; private set; }
        public string Name { get; set; }
        public int Quantity { get; set; }
        public TermDuration Term { get; set; }
    }
}

/*
 * Describes a target offer for moving a subscription, with its term, frequency, quantity and a
 * logo with a fallback.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.ViewModels.Subscriptions
{
    public class SubscriptionTransitionViewModel
    {
        public Guid? DestinationSubscriptionId { get; set; }
        public string OfferName { get; set; }
        public Guid OfferId { get; set; }
        public string ProviderOfferId { get; set; }
        public string ProviderOfferIdWithAvailability { get; set; }
        public string? ImageUrl { get; set; }
        public int? Quantity { get; set; }
        public TermDuration TermDuration { get; set; }
        public BillingFrequency BillingFrequency { get; set; }
        public string TransitionType { get; set; }

        /// <summary>
        /// Returns ImageUrl unless it is null, empty or only whitespace. In those cases, for
        /// example "  ", it returns a fixed generic offer logo address.
        /// </summary>
        public string GetImageUrl()
        {
            if (string.IsNullOrWhiteSpace(ImageUrl))
            {
                return "https://static.example/shared-static-files/generic_offer_logo.png";
            }
            return ImageUrl;
        }
    }
}

/*
 * Picks the base price of an offer that matches a term and billing frequency. Offer types that may
 * carry several prices within one term are matched on both values, falling back to any price for
 * that term. All other types are matched on the term alone.
 */
using System.Linq;
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.ViewModels.Offers;

namespace BaseRazorClassLibrary.Services
{
    public class OfferPriceService : IOfferPriceService
    {
        public OfferPriceViewModel GetPriceForTermAndBillingFrequency(OfferViewModel offer, TermDuration termDuration, BillingFrequency billingFrequency)
        {
            OfferPriceViewModel offerPrice;

            if (OfferType.SupportsHavingDifferentPricesWithinSameTerm(offer.OfferType))
            {
                // SingleOrDefault throws InvalidOperationException if two base prices share this
                // term and billing frequency. If a one-year term has monthly and annual prices,
                // asking for annual returns the annual one.
                offerPrice = offer.BasePrices.Where(x =>
                        x.TermDuration.Equals(termDuration)
                        && x.BillingFrequencies.Any(bf => bf.Equals(billingFrequency)))
                    .SingleOrDefault();

                if (offerPrice == null)
                {
                    // No price lists the requested frequency, so the first price for the term is
                    // used; the result is null only when the term has no price at all.
                    offerPrice = offer.BasePrices.Where(x => x.TermDuration.Equals(termDuration)).FirstOrDefault();
                }

                return offerPrice;
            }

            // Here the billing frequency is ignored: null if the term has no price,
            // InvalidOperationException if it has more than one.
            offerPrice = offer.BasePrices.Where(x => x.TermDuration.Equals(termDuration)).SingleOrDefault();
            return offerPrice;
        }
    }
}

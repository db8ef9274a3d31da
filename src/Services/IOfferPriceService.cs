/*
 * Declares a synchronous price lookup for an offer, term and billing frequency, with a nullable
 * result.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.ViewModels.Offers;

namespace BaseRazorClassLibrary.Services;

public interface IOfferPriceService
{
    OfferPriceViewModel? GetPriceForTermAndBillingFrequency(OfferViewModel offer, TermDuration termDuration, BillingFrequency billingFrequency);
}

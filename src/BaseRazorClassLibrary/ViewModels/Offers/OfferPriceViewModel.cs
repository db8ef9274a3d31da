/*
 * Price record for one term, segment and region that holds cost, revenue and ERP prices and the
 * allowed billing frequencies. Its two methods pick a frequency and price the cost with it.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;

namespace BaseRazorClassLibrary.ViewModels.Offers;

public class OfferPriceViewModel
{
    public TermDuration TermDuration { get; set; }
    public Segment Segment { get; set; }
    public CountryCodeViewModel Region { get; set; } = null!;
    public IList<BillingFrequency> BillingFrequencies { get; set; } = null!;
    public PriceViewModel CostPrice { get; set; } = null!;
    public PriceViewModel RevenuePrice { get; set; } = null!;
    public PriceViewModel ErpPrice { get; set; } = null!;

    public BillingFrequency GetShortestBillingFrequency()
    {
        // Picks in the fixed order Monthly, then Annual, then Triennial, so {Triennial, Annual}
        // yields Annual. Failing those it returns the first listed value, or the enum default when
        // the list is empty. BillingFrequencies must be assigned before this is called.
        if(BillingFrequencies.Contains(BillingFrequency.Monthly))
        {
            return BillingFrequency.Monthly;
        }

        if(BillingFrequencies.Contains(BillingFrequency.Annual))
        {
            return BillingFrequency.Annual;
        }

        if (BillingFrequencies.Contains(BillingFrequency.Triennial))
        {
            return BillingFrequency.Triennial;
        }

        return BillingFrequencies.FirstOrDefault();
    }

    public decimal GetCheapestPrice()
    {
        // Passes the cost price value and the frequency chosen above to TermDuration's
        // CalculatePriceWithBillingFrequency and returns its result unchanged.
        return TermDuration.CalculatePriceWithBillingFrequency(CostPrice.Value, GetShortestBillingFrequency());
    }
}

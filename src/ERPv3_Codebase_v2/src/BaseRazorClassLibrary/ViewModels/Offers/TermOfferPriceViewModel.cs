/*
 * One price entry for a term duration, with its billing frequencies, cost price and ERP price.
 */
using System.Collections.Generic;

using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;

namespace BaseRazorClassLibrary.ViewModels.Offers
{
    public class TermOfferPriceViewModel
    {
        public TermDuration TermDuration { get; set; }
        public IList<BillingFrequency> BillingFrequencies { get; set; }
        public PriceViewModel CostPrice { get; set; }
        public PriceViewModel ERPPrice { get; set; }
    }
}

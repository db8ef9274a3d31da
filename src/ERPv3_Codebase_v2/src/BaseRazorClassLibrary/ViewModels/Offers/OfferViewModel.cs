/*
 * Offer model whose pricing helpers all work on BasePrices, a filtered view of Prices. From it the
 * code picks the cheapest price, the available terms and the billing frequencies per term. It also
 * builds an EditableOfferViewModel whose monthly prices come from the first base price, divided by
 * the term length in months.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BaseRazorClassLibrary.ViewModels.Offers
{
    public class OfferViewModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
        public OfferType OfferType { get; set; }
        public BillingType BillingType { get; set; }
        public IList<OfferPriceViewModel> Prices { get; set; }
        /// <summary>
        /// Keeps every price except NoTerm prices on Marketplace offers. For a Marketplace offer
        /// with OneYear and NoTerm prices, only OneYear remains; other offer types keep both. It is
        /// re-evaluated on each access.
        /// </summary>
        public IEnumerable<OfferPriceViewModel> BasePrices => Prices.Where(p => !OfferType.Equals(OfferType.Marketplace) || !p.TermDuration.Equals(TermDuration.NoTerm));
        public string ProviderName { get; set; }
        public Guid? ProviderInstanceId { get; set; }
        public bool IsAddon { get; set; }
        public int MinQuantity { get; set; }
        public int MaxQuantity { get; set; }
        public bool HasPreRequisites { get; set; }
        public IList<string> PreRequisites { get; set; }
        public bool IsTrial { get; set; }
        public string ProviderOfferId { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Falls back to a fixed generic logo address when ImageUrl is null, empty or whitespace.
        /// </summary>
        public string GetImageUrl()
        {
            if (string.IsNullOrWhiteSpace(this.ImageUrl))
            {
                return "https://static.example/shared-static-files/generic_offer_logo.png";
            }

            return this.ImageUrl;
        }

        /// <summary>
        /// Returns null when there are no base prices. OrderBy is stable, so on a tie the earlier
        /// entry in Prices wins.
        /// </summary>
        public OfferPriceViewModel GetCheapestOfferPrice()
        {
            return BasePrices
                .OrderBy(x => x.GetCheapestPrice())
                .FirstOrDefault();
        }

        public IList<TermDuration> GetOfferTerms()
        {
            return BasePrices
                .Select(x => x.TermDuration)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Gathers the distinct billing frequencies of every base price with the given term, in
        /// first-seen order; an empty list means no base price has that term.
        /// </summary>
        public IList<BillingFrequency> GetOfferTermBillingFrequencies(TermDuration termDuration)
        {
            IList<BillingFrequency> offerTermBillingFrequencies = new List<BillingFrequency>();

            foreach (OfferPriceViewModel bp in BasePrices.Where(x => x.TermDuration.Equals(termDuration)))
            {
                foreach (BillingFrequency billingFrequency in bp.BillingFrequencies)
                {
                    if (!offerTermBillingFrequencies.Any(bf => bf.Equals(billingFrequency)))
                    {
                        offerTermBillingFrequencies.Add(billingFrequency);
                    }
                }
            }

            return offerTermBillingFrequencies;
        }

        /// <summary>
        /// Throws ArgumentNullException without a provider instance id. Through the price helpers
        /// it also throws ArgumentException when there are no base prices. ERPPrice and ListPrice
        /// both come from the first base price only.
        /// </summary>
        public EditableOfferViewModel ToEditableOfferViewModel()
        {
            if (!ProviderInstanceId.HasValue)
            {
                throw new ArgumentNullException(nameof(ProviderInstanceId));
            }

            return new EditableOfferViewModel
            {
                Id = Id,
                Name = Name,
                Description = Description,
                ImageUrl = ImageUrl,
                OfferType = OfferType,
                ProviderOfferId = ProviderOfferId,
                ProviderInstanceId = ProviderInstanceId!.Value,
                BillingType = BillingType,
                ERPPrice = GetMonthlyERPPrice(),
                ListPrice = GetMonthlyListPrice(),
                Terms = BasePrices.Select(x => x.TermDuration).Distinct().ToList(),
                BillingFrequencies = BasePrices.SelectMany(x => x.BillingFrequencies).Distinct().ToList(),
                IsAddon = IsAddon,
                MinQuantity = MinQuantity,
                MaxQuantity = MaxQuantity,
                PreRequisites = PreRequisites.ToList()
            };
        }

        /// <summary>
        /// Uses the first base price in Prices order, not the cheapest. An ErpPrice of 120 on a
        /// OneYear term gives 10.
        /// </summary>
        public decimal GetMonthlyERPPrice()
        {
            var basePrice = BasePrices.FirstOrDefault();
            if (basePrice == null)
            {
                throw new ArgumentException($"The offer does not have any prices.");
            }

            return CalculateMonthlyPriceByTermAndFullPrice(basePrice.TermDuration, basePrice.ErpPrice.Value);
        }

        /// <summary>
        /// The "list" price is derived from the first base price's CostPrice, with the same
        /// per-month division as the ERP price.
        /// </summary>
        public decimal GetMonthlyListPrice()
        {
            var basePrice = BasePrices.FirstOrDefault();
            if (basePrice == null)
            {
                throw new ArgumentException($"The offer does not have any prices.");
            }

            return CalculateMonthlyPriceByTermAndFullPrice(basePrice.TermDuration, basePrice.CostPrice.Value);
        }

        /// <summary>
        /// Converts a whole-term price to a monthly price. OneMonth and NoTerm count as 1 month;
        /// the year terms count as 12, 24, 36, 60 or 72. Any other term throws. For example, 360
        /// over ThreeYears gives 10.
        /// </summary>
        private decimal CalculateMonthlyPriceByTermAndFullPrice(TermDuration term, decimal fullTermPrice)
        {
            if (term == null)
            {
                throw new ArgumentNullException(nameof(term));
            }

            byte termInMonths;
            if (term == TermDuration.OneMonth || term == TermDuration.NoTerm)
            {
                termInMonths = 1;
            }
            else if (term == TermDuration.OneYear)
            {
                termInMonths = 12;
            }
            else if (term == TermDuration.TwoYears)
            {
                termInMonths = 24;
            }
            else if (term == TermDuration.ThreeYears)
            {
                termInMonths = 36;
            }
            else if (term == TermDuration.FiveYears)
            {
                termInMonths = 60;
            }
            else if (term == TermDuration.SixYears)
            {
                termInMonths = 72;
            }
            else
            {
                throw new Exception($"The ´{term.Name}´ term is invalid to calculate the monthly price.");
            }

            return fullTermPrice / termInMonths;
        }
    }
}

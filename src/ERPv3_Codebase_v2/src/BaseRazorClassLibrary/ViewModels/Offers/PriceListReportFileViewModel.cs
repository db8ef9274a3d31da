/*
 * Price list report request: provider instance, market and offer type are required, while reseller
 * and customer ids are optional filters. Required on the nullable Guid makes a null provider
 * instance fail validation.
 */
using BaseRazorClassLibrary.Shared.ResourceFiles;
using System;
using System.ComponentModel.DataAnnotations;

namespace BaseRazorClassLibrary.ViewModels.Offers
{
    public class PriceListReportFileViewModel
    {
        [Required(ErrorMessageResourceName = nameof(Resources.ProviderInstanceRequired), ErrorMessageResourceType = typeof(Resources))]
        public Guid? ProviderInstanceId { get; set; }
        public Guid? ResellerId { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.MarketRequired), ErrorMessageResourceType = typeof(Resources))]
        public string? Market { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.OfferTypeRequired), ErrorMessageResourceType = typeof(Resources))]
        public string? OfferType { get; set; }
        public Guid? CustomerId { get; set; }
    }
}

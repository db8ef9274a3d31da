/*
 * Offer edit form model whose data-annotation attributes validate user input, each pointing its
 * error text at a named entry in the shared Resources file. The four public constants are the
 * Range bounds for quantity and price, and other code can read them too. OfferType and BillingType
 * start at License, the lists start empty, and the attached image is kept out of System.Text.Json
 * output.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace BaseRazorClassLibrary.ViewModels.Offers;

public class EditableOfferViewModel
{ 
    /// <summary>
    /// Quantity bounds used by the Range attributes below, so both MinQuantity and MaxQuantity must
    /// lie in 1 through 999999999 and 0 fails.
    /// </summary>
    public const int DefaultMinQuantity = 1;
    public const int DefaultMaxQuantity = 999999999;
    /// <summary>
    /// Price bounds passed to Range as doubles, so the decimal ListPrice and ERPPrice must lie in
    /// 0.0 through 999999999.99: 0 passes and any negative price fails.
    /// </summary>
    public const double DefaultMinPrice = 0.0d;
    public const double DefaultMaxPrice = 999999999.99d;

    public Guid? Id { get; set; }
    public string? ImageUrl { get; set; }

    [Required(ErrorMessageResourceName = nameof(Resources.OfferProviderInstanceIdRequired), ErrorMessageResourceType = typeof(Resources))]
    public Guid ProviderInstanceId { get; set; }

    [Required(ErrorMessageResourceName = nameof(Resources.OfferNameRequired), ErrorMessageResourceType = typeof(Resources))]
    [MaxLength(255, ErrorMessageResourceName = nameof(Resources.OfferNameMaxLength), ErrorMessageResourceType = typeof(Resources))]
    public string Name { get; set; } = string.Empty;

    [Required(ErrorMessageResourceName = nameof(Resources.OfferProviderOfferIdRequired), ErrorMessageResourceType = typeof(Resources))]
    [MaxLength(255, ErrorMessageResourceName = nameof(Resources.OfferProviderOfferIdMaxLength), ErrorMessageResourceType = typeof(Resources))]
    public string ProviderOfferId { get; set; } = string.Empty;
    /// <summary>
    /// Description has no Required or MaxLength attribute, so an empty string passes validation.
    /// </summary>
    public string Description { get; set; } = string.Empty;

    [Required(ErrorMessageResourceName = nameof(Resources.OfferOfferTypeRequired), ErrorMessageResourceType = typeof(Resources))]
    public OfferType OfferType { get; set; } = OfferType.License;

    [Required(ErrorMessageResourceName = nameof(Resources.OfferBillingTypeRequired), ErrorMessageResourceType = typeof(Resources))]
    public BillingType BillingType { get; set; } = BillingType.License;
    /// <summary>
    /// These lists and IsAddon carry no validation attributes, and the lists start empty rather
    /// than null.
    /// </summary>
    public List<string> PreRequisites { get; set; } = new();
    public List<TermDuration> Terms { get; set; } = new();
    public List<BillingFrequency> BillingFrequencies { get; set; } = new();
    public bool IsAddon { get; set; }
    [Required(ErrorMessageResourceName = nameof(Resources.OfferMinQuantityRequired), ErrorMessageResourceType = typeof(Resources))]
    [Range(DefaultMinQuantity,
        DefaultMaxQuantity,
        ErrorMessageResourceName = nameof(Resources.OfferMinQuantityRange),
        ErrorMessageResourceType = typeof(Resources))]
    public int MinQuantity { get; set; }
    [Required(ErrorMessageResourceName = nameof(Resources.OfferMaxQuantityRequired), ErrorMessageResourceType = typeof(Resources))]
    [Range(DefaultMinQuantity,
        DefaultMaxQuantity,
        ErrorMessageResourceName = nameof(Resources.OfferMaxQuantityRange),
        ErrorMessageResourceType = typeof(Resources))]
    public int MaxQuantity { get; set; }
    [Required(ErrorMessageResourceName = nameof(Resources.OfferListPriceRequired), ErrorMessageResourceType = typeof(Resources))]
    [Range(DefaultMinPrice,
        DefaultMaxPrice,
        ErrorMessageResourceName = nameof(Resources.OfferListPriceRange),
        ErrorMessageResourceType = typeof(Resources))]
    public decimal ListPrice { get; set; }
    [Required(ErrorMessageResourceName = nameof(Resources.OfferERPPriceRequired), ErrorMessageResourceType = typeof(Resources))]
    [Range(DefaultMinPrice,
        DefaultMaxPrice,
        ErrorMessageResourceName = nameof(Resources.OfferERPPriceRange),
        ErrorMessageResourceType = typeof(Resources))]
    public decimal ERPPrice { get; set; }

    /// <summary>
    /// JsonIgnore drops the image object when this model is serialized with System.Text.Json and
    /// leaves it null when the model is deserialized.
    /// </summary>
    [JsonIgnore]
    public ImageFile? ImageFile { get; set; }
}

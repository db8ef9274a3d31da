/*
 * List entry for an offer that holds display fields, an optional price and term prices, plus a
 * logo URL getter with a fallback.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.ViewModels.Offers;

public class OfferListItem
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
    public string? Description { get; set; }
    public string? ImageUrl { get; set; }
    public OfferType OfferType { get; set; }
    public BillingType BillingType { get; set; }
    public OfferPriceViewModel? Price { get; set; }
    public string? ProviderName { get; set; }
    public bool IsAddon { get; set; }
    public string? ProviderOfferId { get; set; }
    public List<TermOfferPriceViewModel>? TermOfferPrices { get; set; }
    public bool IsDisabled { get; set; }
    
    public string GetImageUrl()
    {
        // A null, empty or whitespace-only ImageUrl, for example "  ", yields a fixed generic
        // offer logo address, and any other value is returned as stored.
        if (string.IsNullOrWhiteSpace(ImageUrl))
        {
            return "https://static-files.example/shared-static-files/generic_offer_logo.png";
        }

        return ImageUrl;
    }
}

/*
 * Holds offer API routes under /v1/Offers: fixed action routes as constants, and per-offer routes
 * built on GetOffer. The action constants sit directly under the base, at the same level where an
 * offer Guid goes.
 */
namespace BaseRazorClassLibrary.Routes;

public static class OffersEndpoints
{
    public const string Base = "/v1/Offers";
    /// <summary>
    /// Gives the per-offer prefix; for example, GetOfferRevenuePrice(g) gives
    /// /v1/Offers/g/revenue-price and UpdateOfferEnabledStatus(g) gives /v1/Offers/g/enabled.
    /// </summary>
    public static string GetOffer(Guid id)
        => $"{Base}/{id}";

    public static string GetOfferRevenuePrice(Guid id)
        => GetOffer(id) + "/revenue-price";

    public const string UploadPriceListFile = $"{Base}/upload-price-list-file";

    public const string GetOfferByPreRequisiteAndOfferType = $"{Base}/get-offer-by-pre-requisite-and-offer-type";
    public const string UploadGenericOfferImage = $"{Base}/upload-generic-offer-image";

    public static string GetPreRequisiteOffers(Guid id)
        => GetOffer(id) + "/pre-requisite-offers";

    public const string CreatePriceListReport = $"{Base}/price-list-files";

    public static string UpdateOfferEnabledStatus(Guid id)
        => GetOffer(id) + "/enabled";

    public const string GetSubscriptionNextTermOfferId = $"{Base}/get-subscription-next-term-offer-id";

    public const string GetAllMarketplacePublishers = $"{Base}/get-all-marketplace-publishers";

    public const string GetSelectedMarketplacePublishers = $"{Base}/get-selected-marketplace-publishers";

    public const string UpdateSelectedMarketplacePublishers = $"{Base}/update-selected-marketplace-publishers";
}

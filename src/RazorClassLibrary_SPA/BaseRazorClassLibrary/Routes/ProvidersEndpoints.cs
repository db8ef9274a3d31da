/*
 * Holds provider API routes under /v1/Providers; the instance routes build on the Instances
 * constant.
 */
namespace BaseRazorClassLibrary.Routes;

public static class ProvidersEndpoints
{
    public const string Base = "/v1/Providers";
    public const string CreateInstance = $"{Base}/CreateInstance";
    public const string GetPartnerInformationFromProvider = $"{Base}/GetPartnerInformationFromProvider";

    public const string Instances = $"{Base}/Instances";
    public static string GetProviderInstance(Guid id)
        => $"{Instances}/{id}";

    /// <summary>
    /// For id g this gives /v1/Providers/Instances/g/InstanceProviderId.
    /// </summary>
    public static string GetInstanceIdOnProvider(Guid id)
        => GetProviderInstance(id) + "/InstanceProviderId";

    /// <summary>
    /// This literal segment sits at the same level as an instance id under Instances.
    /// </summary>
    public const string GetInstancesThatSupportLicenseLegacyOfferType = $"{Instances}/SupportLicenseLegacyOfferType";

    public const string UploadProviderInstanceImage = $"{Base}/UploadProviderInstanceImage";
}

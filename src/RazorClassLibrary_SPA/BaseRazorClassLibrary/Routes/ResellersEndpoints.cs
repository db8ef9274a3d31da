/*
 * Builds reseller API routes under /v1/Resellers. Per-reseller routes put the id right after the
 * base. Some write this inline as {Base}/{id} and others call GetReseller, but both give the same
 * prefix. The validation, profile and agreement routes are fixed constants not tied to an id.
 */
namespace BaseRazorClassLibrary.Routes;

public static class ResellersEndpoints
{
    public const string Base = "/v1/Resellers";

    public const string IndirectResellerRelationship = $"{Base}/indirect-reseller-relationship";

    public const string MpnProfile = $"{Base}/mpn-profile";

    public const string MicrosoftPartnerAgreementSignatureStatus = $"{Base}/microsoft-partner-agreement-signature-status";

    public static string GetReseller(Guid id)
        => $"{Base}/{id}";

    public static string GetResellerCustomers(Guid id)
       => $"{Base}/{id}/Customers";

    public static string UpdateMargins(Guid id, Guid providerInstanceId)
        => $"{Base}/{id}/margins/{providerInstanceId}";

    public static string ResellerInternalIdentifier(Guid id)
        => $"{Base}/{id}/internal-identifier";

    public static string AccountInfo(Guid id)
        => $"{Base}/{id}/account-info";

    public static string AddCustomDomain(Guid id)
        => $"{Base}/{id}/custom-domain";
    
       public static string AddAzureCustomDomain(Guid id)
        => $"{Base}/{id}/azure-custom-domain";

    public const string ValidateCustomDomain = $"{Base}/validate-custom-domain";

    /// <summary>
    /// domain is inserted as given, so reseller r and domain example.com give
    /// /v1/Resellers/r/dns-records/example.com.
    /// </summary>
    public static string GetDNSRecordsForDomain(Guid id, string domain)
        => $"{Base}/{id}/dns-records/{domain}";

    public static string InvoiceSettings(Guid id)
        => $"{Base}/{id}/invoice-settings";
    public static string UpdateSecondaryMpnIds(Guid id, Guid providerInstanceId)
        => $"{GetReseller(id)}/secondary-mpn-ids/{providerInstanceId}";

    /// <summary>
    /// Although this is a method, its result is fixed: /v1/Resellers/validations/secondary-mpn-ids.
    /// </summary>
    public static string ValidateSecondaryMpnIds()
        => $"{Base}/validations/secondary-mpn-ids";

    public static string AddProviderInstance(Guid id)
        => $"{Base}/{id}/provider-instances";

    public static string UpdateEmailRecipients(Guid id, Guid providerInstanceId)
        => $"{GetReseller(id)}/email-recipients/{providerInstanceId}";
}

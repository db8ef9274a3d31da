/*
 * Builds provider-instance API routes under /v1/provider-instances, with each per-instance path
 * extending ProviderInstance(id).
 */
namespace BaseRazorClassLibrary.Routes;

public static class ProviderInstancesEndpoints
{
    public const string Base = "/v1/provider-instances";

    public static string ProviderInstance(Guid id)
        => $"{Base}/{id}";

    public static string GetProviderInstanceCustomers(Guid id)
        => ProviderInstance(id) + "/customers";

    /// <summary>
    /// customerId is a string appended as given, so instance p and customer c give
    /// /v1/provider-instances/p/customers/c. The importable-subscriptions route extends the same
    /// prefix.
    /// </summary>
    public static string ImportProviderInstanceCustomer(Guid providerInstanceId, string customerId)
        => ProviderInstance(providerInstanceId) + "/customers/" + customerId;

    public static string GetCustomerProviderInstanceSubscriptions(Guid providerInstanceId, string customerId)
        => ProviderInstance(providerInstanceId) + "/customers/" + customerId + "/importable-subscriptions";

    public static string GetProviderInstancesBillingCurrencies()
        => $"{Base}/billing-currencies";
}

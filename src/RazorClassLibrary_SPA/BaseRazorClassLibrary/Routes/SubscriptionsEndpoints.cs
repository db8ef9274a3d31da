/*
 * Builds subscription API routes. Most are scoped to a customer through GetSubscriptions and
 * GetSubscription, which nest as v1/customers/{customerId}/subscriptions/{id}, and action routes
 * append one more segment to that. Routes that span all customers are written out as
 * v1/subscriptions/... literals rather than derived from Base.
 */
namespace BaseRazorClassLibrary.Routes;

public static class SubscriptionsEndpoints
{
    /// <summary>
    /// Unlike the other route classes shown, Base has no leading slash, so every path built here is
    /// relative.
    /// </summary>
    public const string Base = "v1";

    /// <summary>
    /// Example: customer c gives v1/customers/c/subscriptions, and GetSubscription(c, s) then gives
    /// v1/customers/c/subscriptions/s.
    /// </summary>
    public static string GetSubscriptions(Guid customerId)
        => $"{Base}/customers/{customerId}/subscriptions";

    /// <summary>
    /// The offer routes hang off the customer's subscription collection rather than off a single
    /// subscription: v1/customers/{c}/subscriptions/offers/{offerId}/has-base-product.
    /// </summary>
    public static string HasBaseProduct(Guid customerId, Guid offerId)
        => $"{GetSubscriptions(customerId)}/offers/{offerId}/has-base-product";
    public static string GetSubscription(Guid customerId, Guid id)
        => $"{GetSubscriptions(customerId)}/{id}";

    public static string SuspendSubscription(Guid customerId, Guid id)
        => GetSubscription(customerId, id) + "/suspend";

    public static string ReactivateSubscription(Guid customerId, Guid id)
        => GetSubscription(customerId, id) + "/reactivate";

    public static string UpdateSubscriptionPriceMargin(Guid customerId, Guid id)
        => GetSubscription(customerId, id) + "/price-margin";

    public static string UpdateSubscriptionInternalId(Guid customerId, Guid id)
        => GetSubscription(customerId, id) + "/internal-id";

    public static string UpdateSubscriptionPONumber(Guid customerId, Guid id)
        => GetSubscription(customerId, id) + "/po-number";

    public static string GetAzureEntitlements(Guid customerId, Guid id)
        => GetSubscription(customerId, id) + "/azure-entitlements";

    public static string GetSubscriptionUsageRevenuePrice(Guid customerId, Guid id)
         => GetSubscription(customerId, id) + "/subscription-usage-revenue-price";

    public static string UpdateSubscriptionAssociatedReseller(Guid customerId, Guid id)
        => GetSubscription(customerId, id) + "/associated-reseller";

    public static string GetSubscriptionEligibleTransitions(Guid customerId, Guid id)
        => GetSubscription(customerId, id) + "/eligible-transitions";

    public static string GetEligibleSubscriptions(Guid customerId, Guid id)
       => GetSubscription(customerId, id) + "/eligible-for-upgrade";

    public static string UpgradeSubscription(Guid customerId, Guid id)
      => GetSubscription(customerId, id) + "/upgrade";

    public static string GetBaseProduct(Guid customerId, Guid offerId)
        => $"{GetSubscriptions(customerId)}/offers/{offerId}/base-product";

    /// <summary>
    /// Builds the same prefix as GetSubscription directly, so RenameEntitlement(c, s) gives
    /// v1/customers/c/subscriptions/s/name.
    /// </summary>
    public static string RenameEntitlement(Guid customerId, Guid subscriptionId)
        => $"{GetSubscriptions(customerId)}/{subscriptionId}/name";

    /// <summary>
    /// With a customer id the route is customer-scoped; with null it falls back to the
    /// all-customers literal v1/subscriptions/upcoming-subscriptions-renewals.
    /// </summary>
    public static string GetSubscriptionUpcomingRenewals(Guid? customerId)
        => customerId.HasValue ? $"{GetSubscriptions(customerId.Value)}/upcoming-subscriptions-renewals" : "v1/subscriptions/upcoming-subscriptions-renewals";

    public static string SyncSubscription(Guid customerId, Guid id)
        => GetSubscription(customerId, id) + "/sync";

    public static string GetRevenuePrice(Guid customerId, Guid subscriptionId)
        => GetSubscription(customerId, subscriptionId) + "/revenue-price";
    /// <summary>
    /// userEmail is inserted into the path as given, after the grant-owner-access segment.
    /// </summary>
    public static string GrantOwnerAccessToAzureEntitlement(Guid customerId, Guid subscriptionId, string userEmail)
     => $"{GetSubscriptions(customerId)}/{subscriptionId}/grant-owner-access/{userEmail}";

    public static string SetMonthlyBudget(Guid customerId, Guid subscriptionId)
           => $"{GetSubscriptions(customerId)}/{subscriptionId}/monthly-budget";

    public static string HasAzureEntitlements(Guid customerId, Guid id)
        => GetSubscription(customerId, id) + "/has-azure-entitlements";
    public static string GetSubscriptionsEndDates(Guid customerId)
        => GetSubscriptions(customerId) + "/custom-term-end-dates";

    public static string GetSubscriptionMigrationEligibility(Guid customerId, Guid id)
        => GetSubscription(customerId, id) + "/migration-eligibility";

    public static string SubscriptionMigration(Guid customerId, Guid id)
       => GetSubscription(customerId, id) + "/migration";

    /// <summary>
    /// The three outdated-consumption routes share the prefix
    /// v1/subscriptions/outdated-subscription-consumptions; two of them add /files or /count.
    /// </summary>
    public static string GetOutdatedSubscriptionConsumptions()
        => $"v1/subscriptions/outdated-subscription-consumptions";

    public static string CreateOutdatedSubscriptionConsumptionsReportFile()
        => "v1/subscriptions/outdated-subscription-consumptions/files";

    public static string GetOutdatedSubscriptionConsumptionsCount()
        => $"v1/subscriptions/outdated-subscription-consumptions/count";

    public static string GetSubscriptionAuditLogs(Guid customerId, Guid id)
        => GetSubscription(customerId, id) + "/audit-logs";

    /// <summary>
    /// The no-PEC routes share v1/subscriptions/no-pec; the others add /count or /export.
    /// </summary>
    public static string GetSubscriptionsWithoutPEC()
        => "v1/subscriptions/no-pec";

    public static string GetResourcesWithoutPEC(Guid customerId, Guid id)
        => GetSubscription(customerId, id) + "/resources/no-pec";

    public static string GetSubscriptionsWithoutPECCount()
        => "v1/subscriptions/no-pec/count";
        
    /// <summary>
    /// Takes no customer: the subscription id goes straight after Base, giving
    /// v1/{subscriptionId}/conflicts.
    /// </summary>
    public static string GetSubscriptionConflicts(Guid subscriptionId)
        => $"{Base}/{subscriptionId}/conflicts";

    public static string SubscriptionsWithoutPECExport()
        => "v1/subscriptions/no-pec/export";
}

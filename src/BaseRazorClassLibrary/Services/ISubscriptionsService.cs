/*
 * Declares subscription operations: paged search, single lookup, lifecycle actions (cancel,
 * suspend, reactivate, sync), field updates, transitions and upgrades, renewals, pricing, and
 * reports on outdated consumption and on subscriptions without PEC. Many members are scoped by a
 * customer id plus a subscription id, and most state-changing ones return the raw
 * HttpResponseMessage. Reseller ids appear as a string in some members and as a Guid? in others,
 * so callers must supply whichever form each member expects.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.ViewModels.AuditLogs;
using BaseRazorClassLibrary.ViewModels.Subscriptions;
using System.Net.Http;

namespace BaseRazorClassLibrary.Services;

public interface ISubscriptionsService
{
    /// <summary>
    /// Status and offer-type filters are sets, so a value added twice counts once. pageSize follows
    /// searchValue here, while the other paged members put it right after pageNumber. The
    /// CancellationToken is optional.
    /// </summary>
    Task<PagedCollection<SubscriptionListItem>> GetSubscriptions(int pageNumber, string searchValue, int pageSize, SortFilter sortFilter, HashSet<SubscriptionStatus> filteredStatuses, HashSet<OfferType> filteredOfferTypes, Guid customerId, string resellerId, CancellationToken cancellationToken = default);
    Task<SubscriptionViewModel> GetSubscriptionById(Guid customerId, Guid subscriptionId, CancellationToken cancellationToken);
    /// <summary>
    /// Takes resellerId as a nullable Guid, while GetBaseProduct takes it as a string; both also
    /// need the offer and provider instance ids.
    /// </summary>
    Task<bool> HasBaseProduct(Guid customerId, Guid offerId, Guid? resellerId, Guid providerInstanceId, CancellationToken cancellationToken);
    Task<HttpResponseMessage> CancelSubscription(Guid customerId, Guid subscriptionId, CancellationToken cancellationToken);
    Task<HttpResponseMessage> SuspendSubscription(Guid customerId, Guid subscriptionId, CancellationToken cancellationToken);
    Task<HttpResponseMessage> ReactivateSubscription(Guid customerId, Guid subscriptionId, CancellationToken cancellationToken);
    Task<HttpResponseMessage> UpdateSubscription(Guid customerId, Guid subscriptionId, SubscriptionBaseInfoViewModel subscriptionBaseInfo, CancellationToken cancellationToken);
    Task<HttpResponseMessage> UpdateSubscriptionPriceMargin(Guid customerId, Guid subscriptionId, PriceMargin priceMargin, CancellationToken cancellationToken);
    Task<HttpResponseMessage> UpdateSubscriptionInternalId(Guid customerId, Guid subscriptionId, string internalId, CancellationToken cancellationToken);
    Task<HttpResponseMessage> UpdateSubscriptionPONumber(Guid customerId, Guid subscriptionId, string poNumber, CancellationToken cancellationToke);
    Task<HttpResponseMessage> UpdateSubscriptionAssociatedReseller(Guid customerId, Guid subscriptionId, Guid? resellerId, CancellationToken cancellationToken);
    /// <summary>
    /// The subscription id comes first here as id, before customerId, which is the reverse of the
    /// order used by most other members.
    /// </summary>
    Task<IEnumerable<SubscriptionTransitionViewModel>> GetSubscriptionEligibleTransitions(Guid id, Guid customerId, CancellationToken cancellationToken);
    Task<List<SubscriptionListItem>> GetEligibleSubscriptions(Guid customerId, Guid subscriptionId, Guid offerId, string resellerId, CancellationToken cancellationToken);
    /// <summary>
    /// Takes a SubscriptionTransitionViewModel, the same type GetSubscriptionEligibleTransitions
    /// yields.
    /// </summary>
    Task<HttpResponseMessage> UpgradeSubscription(Guid customerId, Guid subscriptionId, SubscriptionTransitionViewModel subscriptionTransition, CancellationToken cancellationToken);
    Task<PagedCollection<SubscriptionRenewalViewModel>> GetUpcomingSubscriptionRenewals(int pageNumber, int pageSize, Guid? customerId, Guid? resellerId, CancellationToken cancellationToken);
    Task<HttpResponseMessage> SyncSubscription(Guid customerId, Guid subscriptionId, CancellationToken cancellationToken);
    /// <summary>
    /// customPriceMargin defaults to null and sits after the CancellationToken, so it must be
    /// passed last or by name.
    /// </summary>
    Task<PriceViewModel> GetRevenuePrice(Guid customerId, Guid subscriptionId, BillingFrequency billingFrequency, CancellationToken cancellationToken, PriceMargin customPriceMargin = null);
    Task<SubscriptionListItem> GetBaseProduct(Guid customerId, Guid offerId, string resellerId, Guid providerInstanceId, CancellationToken cancellationToken);
    /// <summary>
    /// Paged by provider instance with an optional reseller filter. The matching count takes only
    /// the reseller filter and the report-file request only the provider instance, so the three are
    /// not filtered alike.
    /// </summary>
    Task<PagedCollection<OutdatedSubscriptionConsumptionViewModel>> GetOutdatedSubscriptionConsumptions(Guid providerInstanceId, int pageNumber, int pageSize, Guid? resellerId, CancellationToken cancellationToken);
    Task<HttpResponseMessage> CreateOutdatedSubscriptionConsumptionsReportFile(Guid providerInstanceId, CancellationToken cancellationToken);
    Task<int> GetOutdatedSubscriptionConsumptionsCount(Guid? resellerId, CancellationToken cancellationToken);
    Task<PagedCollection<SynchronizableAuditLogViewModel>> GetSubscriptionAuditLogs(Guid subscriptionId, Guid customerId, int pageNumber, int pageSize, CancellationToken cancellationToken);
    Task<PagedCollection<SubscriptionsWithoutPECViewModel>> GetSubscriptionsWithoutPEC(int pageNumber, int pageSize, Guid? resellerId, CancellationToken cancellationToken);
    /// <summary>
    /// Returns a bare Task rather than a response or data, so the caller gets no export result back
    /// from this call.
    /// </summary>
    Task RequestSubscriptionsWithoutPecExport(CancellationToken cancellationToken);
    Task<List<ResourcesWithoutPECViewModel>> GetResourcesWithoutPEC(Guid customerId, Guid subscriptionId, CancellationToken cancellationToken);
    /// <summary>
    /// Takes no reseller filter, unlike the paged listing it accompanies.
    /// </summary>
    Task<int> GetSubscriptionsWithoutPECCount(CancellationToken cancellationToken);
    /// <summary>
    /// Takes a single SubscriptionStatus rather than the status set used by GetSubscriptions.
    /// </summary>
    Task<bool> HasSubscriptions(Guid customerId, Guid providerInstanceId, SubscriptionStatus subscriptionStatus, CancellationToken cancellationToken);
    Task<ConflictingSubscriptionsViewModel> GetSubscriptionConflicts(Guid subscriptionId, CancellationToken cancellationToken);
}

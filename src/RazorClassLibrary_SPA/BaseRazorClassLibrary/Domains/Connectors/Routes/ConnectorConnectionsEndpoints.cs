/*
 * Builds the relative API paths for connector connections and for the resources under one
 * connection. Most builders extend ById, so their paths start with
 * /v1/connectors/connections/{connectionId}. The mapping, mapping-eligibility and
 * subscription-connection builders start from the customer or offer side instead, under
 * /v1/customers or /v1/offers. Guids are written in their default hyphenated form.
 */
namespace BaseRazorClassLibrary.Routes
{
    public static class ConnectorConnectionsEndpoints
    {
        public const string Base = "/v1/connectors/connections";

        /// <summary>
        /// Example: the id 3f2504e0-4f89-11d3-9a0c-0305e82c3301 gives
        /// /v1/connectors/connections/3f2504e0-4f89-11d3-9a0c-0305e82c3301.
        /// </summary>
        public static string ById(Guid connectionId)
            => $"{Base}/{connectionId}";

        public static string Offers(Guid connectionId)
            => $"{ById(connectionId)}/offers";

        public static string PossibleOffers(Guid connectionId)
            => $"{ById(connectionId)}/possible-offers";

        public static string Customers(Guid connectionId)
            => $"{ById(connectionId)}/customers";

        public static string PossibleCustomers(Guid connectionId)
            => $"{ById(connectionId)}/possible-customers";

        public static string MappedCustomers(Guid connectionId)
            => $"{ById(connectionId)}/mapped-customers";

        public static string Subscriptions(Guid connectionId)
            => $"{ById(connectionId)}/subscriptions";

        public static string PossibleContractsForSubscriptionConnection(Guid connectionId)
            => $"{ById(connectionId)}/subscriptions/possible-contracts";

        /// <summary>
        /// Places the connection-subscription id below Subscriptions, giving
        /// .../connections/{connectionId}/subscriptions/{connectionSubscriptionId}/synchronizations.
        /// </summary>
        public static string SubscriptionsSynchronizations(Guid connectionId, Guid connectionSubscriptionId)
            => $"{Subscriptions(connectionId)}/{connectionSubscriptionId}/synchronizations";

        public static string CustomerConnectionMapping(Guid customerId, Guid connectionId)
            => $"/v1/customers/{customerId}/connectors/connections/{connectionId}/mapping";

        public static string OfferConnectionMapping(Guid offerId, Guid connectionId)
            => $"/v1/offers/{offerId}/connectors/connections/{connectionId}/mapping";

        public static string OfferMappingEligibility(Guid offerId, Guid connectionId)
           => $"/v1/offers/{offerId}/connectors/connections/{connectionId}/mapping-eligibility";
     
        public static string PossibleContractsForOrder(Guid connectionId)
            => $"{ById(connectionId)}/orders/possible-contracts";

        /// <summary>
        /// Calling ToString on the Guid gives the same text as interpolating it, so the path is
        /// .../connections/{connectionId}/orders/{orderId}.
        /// </summary>
        public static string TriggerSubscriptionMapping(Guid connectionId, Guid orderId)
            => $"{ById(connectionId)}/orders/{orderId.ToString()}";

        public static string SubscriptionConnectionBySubscriptionId(Guid customerId, Guid subscriptionId)
            => $"/v1/customers/{customerId}/subscriptions/{subscriptionId}/connection";

        /// <summary>
        /// Chains through Customers, so the path reads
        /// .../connections/{connectionId}/customers/{customerId}/subscriptions/{subscriptionId}/quantity.
        /// </summary>
        public static string ConnectionSubscriptionQuantity(Guid connectionId, Guid customerId, Guid subscriptionId)
            => $"{Customers(connectionId)}/{customerId}/subscriptions/{subscriptionId}/quantity";
    }
}

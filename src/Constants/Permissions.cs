/*
 * Defines permission names as 'Area.Action' strings, with actions View, Create, Manage and, for
 * connector mappings, Map. A permission is identified by its string value, so renaming a constant
 * is harmless but editing its value changes which permission it denotes. Areas differ in which
 * actions exist, and some have a single action.
 */
namespace BaseRazorClassLibrary.Constants
{
    public static class Permissions
    {
        /// <summary>
        /// Full trio pattern of View, Create and Manage, repeated for users, customers, offers,
        /// orders, providers, resellers and API access.
        /// </summary>
        public const string SubscriptionView = "Subscription.View";
        public const string SubscriptionCreate = "Subscription.Create";
        public const string SubscriptionManage = "Subscription.Manage";

        public const string UserView = "User.View";
        public const string UserCreate = "User.Create";
        public const string UserManage = "User.Manage";

        public const string CustomerView = "Customer.View";
        public const string CustomerCreate = "Customer.Create";
        public const string CustomerManage = "Customer.Manage";

        public const string OfferView = "Offer.View";
        public const string OfferCreate = "Offer.Create";
        public const string OfferManage = "Offer.Manage";

        public const string OrderView = "Order.View";
        public const string OrderCreate = "Order.Create";
        public const string OrderManage = "Order.Manage";

        public const string ProviderView = "Provider.View";
        public const string ProviderCreate = "Provider.Create";
        public const string ProviderManage = "Provider.Manage";

        public const string ResellerView = "Reseller.View";
        public const string ResellerCreate = "Reseller.Create";
        public const string ResellerManage = "Reseller.Manage";

        public const string ApiAccessView = "ApiAccess.View";
        public const string ApiAccessCreate = "ApiAccess.Create";
        public const string ApiAccessManage = "ApiAccess.Manage";

        /// <summary>
        /// Branding has only a Manage permission, with no View.
        /// </summary>
        public const string PortalBrandingManage = "PortalBranding.Manage";

        /// <summary>
        /// Invoice settings have View and Manage but no Create.
        /// </summary>
        public const string InvoiceSettingsView = "InvoiceSettings.View";
        public const string InvoiceSettingsManage = "InvoiceSettings.Manage";

        public const string AuditLogsView = "AuditLogs.View";

        public const string CustomerUserView = "CustomerUser.View";
        public const string CustomerUserCreate = "CustomerUser.Create";
        public const string CustomerUserManage = "CustomerUser.Manage";

        public const string GdapSettingsManage = "GdapSettings.Manage";

        /// <summary>
        /// Invoice viewing is a distinct string from InvoiceSettings.View.
        /// </summary>
        public const string InvoiceView = "Invoice.View";

        public const string ReportingView = "Reporting.View";

        public const string TermsConditionsManage = "TermsConditions.Manage";

        public const string EmailDigestsManage = "EmailDigests.Manage";

        /// <summary>
        /// Alerts declare Manage before View and Create; declaration order has no effect on the
        /// values.
        /// </summary>
        public const string AlertsManage = "Alerts.Manage";
        public const string AlertsView = "Alerts.View";
        public const string AlertsCreate = "Alerts.Create";

        public const string ConnectorsView = "Connectors.View";

        public const string ConnectorConnectionsView = "ConnectorConnections.View";
        public const string ConnectorConnectionsCreate = "ConnectorConnections.Create";

        /// <summary>
        /// The value prefix is 'ConnectorConnectionsOffer', plural, unlike the constant names;
        /// match the string, not the identifier.
        /// </summary>
        public const string ConnectorConnectionOfferView = "ConnectorConnectionsOffer.View";
        public const string ConnectorConnectionOfferMap = "ConnectorConnectionsOffer.Map";

        /// <summary>
        /// Customer and subscription mapping areas use the singular 'ConnectorConnection' prefix
        /// with Map and View actions.
        /// </summary>
        public const string ConnectorConnectionCustomerMap = "ConnectorConnectionCustomer.Map";
        public const string ConnectorConnectionCustomerView = "ConnectorConnectionCustomer.View";

        public const string ConnectorConnectionSubscriptionView = "ConnectorConnectionSubscription.View";
        public const string ConnectorConnectionSubscriptionMap = "ConnectorConnectionSubscription.Map";

        /// <summary>
        /// Portal defaults have Manage and View only.
        /// </summary>
        public const string PortalDefaultsManage = "PortalDefaults.Manage";
        public const string PortalDefaultsView = "PortalDefaults.View";
    }
}

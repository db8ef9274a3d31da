/*
 * Maps each offer type to a fixed set of flags that say which subscription fields may be edited
 * and which actions are offered. Seven private flag sets are built once, when the class is first
 * used, and exposed only through one public dictionary keyed by OfferType. Callers look up a
 * subscription's offer type to find its flags, and every lookup of the same type returns the same
 * shared instance.
 */
using System.Collections.Generic;
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.ViewModels.Subscriptions;

namespace BaseRazorClassLibrary.Constants
{
    public static class SubscriptionEditableFieldsByOfferType
    {
        /// <summary>
        /// Legacy licenses are the only offer type with CanMigrate set. Quantity changes and
        /// suspension are allowed, and auto-renew is shown but read-only.
        /// </summary>
        private static readonly SubscriptionEditableFields LicenseLegacyEditableFields = new()
        {
            CanEditName = true,
            CanEditTerm = false,
            CanEditBillingFrequency = false,
            CanEditQuantity = true,
            ShowAutoRenew = true,
            CanEditAutoRenew = false,
            CanCancel = false,
            CanSuspend = true,
            CanUpgrade = false,
            CanMigrate = true
        };

        /// <summary>
        /// Standard licenses are the only type with CanUpgrade set. They allow every edit and
        /// action except term changes and migration.
        /// </summary>
        private static readonly SubscriptionEditableFields LicenseEditableFields = new()
        {
            CanEditName = true,
            CanEditTerm = false,
            CanEditBillingFrequency = true,
            CanEditQuantity = true,
            ShowAutoRenew = true,
            CanEditAutoRenew = true,
            CanCancel = true,
            CanSuspend = true,
            CanUpgrade = true,
            CanMigrate = false
        };

        /// <summary>
        /// Software subscriptions can be renamed, toggled for auto-renew and cancelled, but their
        /// quantity and billing frequency stay fixed.
        /// </summary>
        private static readonly SubscriptionEditableFields SoftwareSubscriptionEditableFields = new()
        {
            CanEditName = true,
            CanEditTerm = false,
            CanEditBillingFrequency = false,
            CanEditQuantity = false,
            ShowAutoRenew = true,
            CanEditAutoRenew = true,
            CanCancel = true,
            CanSuspend = false,
            CanUpgrade = false,
            CanMigrate = false
        };

        /// <summary>
        /// Perpetual software hides auto-renew entirely (ShowAutoRenew is false), while still
        /// allowing rename and cancel.
        /// </summary>
        private static readonly SubscriptionEditableFields PerpetualSoftwareEditableFields = new()
        {
            CanEditName = true,
            CanEditTerm = false,
            CanEditBillingFrequency = false,
            CanEditQuantity = false,
            ShowAutoRenew = false,
            CanEditAutoRenew = false,
            CanCancel = true,
            CanSuspend = false,
            CanUpgrade = false,
            CanMigrate = false
        };

        /// <summary>
        /// Azure plans permit only renaming and suspension.
        /// </summary>
        private static readonly SubscriptionEditableFields AzurePlanEditableFields = new()
        {
            CanEditName = true,
            CanEditTerm = false,
            CanEditBillingFrequency = false,
            CanEditQuantity = false,
            ShowAutoRenew = false,
            CanEditAutoRenew = false,
            CanCancel = false,
            CanSuspend = true,
            CanUpgrade = false,
            CanMigrate = false
        };

        /// <summary>
        /// Azure reservations are the only type whose name cannot be edited. Auto-renew is
        /// displayed read-only, and no action is enabled.
        /// </summary>
        private static readonly SubscriptionEditableFields AzureReservationEditableFields = new()
        {
            CanEditName = false,
            CanEditTerm = false,
            CanEditBillingFrequency = false,
            CanEditQuantity = false,
            ShowAutoRenew = true,
            CanEditAutoRenew = false,
            CanCancel = false,
            CanSuspend = false,
            CanUpgrade = false,
            CanMigrate = false
        };

        /// <summary>
        /// Marketplace is the only type with CanEditTerm set. It allows every field edit plus
        /// cancel, but not suspend, upgrade or migrate.
        /// </summary>
        private static readonly SubscriptionEditableFields MarketplaceEditableFields = new()
        {
            CanEditName = true,
            CanEditTerm = true,
            CanEditBillingFrequency = true,
            CanEditQuantity = true,
            ShowAutoRenew = true,
            CanEditAutoRenew = true,
            CanCancel = true,
            CanSuspend = false,
            CanUpgrade = false,
            CanMigrate = false
        };

        /// <summary>
        /// Static initializers run in textual order, so this dictionary must stay below the seven
        /// sets it references, or it would store nulls. An OfferType with no entry here throws
        /// KeyNotFoundException through the indexer, and TryGetValue returns false for it.
        /// </summary>
        public static readonly Dictionary<OfferType, SubscriptionEditableFields> EditableFields = new()
        {
            { OfferType.LicenseLegacy, LicenseLegacyEditableFields },
            { OfferType.License, LicenseEditableFields },
            { OfferType.PerpetualSoftware, PerpetualSoftwareEditableFields },
            { OfferType.SoftwareSubscription, SoftwareSubscriptionEditableFields },
            { OfferType.AzurePlan, AzurePlanEditableFields },
            { OfferType.AzureReservation, AzureReservationEditableFields },
            { OfferType.Marketplace, MarketplaceEditableFields }
        };
    }
}

/*
 * Maps an offer type to a set of flags saying which subscription actions and fields the UI allows.
 * The static factory is the only way outside code can get a preset. Each private subclass only
 * sets all ten flags in its constructor. Every call returns a new mutable instance, so a caller
 * can change the flags without affecting other callers.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.ViewModels.Subscriptions
{
    /// <summary>
    /// A plain new SubscriptionEditableFields() has every flag false, which is the default for
    /// bool.
    /// </summary>
    public class SubscriptionEditableFields
    {
        public bool CanEditName { get; set; }
        public bool CanEditTerm { get; set; }
        public bool CanEditBillingFrequency { get; set; }
        public bool CanEditQuantity { get; set; }
        public bool ShowAutoRenew { get; set; }
        public bool CanEditAutoRenew { get; set; }
        public bool CanCancel { get; set; }
        public bool CanSuspend { get; set; }
        public bool CanUpgrade { get; set; }
        public bool CanMigrate { get; set; }

        /// <summary>
        /// Checks the seven supported offer types in turn. Any other value throws
        /// NotImplementedException, so adding an OfferType member needs a branch here. Example:
        /// OfferType.License yields billing frequency and quantity editable, term fixed, and
        /// cancel, suspend and upgrade allowed.
        /// </summary>
        public static SubscriptionEditableFields GetSubscriptionEditableFieldsByOfferType(OfferType offerType)
        {
            if (offerType.Equals(OfferType.LicenseLegacy))
            {
                return new LicenseLegacyEditableFields();
            }
            else if (offerType.Equals(OfferType.License))
            {
                return new LicenseEditableFields();
            }
            else if (offerType.Equals(OfferType.PerpetualSoftware))
            {
                return new PerpetualSoftwareEditableFields();
            }
            else if (offerType.Equals(OfferType.SoftwareSubscription))
            {
                return new SoftwareSubscriptionEditableFields();
            }
            else if (offerType.Equals(OfferType.AzurePlan))
            {
                return new AzurePlanEditableFields();
            }
            else if (offerType.Equals(OfferType.AzureReservation))
            {
                return new AzureReservationEditableFields();
            }
            else if (offerType.Equals(OfferType.Marketplace))
            {
                return new MarketplaceEditableFields();
            }
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// The only preset with CanMigrate true. Auto-renew is shown but read-only, and cancelling
        /// is not allowed.
        /// </summary>
        private class LicenseLegacyEditableFields : SubscriptionEditableFields
        {
            public LicenseLegacyEditableFields()
            {
                CanEditName = true;
                CanEditTerm = false;
                CanEditBillingFrequency = false;
                CanEditQuantity = true;
                ShowAutoRenew = true;
                CanEditAutoRenew = false;
                CanCancel = false;
                CanSuspend = true;
                CanUpgrade = false;
                CanMigrate = true;
            }
        }

        /// <summary>
        /// The only preset with CanUpgrade true. Everything except term and migration is allowed.
        /// </summary>
        private class LicenseEditableFields : SubscriptionEditableFields
        {
            public LicenseEditableFields()
            {
                CanEditName = true;
                CanEditTerm = false;
                CanEditBillingFrequency = true;
                CanEditQuantity = true;
                ShowAutoRenew = true;
                CanEditAutoRenew = true;
                CanCancel = true;
                CanSuspend = true;
                CanUpgrade = true;
                CanMigrate = false;
            }
        }

        /// <summary>
        /// Only the name and auto-renew can be changed. Cancelling is allowed, but suspending is
        /// not.
        /// </summary>
        private class SoftwareSubscriptionEditableFields : SubscriptionEditableFields
        {
            public SoftwareSubscriptionEditableFields()
            {
                CanEditName = true;
                CanEditTerm = false;
                CanEditBillingFrequency = false;
                CanEditQuantity = false;
                ShowAutoRenew = true;
                CanEditAutoRenew = true;
                CanCancel = true;
                CanSuspend = false;
                CanUpgrade = false;
                CanMigrate = false;
            }
        }

        /// <summary>
        /// Auto-renew is hidden entirely. Apart from renaming, cancelling is the only allowed
        /// action.
        /// </summary>
        private class PerpetualSoftwareEditableFields : SubscriptionEditableFields
        {
            public PerpetualSoftwareEditableFields()
            {
                CanEditName = true;
                CanEditTerm = false;
                CanEditBillingFrequency = false;
                CanEditQuantity = false;
                ShowAutoRenew = false;
                CanEditAutoRenew = false;
                CanCancel = true;
                CanSuspend = false;
                CanUpgrade = false;
                CanMigrate = false;
            }
        }

        /// <summary>
        /// Auto-renew is hidden. Renaming and suspending are the only allowed actions.
        /// </summary>
        private class AzurePlanEditableFields : SubscriptionEditableFields
        {
            public AzurePlanEditableFields()
            {
                CanEditName = true;
                CanEditTerm = false;
                CanEditBillingFrequency = false;
                CanEditQuantity = false;
                ShowAutoRenew = false;
                CanEditAutoRenew = false;
                CanCancel = false;
                CanSuspend = true;
                CanUpgrade = false;
                CanMigrate = false;
            }
        }

        /// <summary>
        /// The only preset where the name cannot be edited. Auto-renew is shown read-only, and no
        /// other action is allowed.
        /// </summary>
        private class AzureReservationEditableFields : SubscriptionEditableFields
        {
            public AzureReservationEditableFields()
            {
                CanEditName = false;
                CanEditTerm = false;
                CanEditBillingFrequency = false;
                CanEditQuantity = false;
                ShowAutoRenew = true;
                CanEditAutoRenew = false;
                CanCancel = false;
                CanSuspend = false;
                CanUpgrade = false;
                CanMigrate = false;
            }
        }

        /// <summary>
        /// The only preset with CanEditTerm true. All edits and cancelling are allowed, but
        /// suspend, upgrade and migrate are not.
        /// </summary>
        private class MarketplaceEditableFields : SubscriptionEditableFields
        {
            public MarketplaceEditableFields()
            {
                CanEditName = true;
                CanEditTerm = true;
                CanEditBillingFrequency = true;
                CanEditQuantity = true;
                ShowAutoRenew = true;
                CanEditAutoRenew = true;
                CanCancel = true;
                CanSuspend = false;
                CanUpgrade = false;
                CanMigrate = false;
            }
        }
    }
}

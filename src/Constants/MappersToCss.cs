/*
 * Maps status enum values, plus one set of sync strings, to badge CSS class names, and one error
 * enum to message identifiers. Each map is a public static mutable dictionary, so one instance is
 * shared by every caller and a runtime change through it is seen everywhere. Looking up a key
 * without an entry through the indexer throws KeyNotFoundException; TryGetValue returns false
 * instead.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.Constants
{
    public static class MappersToCss
    {
        /// <summary>
        /// Suspended and Disabled get the solid 'badge-danger' while Deleted and Expired get the
        /// lighter 'badge-light-danger', so the two groups render differently.
        /// </summary>
        public static IDictionary<SubscriptionStatus, string> SubscriptionStatusMapper = new Dictionary<SubscriptionStatus, string>
        {
            { SubscriptionStatus.Active, "badge-light-success" },
            { SubscriptionStatus.Pending, "badge-light-warning" },
            { SubscriptionStatus.Deleted, "badge-light-danger" },
            { SubscriptionStatus.Suspended, "badge-danger" },
            { SubscriptionStatus.Disabled, "badge-danger" },
            { SubscriptionStatus.Expired, "badge-light-danger" }
        };

        /// <summary>
        /// Several statuses share a class: Processing and Provisioning both map to
        /// 'badge-light-warning', and Provisioned, Completed and POUploadComplete to
        /// 'badge-light-success'.
        /// </summary>
        public static IDictionary<OrderStatus, string> OrderStatusMapper = new Dictionary<OrderStatus, string>
        {
            { OrderStatus.Processing, "badge-light-warning" },
            { OrderStatus.Provisioning, "badge-light-warning" },
            { OrderStatus.Provisioned, "badge-light-success" },
            { OrderStatus.Completed, "badge-light-success" },
            { OrderStatus.Failed, "badge-light-danger" },
            { OrderStatus.PendingPOUpload, "badge-light-primary" },
            { OrderStatus.POUploadComplete, "badge-light-success" },
            { OrderStatus.Suspended, "badge-light-danger" }
        };

        public static IDictionary<AuditLogStatus, string> AuditLogStatusMapper = new Dictionary<AuditLogStatus, string>
        {
            { AuditLogStatus.Processing, "badge-light-warning" },
            { AuditLogStatus.Succeded, "badge-light-success" },
            { AuditLogStatus.Failed, "badge-light-danger" }
        };

        /// <summary>
        /// Only Processing and Failed have entries, so looking up a status without an entry throws
        /// with the indexer.
        /// </summary>
        public static IDictionary<EntityStatus, string> EntityStatusMapper = new Dictionary<EntityStatus, string>
        {
            { EntityStatus.Processing, "badge-light-primary" },
            { EntityStatus.Failed, "badge-light-danger" }
        };

        /// <summary>
        /// Values here are error identifiers rather than CSS classes; Unknown gives
        /// 'UnknownCreationError'.
        /// </summary>
        public static IDictionary<CustomerCreationError, string> CreationErrorsMessageMapper = new Dictionary<CustomerCreationError, string>
        {
            { CustomerCreationError.DomainExists, "DomainExistsError" },
            { CustomerCreationError.InvalidCompanyInfo, "InvalidCompanyInfoError" },
            { CustomerCreationError.Unknown, "UnknownCreationError" }
        };

        public static IDictionary<AuditLogAction, string> AuditLogActionMapper = new Dictionary<AuditLogAction, string>
        {
            { AuditLogAction.Edited, "badge-light-warning" },
            { AuditLogAction.Added, "badge-light-success" },
            { AuditLogAction.Deleted, "badge-light-danger" }
        };

        /// <summary>
        /// Queued and Processing share 'badge-light-warning'; ReadyToBeGenerated uses the primary
        /// style.
        /// </summary>
        public static IDictionary<FileStatus, string> FileStatusMapper = new Dictionary<FileStatus, string>
        {
            { FileStatus.ReadyToBeGenerated, "badge-light-primary" },
            { FileStatus.Queued, "badge-light-warning" },
            { FileStatus.Processing, "badge-light-warning" },
            { FileStatus.Available, "badge-light-success" },
            { FileStatus.Failed, "badge-light-danger" }
        };

        /// <summary>
        /// AwaitingUserInput shares the warning class with Processing, so the two look alike.
        /// </summary>
        public static IDictionary<CustomDomainStatus, string> CustomDomainStatusMapper = new Dictionary<CustomDomainStatus, string>
        {
            { CustomDomainStatus.Processing, "badge-light-warning" },
            { CustomDomainStatus.AwaitingUserInput, "badge-light-warning" },
            { CustomDomainStatus.Completed, "badge-light-success" },
            { CustomDomainStatus.Failed, "badge-light-danger" }
        };

        public static IDictionary<InvoiceStatus, string> InvoiceStatusMapper = new Dictionary<InvoiceStatus, string>
        {
            { InvoiceStatus.Processing, "badge-light-warning" },
            { InvoiceStatus.Completed, "badge-light-success" },
            { InvoiceStatus.Failed, "badge-light-danger" }
        };

        /// <summary>
        /// Keyed by lowercase strings with the default case-sensitive comparer: 'OutOfSync' finds
        /// nothing and must be lowercased to 'outofsync' first.
        /// </summary>
        public static IDictionary<string, string> SyncStatusMapper = new Dictionary<string, string>
        {
            { "syncing", "badge-light-warning" },
            { "synced", "badge-light-success" },
            { "outofsync", "badge-light-danger" }
        };

        /// <summary>
        /// Active maps to the danger style and Resolved to the info style.
        /// </summary>
        public static IDictionary<AlertStatus, string> AlertStatusMapper = new Dictionary<AlertStatus, string>
        {
            { AlertStatus.Active, "badge-light-danger"},
            { AlertStatus.Resolved, "badge-light-info" }
        };

        /// <summary>
        /// Informational and Low share 'badge-light-info', so only Medium and High stand out.
        /// </summary>
        public static IDictionary<AlertSeverity, string> AlertSeverityMapper = new Dictionary<AlertSeverity, string>
        {
            { AlertSeverity.Informational , "badge-light-info" },
            { AlertSeverity.Low , "badge-light-info" },
            { AlertSeverity.Medium, "badge-light-warning"},
            { AlertSeverity.High , "badge-light-danger" }
        };
    }
}

/*
 * Carries one audit log entry for display: who did which operation on which entity, its status and
 * origin, and the changed values. It also holds an optional message and an optional correlation
 * id.
 */
using BaseRazorClassLibrary.Enumerations;
using System;
using System.Collections.Generic;

namespace BaseRazorClassLibrary.ViewModels.AuditLogs
{
    public class AuditLogViewModel
    {
        public Guid Id { get; set; }
        public string Customer { get; set; }
        public string Reseller { get; set; }
        public DateTime Timestamp { get; set; }
        public string Operation { get; set; }
        public AuditLogStatus Status { get; set; }
        public string User { get; set; }
        public AuditLogOrigin Origin { get; set; }
        public string EntityType { get; set; }
        /// <summary>
        /// Nullable, so an entry can describe an operation that targets no single entity.
        /// </summary>
        public Guid? EntityId { get; set; }
        /// <summary>
        /// Keyed by field name; paired with NewValues to show the before and after state of the
        /// entity.
        /// </summary>
        public Dictionary<string,object> OldValues { get; set; }
        public Dictionary<string, object> NewValues { get; set; }
        public string Message { get; set; }
        public Guid? CorrelationId { get; set; }
    }
}

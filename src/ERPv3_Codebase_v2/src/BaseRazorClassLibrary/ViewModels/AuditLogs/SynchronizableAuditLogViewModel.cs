/*
 * Pairs an audit log entry with a synchronization status kept as free text.
 */
namespace BaseRazorClassLibrary.ViewModels.AuditLogs
{
    public class SynchronizableAuditLogViewModel
    {
        public AuditLogViewModel AuditLog { get; set; }
        public string SyncStatus { get; set; }
    }
}

/*
 * Gives EnumerationConverter its name lookup for AuditLogStatus by delegating to
 * AuditLogStatus.FromName.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.TypeConverters
{
    public class AuditLogStatusConverter : EnumerationConverter<AuditLogStatus>
    {
        protected override AuditLogStatus FromName(string name) => AuditLogStatus.FromName(name);
    }
}

/*
 * Holds audit log API paths; Operations is '/v1/AuditLogs/operations'.
 */
namespace BaseRazorClassLibrary.Routes
{
    public static class AuditLogsEndpoints
    {
        public const string Base = "/v1/AuditLogs";

        public const string Operations = $"{Base}/operations";
    }
}

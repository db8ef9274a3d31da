/*
 * Holds the alert API routes: compile-time constant paths under /v1/Alerts, plus AlertById, which
 * appends an alert Guid to the same base.
 */
namespace BaseRazorClassLibrary.Routes;

public static class AlertsEndpoints
{
    public const string Base = "/v1/Alerts";
    public const string AlertSettings = $"{Base}/alert-settings";
    public const string AlertsExport = $"{Base}/export";

    public static string AlertById(Guid id)
        => $"{Base}/{id}";

    public const string GetLastSevenDaysAlertsCount = $"{Base}/last-seven-days-alert-count";

    public const string GetUnresolvedAlertsCount = $"{Base}/unresolved-alert-count";

    public const string AlertsBySeverityCount = $"{Base}/count-by-severity";
}

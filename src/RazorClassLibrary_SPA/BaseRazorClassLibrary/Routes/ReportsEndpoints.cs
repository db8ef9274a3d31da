/*
 * Holds report API routes under /v1/reports; GeneratedReport appends a report Guid to
 * GeneratedReports, giving /v1/reports/generated-reports/{reportId}.
 */
namespace BaseRazorClassLibrary.Routes;

public static class ReportsEndpoints
{
    public const string Base = "/v1/reports";

    public const string BusinessReport = $"{Base}/business-report";

    public const string AzurePlanReport = $"{Base}/azure-plan-report";

    public const string CurrentSubscriptionsReport = $"{Base}/current-subscriptions";

    public const string GeneratedReports = $"{Base}/generated-reports";

    public static string GeneratedReport(Guid reportId)
        => $"{GeneratedReports}/{reportId}";
}

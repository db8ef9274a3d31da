/*
 * Declares alert operations: reading and saving settings, a filtered paged list, resolving one
 * alert, requesting an export, and counts. Every method is asynchronous and takes a cancellation
 * token.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.ViewModels.Alerts;

namespace BaseRazorClassLibrary.Services;

public interface IAlertsService
{
    Task<AlertSettingsViewModel?> GetAlertSettings(CancellationToken cancellationToken);
    Task UpdateAlertSettings(AlertSettingsViewModel alertSettings, CancellationToken cancellationToken);

    /// <summary>
    /// Filters arrive as sets, so duplicates collapse; entityName may be null.
    /// </summary>
    Task<PagedCollection<AlertViewModel>> GetAlerts(string? entityName, HashSet<AlertSeverity> severities, HashSet<AlertStatus> statuses, HashSet<AlertPolicy> policies, int pageNumber, int pageSize, SortFilter sortFilter, CancellationToken cancellationToken);
    /// <summary>
    /// Returns the raw HTTP response, leaving status checks to the caller.
    /// </summary>
    Task<HttpResponseMessage> UpdateAlertResolution(Guid alertId, AlertResolution resolution, CancellationToken cancellationToken);
    /// <summary>
    /// Takes the same filters as GetAlerts without paging, but sortFilter comes second here rather
    /// than after the page numbers.
    /// </summary>
    Task<HttpResponseMessage> RequestAlertExport(string? entityName, SortFilter sortFilter, HashSet<AlertSeverity> severities, HashSet<AlertStatus> statuses, HashSet<AlertPolicy> policies, CancellationToken cancellationToken);

    Task<int> GetUnresolvedAlertsCount(CancellationToken cancellationToken);
    Task<int> GetLastSevenDaysAlertsCount(CancellationToken cancellationToken);
    Task<List<AlertsBySeverityCountViewModel>> GetAlertsBySeverityCount(CancellationToken cancellationToken);
}

/*
 * Parameters for an alerts report: an entity name, the property to sort by and the sort direction,
 * and lists that filter alerts by severity, status and policy.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.ViewModels.Reports
{
    public class AlertsReportParametersViewModel
    {
        public string EntityName { get; set; }
        public string SortPropertyName { get; set; }
        public bool AscendingOrder { get; set; }
        public List<AlertSeverity> AlertSeverities { get; set; }
        public List<AlertStatus> AlertStatuses { get; set; }
        public List<AlertPolicy> AlertPolicies { get; set; }
    }
}

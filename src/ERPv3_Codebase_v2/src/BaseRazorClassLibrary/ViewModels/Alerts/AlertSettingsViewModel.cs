/*
 * Holds a list of alert triggers and a severity threshold, and exposes two filtered views of that
 * list by alert policy: budget-threshold triggers and unexpected-consumption triggers.
 */
using System.Collections.Generic;
using System.Linq;
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.ViewModels.Alerts
{
    public class AlertSettingsViewModel
    {
        public IList<AlertTriggerViewModel> AlertTriggers { get; set; }
        public AlertSeverity NotificationSeverityThreshold { get; set; }
        /// <summary>
        /// Lazy LINQ filter, so it is re-evaluated on every read and reflects later changes to
        /// AlertTriggers; AlertTriggers must be non-null when this is read.
        /// </summary>
        public IEnumerable<AlertTriggerViewModel> BudgetThresholdAlerts => AlertTriggers.Where(x => x.AlertPolicy.Equals(AlertPolicy.BudgetThreshold));
        public IEnumerable<AlertTriggerViewModel> UnexpectedConsumptionsAlerts => AlertTriggers.Where(x => x.AlertPolicy.Equals(AlertPolicy.UnexpectedConsumption));
    }
}

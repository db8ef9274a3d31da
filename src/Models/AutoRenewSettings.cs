/*
 * Groups auto-renew choices: the term and billing frequency, plus an optional quantity and an
 * optional custom term end date, both nullable.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.Models
{
    public class AutoRenewSettings
    {
        public TermDuration Term { get; set; }
        public BillingFrequency BillingFrequency { get; set; }
        public int? Quantity { get; set; }
        public DateTime? CustomTermEndDate { get; set; }
    }
}

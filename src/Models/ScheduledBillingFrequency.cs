/*
 * Model wrapping a single billing frequency value.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.Models
{
    public class ScheduledBillingFrequency
    {
        public BillingFrequency BillingFrequency { get; set; }
    }
}

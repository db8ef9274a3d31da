/*
 * Gives EnumerationConverter its name lookup for BillingFrequency by delegating to
 * BillingFrequency.FromName.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.TypeConverters
{
    public class BillingFrequencyConverter : EnumerationConverter<BillingFrequency>
    {
        protected override BillingFrequency FromName(string name) => BillingFrequency.FromName(name);
    }
}

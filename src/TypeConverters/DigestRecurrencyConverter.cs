/*
 * Gives EnumerationConverter its name lookup for DigestRecurrency by delegating to
 * DigestRecurrency.FromName.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.TypeConverters
{
    public class DigestRecurrencyConverter : EnumerationConverter<DigestRecurrency>
    {
        protected override DigestRecurrency FromName(string name) => DigestRecurrency.FromName(name);
    }
}

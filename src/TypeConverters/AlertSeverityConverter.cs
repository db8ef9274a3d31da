/*
 * Gives EnumerationConverter its name lookup for AlertSeverity by delegating to
 * AlertSeverity.FromName.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.TypeConverters
{
    public class AlertSeverityConverter : EnumerationConverter<AlertSeverity>
    {
        protected override AlertSeverity FromName(string name) => AlertSeverity.FromName(name);
    }
}

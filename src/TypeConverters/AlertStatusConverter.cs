/*
 * Gives EnumerationConverter its name lookup for AlertStatus by calling AlertStatus.FromName.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.TypeConverters
{
    public class AlertStatusConverter : EnumerationConverter<AlertStatus>
    {
        protected override AlertStatus FromName(string name) => AlertStatus.FromName(name);
    }
}

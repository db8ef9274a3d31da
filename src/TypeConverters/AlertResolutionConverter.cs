/*
 * Gives EnumerationConverter its name lookup for AlertResolution by delegating to
 * AlertResolution.FromName.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.TypeConverters
{
    public class AlertResolutionConverter : EnumerationConverter<AlertResolution>
    {
        protected override AlertResolution FromName(string name) => AlertResolution.FromName(name);
    }
}

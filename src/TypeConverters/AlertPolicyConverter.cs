/*
 * Gives EnumerationConverter its name lookup for AlertPolicy by calling AlertPolicy.FromName.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.TypeConverters
{
    public class AlertPolicyConverter : EnumerationConverter<AlertPolicy>
    {
        protected override AlertPolicy FromName(string name) => AlertPolicy.FromName(name);
    }
}

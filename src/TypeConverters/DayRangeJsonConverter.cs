/*
 * Gives EnumerationJsonConverter its name lookup for DayRange by calling DayRange.FromName.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.TypeConverters
{
    public class DayRangeJsonConverter : EnumerationJsonConverter<DayRange>
    {
        protected override DayRange FromName(string name) => DayRange.FromName(name);
    }
}

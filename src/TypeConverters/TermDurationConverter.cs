/*
 * Gives EnumerationConverter its name lookup for TermDuration by calling TermDuration.FromName.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.TypeConverters
{
    public class TermDurationConverter : EnumerationConverter<TermDuration>
    {
        protected override TermDuration FromName(string name) => TermDuration.FromName(name);
    }
}

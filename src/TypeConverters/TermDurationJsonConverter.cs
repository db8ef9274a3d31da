/*
 * Gives EnumerationJsonConverter its name lookup for TermDuration by delegating to
 * TermDuration.FromName.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.TypeConverters
{
    public class TermDurationJsonConverter : EnumerationJsonConverter<TermDuration>
    {
        protected override TermDuration FromName(string name) => TermDuration.FromName(name);
    }
}

/*
 * Gives EnumerationConverter its name lookup for MarginRule by calling MarginRule.FromName.
 */
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.TypeConverters
{
    public class MarginRuleConverter : EnumerationConverter<MarginRule>
    {
        protected override MarginRule FromName(string name) => MarginRule.FromName(name);
    }
}

/*
 * Defines markup, margin, splitmargin and erpminusdiscount (ids 1 to 4) as Enumeration instances.
 * FromName maps a name to one of them, the System.Text.Json constructor reuses it to recover the
 * Id, and TypeDescriptor lookups on the type return MarginRuleConverter.
 */
using BaseRazorClassLibrary.TypeConverters;
using System.ComponentModel;
using System.Text.Json.Serialization;

namespace BaseRazorClassLibrary.Enumerations
{
    [TypeConverter(typeof(MarginRuleConverter))]
    public class MarginRule : Enumeration
    {
        public static MarginRule Markup = new MarginRule(1, nameof(Markup).ToLowerInvariant());
        public static MarginRule Margin = new MarginRule(2, nameof(Margin).ToLowerInvariant());
        public static MarginRule SplitMargin = new MarginRule(3, nameof(SplitMargin).ToLowerInvariant());
        public static MarginRule ErpMinusDiscount = new MarginRule(4, nameof(ErpMinusDiscount).ToLowerInvariant());

        private MarginRule(int id, string name) : base (id,name){}

        [JsonConstructor]
        public MarginRule (string name) : this(FromName(name).Id, name){}
        
        public static IEnumerable<MarginRule> List() => new[] { Markup, Margin, SplitMargin, ErpMinusDiscount };

        public static MarginRule FromName(string name)
        {
            // SingleOrDefault never sees two matches because the four names differ even when case
            // is ignored; "SplitMargin" returns SplitMargin, and anything else, null included,
            // throws ArgumentException.
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));
            if (state == null)
            {
                throw new ArgumentException($"Possible values for MarginRule: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

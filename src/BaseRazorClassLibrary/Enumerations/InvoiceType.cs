/*
 * Lists invoice types onetime, license, usage and dailyratedusage (ids 1 to 4) as Enumeration
 * instances. They are resolved from a name by FromName, which the Newtonsoft.Json constructor
 * calls to set the Id.
 */
using Newtonsoft.Json;

namespace BaseRazorClassLibrary.Enumerations
{
    public class InvoiceType : Enumeration
    {
        public static InvoiceType OneTime = new InvoiceType(1, nameof(OneTime).ToLowerInvariant());
        public static InvoiceType License = new InvoiceType(2, nameof(License).ToLowerInvariant());
        public static InvoiceType Usage = new InvoiceType(3, nameof(Usage).ToLowerInvariant());
        public static InvoiceType DailyRatedUsage = new InvoiceType(4, nameof(DailyRatedUsage).ToLowerInvariant());

        private InvoiceType(int id, string name) : base (id,name){}

        [JsonConstructor]
        public InvoiceType (string name) : this(FromName(name).Id, name){}

        public static IEnumerable<InvoiceType> List() => new[] { OneTime, License, Usage , DailyRatedUsage};

        public static InvoiceType FromName(string name)
        {
            // Matching uses the invariant culture and ignores case, so "License" and "LICENSE"
            // both return License.
            var state = List().SingleOrDefault(s => s.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
            if (state == null)
            {
                throw new ArgumentException($"Possible values for InvoiceType: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

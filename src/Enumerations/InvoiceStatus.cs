/*
 * Lists the invoice states processing, completed and failed (ids 1 to 3) as Enumeration instances.
 * FromName returns the instance for a name, ignoring case under the current culture, and the
 * Newtonsoft.Json constructor calls it so that the Id follows from the name.
 */
using Newtonsoft.Json;

namespace BaseRazorClassLibrary.Enumerations
{
    public class InvoiceStatus : Enumeration
    {
        public static InvoiceStatus Processing = new InvoiceStatus(1, nameof(Processing).ToLowerInvariant());
        public static InvoiceStatus Completed = new InvoiceStatus(2, nameof(Completed).ToLowerInvariant());
        public static InvoiceStatus Failed = new InvoiceStatus(3, nameof(Failed).ToLowerInvariant());

        private InvoiceStatus(int id, string name) : base (id,name){}

        [JsonConstructor]
        public InvoiceStatus (string name) : this(FromName(name).Id, name){}

        public static IEnumerable<InvoiceStatus> List() => new[] { Processing,Completed,Failed };

        public static InvoiceStatus FromName(string name)
        {
            // An unknown or null name finds nothing and throws ArgumentException naming
            // processing,completed,failed.
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));
            if (state == null)
            {
                throw new ArgumentException($"Possible values for InvoiceStatus: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

/*
 * Holds order operation kinds as Enumeration instances; createsubscription, Id 1, is the only one.
 * The Newtonsoft.Json constructor calls FromName to recover the Id, so any other name throws
 * ArgumentException.
 */
using Newtonsoft.Json;

namespace BaseRazorClassLibrary.Enumerations
{
    public class OrderOperationType : Enumeration
    {
        public static OrderOperationType CreateSubscription = new OrderOperationType(1, nameof(CreateSubscription).ToLowerInvariant());

        private OrderOperationType(int id, string name) : base (id,name){}

        [JsonConstructor]
        public OrderOperationType (string name) : this(FromName(name).Id, name){}

        public static IEnumerable<OrderOperationType> List() => new[] { CreateSubscription };

        public static OrderOperationType FromName(string name)
        {
            // Compares under the current culture and ignores case, so "CreateSubscription" matches
            // createsubscription.
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));
            if (state == null)
            {
                throw new ArgumentException($"Possible values for OrderOperationType: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

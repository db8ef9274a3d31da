/*
 * Lists the segments commercial, education, government and nonprofit (ids 1 to 4) as Enumeration
 * instances. FromName maps a name to one of them, and the System.Text.Json constructor uses it to
 * recover the Id from a serialized name.
 */
using System.Text.Json.Serialization;

namespace BaseRazorClassLibrary.Enumerations
{
    public class Segment : Enumeration
    {
        public static Segment Commercial = new Segment(1, nameof(Commercial).ToLowerInvariant());
        public static Segment Education = new Segment(2, nameof(Education).ToLowerInvariant());
        public static Segment Government = new Segment(3, nameof(Government).ToLowerInvariant());
        /// <summary>
        /// Lowercasing the identifier gives "nonprofit", so FromName does not accept "non-profit"
        /// or "non_profit".
        /// </summary>
        public static Segment NonProfit = new Segment(4, nameof(NonProfit).ToLowerInvariant());

        private Segment(int id, string name) : base (id,name){}

        [JsonConstructor]
        public Segment (string name) : this(FromName(name).Id, name){}
        
        public static IEnumerable<Segment> List() => new[] { Commercial, Education, Government, NonProfit };

        public static Segment FromName(string name)
        {
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));
            if (state == null)
            {
                throw new ArgumentException($"Possible values for Segment: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

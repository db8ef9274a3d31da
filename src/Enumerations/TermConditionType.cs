/*
 * Holds the two term condition types, file (Id 1) and composed (Id 2), as Enumeration instances.
 * The System.Text.Json constructor resolves a name through FromName to get the Id.
 */
using System.Text.Json.Serialization;

namespace BaseRazorClassLibrary.Enumerations
{
    public class TermConditionType : Enumeration
    {
        public static TermConditionType File = new TermConditionType(1, nameof(File).ToLowerInvariant());
        public static TermConditionType Composed = new TermConditionType(2, nameof(Composed).ToLowerInvariant());

        /// <summary>
        /// This constructor is public, so values outside List can be made; one with Id 1 equals
        /// File whatever its name.
        /// </summary>
        public TermConditionType(int id, string name) : base(id, name) { }

        [JsonConstructor]
        public TermConditionType(string name) : this(FromName(name).Id, name) { }

        public static IEnumerable<TermConditionType> List() => new[] { File, Composed};

        public static TermConditionType FromName(string name)
        {
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));
            if (state == null)
            {
                throw new ArgumentException($"Possible values for TermConditionType: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

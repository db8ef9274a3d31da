/*
 * Defines daily, weekly and monthly digest recurrences as Enumeration instances with lowercase
 * names and ids 1 to 3. FromName maps a name to one of them, and the JSON constructor goes through
 * FromName so that a deserialized name gets the matching Id.
 */
using BaseRazorClassLibrary.TypeConverters;
using System.ComponentModel;
using System.Text.Json.Serialization;

namespace BaseRazorClassLibrary.Enumerations
{
    /// <summary>
    /// TypeDescriptor.GetConverter on this type yields DigestRecurrencyConverter.
    /// </summary>
    [TypeConverter(typeof(DigestRecurrencyConverter))]
    public class DigestRecurrency : Enumeration
    {
        public static DigestRecurrency Daily = new DigestRecurrency(1, nameof(Daily).ToLowerInvariant());
        public static DigestRecurrency Weekly = new DigestRecurrency(2, nameof(Weekly).ToLowerInvariant());
        public static DigestRecurrency Monthly = new DigestRecurrency(3, nameof(Monthly).ToLowerInvariant());

        private DigestRecurrency(int id, string name) : base (id,name){}

        [JsonConstructor]
        public DigestRecurrency (string name) : this(FromName(name).Id, name){}
        
        public static IEnumerable<DigestRecurrency> List() => new[] { Daily, Weekly, Monthly };

        /// <summary>
        /// Matching is case-insensitive under the current culture, so "DAILY" returns Daily; an
        /// unknown or null name throws ArgumentException listing daily,weekly,monthly.
        /// </summary>
        public static DigestRecurrency FromName(string name)
        {
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));
            if (state == null)
            {
                throw new ArgumentException($"Possible values for DigestRecurrency: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

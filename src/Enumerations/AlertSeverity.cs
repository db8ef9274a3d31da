/*
 * Declares four alert severities as an Enumeration named by lowercased field names. Ids follow
 * declaration order, not urgency, so Informational has the highest id, 4. FromName resolves a name
 * ignoring case and otherwise throws with the allowed names listed; the JSON constructor uses it
 * to fill in the id.
 */
using BaseRazorClassLibrary.TypeConverters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;


namespace BaseRazorClassLibrary.Enumerations
{
    [System.ComponentModel.TypeConverterAttribute(typeof(AlertSeverityConverter))]
    public class AlertSeverity : Enumeration
    {
        public static AlertSeverity Low = new(1, nameof(Low).ToLowerInvariant());
        public static AlertSeverity Medium = new(2, nameof(Medium).ToLowerInvariant());
        public static AlertSeverity High = new(3, nameof(High).ToLowerInvariant());
        public static AlertSeverity Informational = new(4, nameof(Informational).ToLowerInvariant());

        public AlertSeverity(int id, string name) : base(id, name) { }

        [JsonConstructor]
        public AlertSeverity(string name) : base(FromName(name).Id, name)
        {
        }

        public static IEnumerable<AlertSeverity> List() => new[] { Low, Medium, High, Informational };

        /// <summary>
        /// Gives the order High, Medium, Low, Informational, which differs from both id order and
        /// List order. Each call builds a new List, so changing one does not affect later calls.
        /// </summary>
        public static List<AlertSeverity> OrderedSeverities() => new() { High, Medium, Low, Informational };

        public static AlertSeverity FromName(string name)
        {
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (state == null)
            {
                throw new ArgumentException($"Possible values for {nameof(AlertSeverity)}: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

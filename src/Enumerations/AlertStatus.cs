/*
 * Declares the two alert states, active (id 1) and resolved (id 2), as an Enumeration named by
 * lowercased field names. The name-only JSON constructor goes through FromName, so deserialization
 * accepts "Active" or "RESOLVED" but throws ArgumentException for anything else.
 */
using BaseRazorClassLibrary.TypeConverters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;


namespace BaseRazorClassLibrary.Enumerations
{
    [System.ComponentModel.TypeConverterAttribute(typeof(AlertStatusConverter))]
    public class AlertStatus : Enumeration
    {
        public static AlertStatus Active = new(1, nameof(Active).ToLowerInvariant());
        public static AlertStatus Resolved = new(2, nameof(Resolved).ToLowerInvariant());

        public AlertStatus(int id, string name) : base(id, name) { }

        [JsonConstructor]
        public AlertStatus(string name) : base(FromName(name).Id, name)
        {
        }

        public static IEnumerable<AlertStatus> List() => new[] { Active, Resolved };

        public static AlertStatus FromName(string name)
        {
            // SingleOrDefault yields null when nothing matches, which the check below turns into
            // the exception. A null name also matches nothing.
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (state == null)
            {
                throw new ArgumentException($"Possible values for {nameof(AlertStatus)}: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

/*
 * Declares the four alert resolutions as an Enumeration with ids 1 to 4, named by their lowercased
 * field names ("falsealarm" for FalseAlarm). FromName maps a name to its static instance ignoring
 * case. The JSON constructor depends on it, so an unknown name in incoming JSON throws
 * ArgumentException instead of producing an object.
 */
using BaseRazorClassLibrary.TypeConverters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;


namespace BaseRazorClassLibrary.Enumerations
{
    [System.ComponentModel.TypeConverterAttribute(typeof(AlertResolutionConverter))]
    public class AlertResolution : Enumeration
    {
        public static AlertResolution None = new(1, nameof(None).ToLowerInvariant());
        public static AlertResolution Legitimate = new(2, nameof(Legitimate).ToLowerInvariant());
        public static AlertResolution Fraud = new(3, nameof(Fraud).ToLowerInvariant());
        public static AlertResolution FalseAlarm = new(4, nameof(FalseAlarm).ToLowerInvariant());

        public AlertResolution(int id, string name) : base(id, name) { }

        [JsonConstructor]
        public AlertResolution(string name) : base(FromName(name).Id, name)
        {
        }

        public static IEnumerable<AlertResolution> List() => new[] { None, Legitimate, Fraud, FalseAlarm };

        /// <summary>
        /// Holds the same entries as List without None, in the same order: legitimate, fraud,
        /// falsealarm. FromName still accepts "none" because it searches List.
        /// </summary>
        public static IEnumerable<AlertResolution> PossibleResolutions() => new[] { Legitimate, Fraud, FalseAlarm };

        public static AlertResolution FromName(string name)
        {
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (state == null)
            {
                throw new ArgumentException($"Possible values for {nameof(AlertResolution)}: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

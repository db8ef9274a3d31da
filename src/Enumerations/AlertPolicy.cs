/*
 * Declares the alert policies as an Enumeration with fixed ids. Each name is its field name
 * lowercased, so BudgetThreshold is "budgetthreshold", and renaming a field changes the name it
 * matches. The JSON constructor takes only a name and gets its id through FromName.
 */
using BaseRazorClassLibrary.TypeConverters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;


namespace BaseRazorClassLibrary.Enumerations
{
    [System.ComponentModel.TypeConverterAttribute(typeof(AlertPolicyConverter))]
    public class AlertPolicy : Enumeration
    {

        public static AlertPolicy BudgetThreshold = new(1, nameof(BudgetThreshold).ToLowerInvariant());
        public static AlertPolicy UnexpectedConsumption = new(2, nameof(UnexpectedConsumption).ToLowerInvariant());
        public AlertPolicy(int id, string name) : base(id, name) { }

        [JsonConstructor]
        public AlertPolicy(string name) : base(FromName(name).Id, name)
        {
        }

        public static IEnumerable<AlertPolicy> List() => new[] { BudgetThreshold, UnexpectedConsumption };

        public static AlertPolicy FromName(string name)
        {
            // Matching ignores case under the current culture, so "BUDGETTHRESHOLD" finds
            // BudgetThreshold. "budget" matches nothing and throws "Possible values for
            // AlertPolicy: budgetthreshold,unexpectedconsumption".
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (state == null)
            {
                throw new ArgumentException($"Possible values for {nameof(AlertPolicy)}: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

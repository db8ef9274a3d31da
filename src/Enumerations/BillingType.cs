/*
 * Declares three billing types (license, usage and none) as an Enumeration with ids 1 to 3 and a
 * private id constructor. The System.Text.Json JsonConstructor passes the incoming name to
 * FromName to recover the id, so "USAGE" deserializes with id 2 and an unrecognised name throws.
 */
using BaseRazorClassLibrary.TypeConverters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;


namespace BaseRazorClassLibrary.Enumerations
{
    public class BillingType : Enumeration
    {
        public static BillingType License = new(1, nameof(License).ToLowerInvariant());
        public static BillingType Usage = new(2, nameof(Usage).ToLowerInvariant());
        public static BillingType None = new(3, nameof(None).ToLowerInvariant());


        private BillingType(int id, string name) : base(id, name) { }

        [JsonConstructor]
        public BillingType(string name) : base(FromName(name).Id, name)
        {
        }

        public static IEnumerable<BillingType> List() => new[] { License, Usage, None};


        public static BillingType FromName(string name)
        {
            // The lookup walks List, so only entries listed there can be found by name.
            var state = List().SingleOrDefault(s => String.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (state == null)
            {
                throw new ArgumentException($"Possible values for {nameof(BillingType)}: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

/*
 * Declares six billing frequencies as an Enumeration with a private id constructor, naming each by
 * its lowercased field name, so OneTime is "onetime". Ids follow declaration order rather than
 * period length: None is 3, between annual and triennial, and Biennial is last at 6. FromName and
 * the name-only JSON constructor resolve names ignoring case and reject anything else.
 */
using BaseRazorClassLibrary.TypeConverters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;


namespace BaseRazorClassLibrary.Enumerations
{
    [System.ComponentModel.TypeConverterAttribute(typeof(BillingFrequencyConverter))]
    public class BillingFrequency : Enumeration
    {
        public static BillingFrequency Monthly = new(1, nameof(Monthly).ToLowerInvariant());
        public static BillingFrequency Annual = new(2, nameof(Annual).ToLowerInvariant());
        public static BillingFrequency None = new(3, nameof(None).ToLowerInvariant());
        public static BillingFrequency Triennial = new(4, nameof(Triennial).ToLowerInvariant());
        public static BillingFrequency OneTime = new(5, nameof(OneTime).ToLowerInvariant());
        public static BillingFrequency Biennial = new(6, nameof(Biennial).ToLowerInvariant());

        private BillingFrequency(int id, string name) : base(id, name) { }

        [JsonConstructor]
        public BillingFrequency(string name) : base(FromName(name).Id, name)
        {
        }

        /// <summary>
        /// List follows id order, which also sets the order of names in the FromName error message.
        /// </summary>
        public static IEnumerable<BillingFrequency> List() => new[] { Monthly, Annual, None, Triennial, OneTime, Biennial };


        public static BillingFrequency FromName(string name)
        {
            var state = List().SingleOrDefault(s => String.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (state == null)
            {
                throw new ArgumentException($"Possible values for {nameof(BillingFrequency)}: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

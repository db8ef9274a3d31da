/*
 * Declares the outcomes of customer creation (domainexists, invalidcompanyinfo, none and unknown)
 * as an Enumeration whose ids follow declaration order. The private id constructor leaves the
 * static fields as the only source of instances, apart from the System.Text.Json constructor. That
 * constructor accepts a name and copies the id of the entry FromName finds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using System;

namespace BaseRazorClassLibrary.Enumerations
{
    public class CustomerCreationError : Enumeration
    {
        public static CustomerCreationError DomainExists = new(1, nameof(DomainExists).ToLowerInvariant());
        public static CustomerCreationError InvalidCompanyInfo = new(2, nameof(InvalidCompanyInfo).ToLowerInvariant());
        public static CustomerCreationError None = new(3, nameof(None).ToLowerInvariant());
        public static CustomerCreationError Unknown = new(4, nameof(Unknown).ToLowerInvariant());

        private CustomerCreationError(int id, string name) : base(id, name) { }


        [JsonConstructor]
        public CustomerCreationError(string name) : base(FromName(name).Id, name)
        {
        }

        public static IEnumerable<CustomerCreationError> List() =>
            new[] { DomainExists, InvalidCompanyInfo, None, Unknown};

        public static CustomerCreationError FromName(string name)
        {
            // For example, "InvalidCompanyInfo" matches id 2, while "invalid company info" with
            // spaces matches nothing and throws.
            var state = List().SingleOrDefault(s => String.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (state == null)
            {
                throw new ArgumentException($"Possible values for {nameof(CustomerCreationError)}: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

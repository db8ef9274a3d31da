/*
 * Defines the three user roles as named singleton instances of Enumeration. FromName looks a role
 * up by name by searching List case-insensitively, and throws ArgumentException listing the valid
 * names when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace BaseRazorClassLibrary.Enumerations
{
    public class UserRole : Enumeration
    {
        public static UserRole CSP = new UserRole(1, "csp");
        public static UserRole Reseller = new UserRole(2, "reseller");
        public static UserRole Customer = new UserRole(3, "customer");

        private UserRole(int id, string name) : base(id, name)
        {
        }
        
        /// <summary>
        /// Newtonsoft.Json uses this constructor when deserializing. It takes the id from the
        /// predefined role of the same name, so an unknown name throws.
        /// </summary>
        [JsonConstructor]
        public UserRole(string name) : base(FromName(name).Id, name)
        {
        }
        public static IEnumerable<UserRole> List() => new[] {CSP, Reseller, Customer};

        public static UserRole FromName(string name)
        {
            var userRole = List()
                .SingleOrDefault(s => String.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (userRole == null)
            {
                var possibleValues = String.Join(",", List().Select(s => s.Name));
                throw new ArgumentException($"Possible values for UserRole: {possibleValues}");
            }

            return userRole;
        }
    }
}

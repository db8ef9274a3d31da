/*
 * Declares the origins of an audit log entry (user, api and system) as an Enumeration. It has a
 * private id constructor and a Newtonsoft JsonConstructor that resolves the id through FromName.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BaseRazorClassLibrary.Enumerations
{
    public class AuditLogOrigin : Enumeration
    {

        public static AuditLogOrigin User = new(1, nameof(User).ToLowerInvariant());
        public static AuditLogOrigin API = new(2, nameof(API).ToLowerInvariant());
        /// <summary>
        /// Inside this class the simple name System refers to this field. A fully qualified
        /// reference such as System.String written here would resolve against the field, not the
        /// namespace.
        /// </summary>
        public static AuditLogOrigin System = new(3, nameof(System).ToLowerInvariant());

        private AuditLogOrigin(int id, string name) : base(id, name) { }


        [JsonConstructor]
        public AuditLogOrigin(string name) : base(FromName(name).Id, name)
        {
        }

        public static IEnumerable<AuditLogOrigin> List() => new[] { User, API, System };

        public static AuditLogOrigin FromName(string name)
        {
            var state = List().SingleOrDefault(s => String.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (state == null)
            {
                throw new ArgumentException($"Possible values for {nameof(AuditLogOrigin)}: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

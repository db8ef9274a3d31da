/*
 * Declares the audit log actions added, deleted, edited and nochanges as an Enumeration. The id
 * constructor is private, so outside code gets instances only from the static fields, FromName or
 * the name constructor. The JsonConstructor attribute here is the Newtonsoft.Json one.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BaseRazorClassLibrary.Enumerations
{
    public class AuditLogAction : Enumeration
    {

        public static AuditLogAction Added = new(1, nameof(Added).ToLowerInvariant());
        public static AuditLogAction Deleted = new(2, nameof(Deleted).ToLowerInvariant());
        public static AuditLogAction Edited = new(3, nameof(Edited).ToLowerInvariant());
        public static AuditLogAction NoChanges = new(4, nameof(NoChanges).ToLowerInvariant());

        private AuditLogAction(int id, string name) : base(id, name) { }


        [JsonConstructor]
        public AuditLogAction(string name) : base(FromName(name).Id, name)
        {
        }

        public static IEnumerable<AuditLogAction> List() => new[] { Added, Deleted, Edited, NoChanges };

        public static AuditLogAction FromName(string name)
        {
            // NoChanges is stored as "nochanges", so "NoChanges" and "nochanges" both match, but
            // "no changes" throws.
            var state = List().SingleOrDefault(s => String.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (state == null)
            {
                throw new ArgumentException($"Possible values for {nameof(AuditLogAction)}: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

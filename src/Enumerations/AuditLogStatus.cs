/*
 * Declares the audit log states processing, succeded and failed as an Enumeration tied to
 * AuditLogStatusConverter. Names come from nameof, so the second name is "succeded" exactly as the
 * field is spelled. JSON or converter input must use that spelling, in any letter case.
 */
using BaseRazorClassLibrary.TypeConverters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;


namespace BaseRazorClassLibrary.Enumerations
{
    [System.ComponentModel.TypeConverterAttribute(typeof(AuditLogStatusConverter))]
    public class AuditLogStatus : Enumeration
    {

        public static AuditLogStatus Processing = new(1, nameof(Processing).ToLowerInvariant());
        public static AuditLogStatus Succeded = new(2, nameof(Succeded).ToLowerInvariant());
        public static AuditLogStatus Failed = new(3, nameof(Failed).ToLowerInvariant());
        private AuditLogStatus(int id, string name) : base(id, name) { }


        [JsonConstructor]
        public AuditLogStatus(string name) : base(FromName(name).Id, name)
        {
        }

        public static IEnumerable<AuditLogStatus> List() => new[] { Processing, Succeded, Failed };

        public static AuditLogStatus FromName(string name)
        {
            // An unknown name throws with the message "Possible values for AuditLogStatus:
            // processing,succeded,failed".
            var state = List().SingleOrDefault(s => String.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (state == null)
            {
                throw new ArgumentException($"Possible values for {nameof(AuditLogStatus)}: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

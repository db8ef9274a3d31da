/*
 * Declares four custom domain states as an Enumeration named by lowercased field names, such as
 * "awaitinguserinput". It has a private id constructor and a Newtonsoft JsonConstructor that fills
 * the id through FromName.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BaseRazorClassLibrary.Enumerations
{
    public class CustomDomainStatus : Enumeration
    {
        public static CustomDomainStatus Processing = new(1, nameof(Processing).ToLowerInvariant());
        public static CustomDomainStatus Completed = new(2, nameof(Completed).ToLowerInvariant());
        public static CustomDomainStatus Failed = new(3, nameof(Failed).ToLowerInvariant());
        public static CustomDomainStatus AwaitingUserInput = new(4, nameof(AwaitingUserInput).ToLowerInvariant());

        private CustomDomainStatus(int id, string name) : base(id, name) { }

        [JsonConstructor]
        public CustomDomainStatus(string name) : base(FromName(name).Id, name)
        {
        }

        /// <summary>
        /// List puts AwaitingUserInput (id 4) first. Iteration and the error message therefore run
        /// awaitinguserinput, processing, completed, failed rather than in id order.
        /// </summary>
        public static IEnumerable<CustomDomainStatus> List() => new[] { AwaitingUserInput, Processing, Completed, Failed };

        public static CustomDomainStatus FromName(string name)
        {
            // Matching ignores case, so "Completed" finds the entry with id 2.
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (state == null)
            {
                throw new ArgumentException($"Possible values for {nameof(CustomDomainStatus)}: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

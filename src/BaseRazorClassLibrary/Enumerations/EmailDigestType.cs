/*
 * Holds the email digest kinds as Enumeration instances; only one exists,
 * upcomingsubscriptionsexpiring with Id 1. The string constructor, marked for Newtonsoft.Json,
 * looks the name up with FromName to recover the Id.
 */
using Newtonsoft.Json;

namespace BaseRazorClassLibrary.Enumerations
{
    public class EmailDigestType : Enumeration
    {
        public static EmailDigestType UpcomingSubscriptionsExpiring = new EmailDigestType(1, nameof(UpcomingSubscriptionsExpiring).ToLowerInvariant());

        private EmailDigestType(int id, string name) : base(id, name){}

        [JsonConstructor]
        public EmailDigestType (string name) : this(FromName(name).Id, name){}

        public static IEnumerable<EmailDigestType> List() => new[] { UpcomingSubscriptionsExpiring };

        public static EmailDigestType FromName(string name)
        {
            // Compares with the invariant culture, ignoring case; a null or unmatched name finds
            // nothing and reaches the exception.
            var state = List().SingleOrDefault(s => s.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
            if (state == null)
            {
                throw new ArgumentException($"Possible values for EmailDigestType: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

/*
 * Defines eight report types, ids 1 to 8, as Enumeration instances built with target-typed new,
 * which here calls the private constructor. FromName matches a name ignoring case under the
 * current culture, and the Newtonsoft.Json constructor calls it to recover the Id, so an unmatched
 * name throws ArgumentException.
 */
using Newtonsoft.Json;

namespace BaseRazorClassLibrary.Enumerations
{
    public class ReportType : Enumeration
    {
        public static ReportType LicenseCatalogue = new(1, nameof(LicenseCatalogue).ToLowerInvariant());
        public static ReportType UserLicenses = new(2, nameof(UserLicenses).ToLowerInvariant());
        public static ReportType SoftwareSubscriptionCatalogue = new(3, nameof(SoftwareSubscriptionCatalogue).ToLowerInvariant());
        public static ReportType PerpetualSoftwareCatalogue = new(4, nameof(PerpetualSoftwareCatalogue).ToLowerInvariant());
        public static ReportType ReservationCatalogue = new(5, nameof(ReservationCatalogue).ToLowerInvariant());
        /// <summary>
        /// Names are the lowercased identifiers, so this one is "outdatedsubscriptionsconsumption";
        /// FromName accepts it in any case but not with separators added.
        /// </summary>
        public static ReportType OutdatedSubscriptionsConsumption = new(6, nameof(OutdatedSubscriptionsConsumption).ToLowerInvariant());
        public static ReportType SubscriptionsMissingPec = new(7, nameof(SubscriptionsMissingPec).ToLowerInvariant());
        public static ReportType Alerts = new(8, nameof(Alerts).ToLowerInvariant());
        

        private ReportType(int id, string name) : base(id, name) { }

        [JsonConstructor]
        public ReportType(string name) : this(FromName(name).Id, name) { }

        public static IEnumerable<ReportType> List() => new[] { LicenseCatalogue, UserLicenses, SoftwareSubscriptionCatalogue, PerpetualSoftwareCatalogue,
                                                                ReservationCatalogue, OutdatedSubscriptionsConsumption, SubscriptionsMissingPec, Alerts };

        public static ReportType FromName(string name)
        {
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));
            if (state == null)
            {
                throw new ArgumentException($"Possible values for ReportType: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

/*
 * Defines nine offer types, ids 1 to 9, as Enumeration instances, plus two derived views.
 * AvailableList returns seven of them and leaves out azurelegacy and azuresavingsplan, while List
 * holds all nine and is what FromName searches. A set of names marks which types may carry
 * different prices within one term, and SupportsHavingDifferentPricesWithinSameTerm checks a type
 * against it.
 */
using System.Text.Json.Serialization;

namespace BaseRazorClassLibrary.Enumerations
{
    public class OfferType : Enumeration
    {
        public static OfferType LicenseLegacy = new OfferType(1, nameof(LicenseLegacy).ToLowerInvariant());
        public static OfferType SoftwareSubscription = new OfferType(2, nameof(SoftwareSubscription).ToLowerInvariant());
        public static OfferType PerpetualSoftware = new OfferType(3, nameof(PerpetualSoftware).ToLowerInvariant());
        public static OfferType License = new OfferType(4, nameof(License).ToLowerInvariant());
        public static OfferType AzurePlan = new OfferType(5, nameof(AzurePlan).ToLowerInvariant());
        public static OfferType AzureReservation = new OfferType(6, nameof(AzureReservation).ToLowerInvariant());
        public static OfferType AzureLegacy = new OfferType(7, nameof(AzureLegacy).ToLowerInvariant());
        public static OfferType AzureSavingsPlan = new OfferType(8, nameof(AzureSavingsPlan).ToLowerInvariant());
        public static OfferType Marketplace = new OfferType(9, nameof(Marketplace).ToLowerInvariant());
        /// <summary>
        /// Static fields initialize in declaration order, so this set must stay below License; if
        /// it were placed above, License would still be null and reading its Name would throw
        /// during type initialization.
        /// </summary>
        public static readonly HashSet<string> OfferTypesThatSupportDifferentPricesWithinSameTerm =
            new HashSet<string>() { License.Name };

        private OfferType(int id, string name) : base(id, name) { }

        [JsonConstructor]
        public OfferType(string name) : this(FromName(name).Id, name) { }

        public static IEnumerable<OfferType> List() => new[] { LicenseLegacy, SoftwareSubscription, PerpetualSoftware, License,
                                                                AzurePlan, AzureReservation, AzureLegacy, AzureSavingsPlan, Marketplace};
        /// <summary>
        /// Keeps List order but drops the two omitted types; FromName still accepts their names.
        /// </summary>
        public static IEnumerable<OfferType> AvailableList() => new[] { OfferType.LicenseLegacy, OfferType.SoftwareSubscription, OfferType.PerpetualSoftware, OfferType.License,
                         OfferType.AzurePlan, OfferType.AzureReservation, OfferType.Marketplace};
        public static OfferType FromName(string name)
        {
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));
            if (state == null)
            {
                throw new ArgumentException($"Possible values for OfferType: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }

        /// <summary>
        /// Uses the HashSet's default ordinal, case-sensitive comparison on Name: OfferType.License
        /// returns true, but new OfferType("License") keeps Name "License" and returns false.
        /// </summary>
        public static bool SupportsHavingDifferentPricesWithinSameTerm(OfferType offerType) => OfferTypesThatSupportDifferentPricesWithinSameTerm.Contains(offerType.Name);
    }
}

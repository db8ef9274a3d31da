/*
 * Defines seven subscription states with ids 1 to 7 as Enumeration instances. List holds all seven
 * and is what FromName searches; AvailableList holds six and leaves out none. Deserialization goes
 * through the string constructor, which takes its Id from FromName.
 */
using System.Text.Json.Serialization;

namespace BaseRazorClassLibrary.Enumerations
{
    public class SubscriptionStatus : Enumeration
    {
        public static SubscriptionStatus None = new SubscriptionStatus(1, nameof(None).ToLowerInvariant());
        public static SubscriptionStatus Active = new SubscriptionStatus(2, nameof(Active).ToLowerInvariant());
        public static SubscriptionStatus Suspended = new SubscriptionStatus(3, nameof(Suspended).ToLowerInvariant());
        public static SubscriptionStatus Deleted = new SubscriptionStatus(4, nameof(Deleted).ToLowerInvariant());
        public static SubscriptionStatus Expired = new SubscriptionStatus(5, nameof(Expired).ToLowerInvariant());
        public static SubscriptionStatus Pending = new SubscriptionStatus(6, nameof(Pending).ToLowerInvariant());
        public static SubscriptionStatus Disabled = new SubscriptionStatus(7, nameof(Disabled).ToLowerInvariant());

        /// <summary>
        /// This constructor is public, so callers can build values outside List; such a value
        /// equals a listed one whenever the Id matches, for example new SubscriptionStatus(2, "x")
        /// equals Active.
        /// </summary>
        public SubscriptionStatus(int id, string name) : base(id, name) { }

        [JsonConstructor]
        public SubscriptionStatus(string name) : this(FromName(name).Id, name) { }

        public static IEnumerable<SubscriptionStatus> List() => new[] { None, Active, Suspended, Deleted, Expired, Pending, Disabled };

        public static SubscriptionStatus FromName(string name)
        {
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));
            if (state == null)
            {
                throw new ArgumentException($"Possible values for SubscriptionStatus: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }

        /// <summary>
        /// Keeps List order; FromName("none") still returns None even though it is left out here.
        /// </summary>
        public static IEnumerable<SubscriptionStatus> AvailableList() => new[] { SubscriptionStatus.Active, SubscriptionStatus.Suspended, SubscriptionStatus.Deleted, SubscriptionStatus.Expired, SubscriptionStatus.Pending, SubscriptionStatus.Disabled };
    }
}

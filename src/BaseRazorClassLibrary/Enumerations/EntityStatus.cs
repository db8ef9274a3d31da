/*
 * Models the processing, success and failed states (ids 1 to 3) as Enumeration instances.
 * Deserialization calls the string constructor, which asks FromName for the Id, so an unknown name
 * throws ArgumentException.
 */
using System.Text.Json.Serialization;

namespace BaseRazorClassLibrary.Enumerations
{
    public class EntityStatus : Enumeration
    {
        public static EntityStatus Processing = new EntityStatus(1, nameof(Processing).ToLowerInvariant());
        public static EntityStatus Success = new EntityStatus(2, nameof(Success).ToLowerInvariant());
        public static EntityStatus Failed = new EntityStatus(3, nameof(Failed).ToLowerInvariant());

        private EntityStatus(int id, string name) : base (id,name){}

        /// <summary>
        /// The new instance keeps the given spelling: "Failed" gives Id 3 and Name "Failed", which
        /// still equals EntityStatus.Failed because equality uses Id.
        /// </summary>
        [JsonConstructor]
        public EntityStatus (string name) : this(FromName(name).Id, name){}
        
        public static IEnumerable<EntityStatus> List() => new[] { Processing, Success, Failed };

        public static EntityStatus FromName(string name)
        {
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));
            if (state == null)
            {
                throw new ArgumentException($"Possible values for EntityStatus: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

/*
 * Base for name-and-id value types whose subclasses expose their values as static instances. Two
 * values are equal when runtime type and Id match, whatever their Name; ToString returns Name, and
 * System.Text.Json skips Id.
 */
using System.Text.Json.Serialization;

namespace BaseRazorClassLibrary.Enumerations
{
    public abstract class Enumeration : IComparable
    {
        public string Name { get; private set; }

        [JsonIgnore]
        public int Id { get; private set; }

        protected Enumeration(int id, string name)
        {
            (Id, Name) = (id, name);
        }

        public override string ToString() => Name;

        public override bool Equals(object? obj)
        {
            if (obj is not Enumeration otherValue)
                return false;
            
            // The type check keeps EntityStatus.Failed and InvoiceStatus.Failed unequal even
            // though both have Id 3.
            var typeMatches = GetType().Equals(obj.GetType());
            var valueMatches = Id.Equals(otherValue.Id);

            return typeMatches && valueMatches;
        }

        public override int GetHashCode() => Id.GetHashCode();
        
        /// <summary>
        /// Orders by Id; other is cast directly, so it must be an Enumeration.
        /// </summary>
        public int CompareTo(object? other) => Id.CompareTo(((Enumeration)other).Id);
    }
}

/*
 * Defines the seek operations next, previous, first, last and pageindex as Enumeration instances.
 * They are resolved from names by FromName, which the System.Text.Json constructor uses to set the
 * Id.
 */
using System.Text.Json.Serialization;

namespace BaseRazorClassLibrary.Enumerations
{
    public class SeekOperation : Enumeration
    {
        /// <summary>
        /// Ids run 0, 2, 3, 4, 5; nothing here relies on them being consecutive, and CompareTo puts
        /// Next first.
        /// </summary>
        public static SeekOperation Next = new SeekOperation(0, nameof(Next).ToLowerInvariant());
        public static SeekOperation Previous = new SeekOperation(2, nameof(Previous).ToLowerInvariant());
        public static SeekOperation First = new SeekOperation(3, nameof(First).ToLowerInvariant());
        public static SeekOperation Last = new SeekOperation(4, nameof(Last).ToLowerInvariant());
        public static SeekOperation PageIndex = new SeekOperation(5, nameof(PageIndex).ToLowerInvariant());

        private SeekOperation(int id, string name) : base (id,name){}

        [JsonConstructor]
        public SeekOperation (string name) : this(FromName(name).Id, name){}

        public static IEnumerable<SeekOperation> List() => new[] { Next, Previous, First, Last, PageIndex };

        public static SeekOperation FromName(string name)
        {
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));
            if (state == null)
            {
                // The message labels the type "Seek operation" while listing
                // next,previous,first,last,pageindex; a null name also lands here.
                throw new ArgumentException($"Possible values for Seek operation: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

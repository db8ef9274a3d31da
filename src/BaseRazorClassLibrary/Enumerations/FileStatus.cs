/*
 * Lists file states queued, processing, available, failed and readytobegenerated, with ids 1 to 5,
 * as Enumeration instances. FromName turns a name back into one of them, and the Newtonsoft.Json
 * constructor relies on it to restore the Id.
 */
using Newtonsoft.Json;

namespace BaseRazorClassLibrary.Enumerations
{
    public class FileStatus : Enumeration
    {
        public static FileStatus Queued = new FileStatus(1, nameof(Queued).ToLowerInvariant());
        public static FileStatus Processing = new FileStatus(2, nameof(Processing).ToLowerInvariant());
        public static FileStatus Available = new FileStatus(3, nameof(Available).ToLowerInvariant());
        public static FileStatus Failed = new FileStatus(4, nameof(Failed).ToLowerInvariant());
        /// <summary>
        /// The name is the whole lowercased identifier, "readytobegenerated", with no separators,
        /// and FromName expects that form.
        /// </summary>
        public static FileStatus ReadyToBeGenerated = new FileStatus(5, nameof(ReadyToBeGenerated).ToLowerInvariant());

        private FileStatus(int id, string name) : base (id,name){}

        [JsonConstructor]
        public FileStatus (string name) : this(FromName(name).Id, name){}
        
        /// <summary>
        /// Builds a new array on each call; when a name is missing, FromName reads it twice, once
        /// to search and once for the error text.
        /// </summary>
        public static IEnumerable<FileStatus> List() => new[] { Queued,Processing,Available, Failed, ReadyToBeGenerated };

        public static FileStatus FromName(string name)
        {
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));
            if (state == null)
            {
                throw new ArgumentException($"Possible values for FileStatus: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

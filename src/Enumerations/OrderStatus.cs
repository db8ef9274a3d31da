/*
 * Defines eight order states, ids 1 to 8, as Enumeration instances. Most names are the lowercased
 * identifiers, but the two PO upload states use explicit snake_case names. FromName resolves a
 * name to its instance, and the Newtonsoft.Json constructor depends on it to restore the Id.
 */
using Newtonsoft.Json;

namespace BaseRazorClassLibrary.Enumerations
{
    public class OrderStatus : Enumeration
    {
        public static OrderStatus Processing = new OrderStatus(1, nameof(Processing).ToLowerInvariant());
        public static OrderStatus Provisioning = new OrderStatus(2, nameof(Provisioning).ToLowerInvariant());
        public static OrderStatus Provisioned = new OrderStatus(3, nameof(Provisioned).ToLowerInvariant());
        public static OrderStatus Completed = new OrderStatus(4, nameof(Completed).ToLowerInvariant());
        public static OrderStatus Failed = new OrderStatus(5, nameof(Failed).ToLowerInvariant());
        /// <summary>
        /// FromName matches "pending_po_upload" in any case, but not "pendingpoupload" or
        /// "PendingPOUpload".
        /// </summary>
        public static OrderStatus PendingPOUpload = new OrderStatus(6, "pending_po_upload");
        public static OrderStatus POUploadComplete = new OrderStatus(7, "po_upload_complete");
        public static OrderStatus Suspended = new OrderStatus(8, nameof(Suspended).ToLowerInvariant());

        private OrderStatus(int id, string name) : base (id,name){}

        [JsonConstructor]
        public OrderStatus (string name) : this(FromName(name).Id, name){}

        /// <summary>
        /// Array order matches Id order, so sorting this list with CompareTo leaves it unchanged.
        /// </summary>
        public static IEnumerable<OrderStatus> List() => new[] { Processing,Provisioning,Provisioned,Completed,Failed,PendingPOUpload,POUploadComplete, Suspended};

        public static OrderStatus FromName(string name)
        {
            var state = List().SingleOrDefault(s => string.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));
            if (state == null)
            {
                throw new ArgumentException($"Possible values for OrderStatus: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }
}

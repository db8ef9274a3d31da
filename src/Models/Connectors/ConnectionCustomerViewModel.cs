/*
 * Links a customer, by its Guid, to an id and name on a connector connection, and serves as an
 * IMappableItem keyed by that Guid in upper case. IsMapped depends only on ConnectionCustomerId.
 * While it is set, the display getters return the connection's name and id. Otherwise they return
 * whatever was last set or cached. SetMappedPropertyAndDisplayText copies ValueToMap and the
 * display text into the connection fields.
 */
using BaseRazorClassLibrary.Interfaces;

namespace BaseRazorClassLibrary.Models.Connectors
{
    public class ConnectionCustomerViewModel : IMappableItem
    {
        private string _textToDisplayIfMapped;
        private string _idToDisplayIfMapped;
        public Guid Id { get; set; } // this is the Id for this ConnectionCustomer, different from the CustomerId
        public Guid CustomerId { get; set; }

        //Connection data
        public Guid ConnectorConnectionId { get; set; }
        public string CustomerName { get; set; }

        public string ConnectionCustomerId { get; set; }
        public string ConnectionCustomerName { get; set; }

        public bool IsMapped => !string.IsNullOrWhiteSpace(ConnectionCustomerId);

        /// <summary>
        /// The getter overwrites the backing field while mapped. So if the mapping is later
        /// cleared, it still returns the last name it read while mapped until a new value is set.
        /// </summary>
        public string TextToDisplayIfMapped
        {
            get
            {
                if (IsMapped)
                {
                    _textToDisplayIfMapped = ConnectionCustomerName;
                }

                return _textToDisplayIfMapped;
            }
            set => _textToDisplayIfMapped = value;
        }

        public string IdToDisplayIfMapped
        {
            get
            {
                if (IsMapped)
                {
                    _idToDisplayIfMapped = ConnectionCustomerId;
                }

                return _idToDisplayIfMapped;
            }
            set => _idToDisplayIfMapped = value;
        }

        public string ValueToMap { get; set; }

        /// <summary>
        /// Order matters: the name is read through TextToDisplayIfMapped before the id changes. If
        /// the item was already mapped, the current connection name is kept and a newly set display
        /// text is ignored. A blank ValueToMap leaves the item unmapped.
        /// </summary>
        public void SetMappedPropertyAndDisplayText()
        {
            ConnectionCustomerName = TextToDisplayIfMapped;
            ConnectionCustomerId = ValueToMap;
        }

        /// <summary>
        /// Guid.ToString gives lower-case hex, so for example 3f2504e0-… becomes "3F2504E0-…" and
        /// keys compare equal whatever case the other side used.
        /// </summary>
        public string GetMappingKey() => CustomerId.ToString().ToUpper();
    }
}

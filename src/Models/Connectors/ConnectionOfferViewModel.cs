/*
 * Links an offer, with its segment, term and billing frequency, to an id and name on a connector
 * connection, and serves as an IMappableItem keyed by the offer Guid in upper case. IsMapped
 * depends only on ConnectionOfferId. While it is set, the display getters return the connection's
 * name and id. Otherwise they return the last set or cached values.
 * SetMappedPropertyAndDisplayText writes ValueToMap and the display text back into the connection
 * fields.
 */
using BaseRazorClassLibrary.Interfaces;

namespace BaseRazorClassLibrary.Models.Connectors
{
    public class ConnectionOfferViewModel : IMappableItem
    {
        private string _textToDisplayIfMapped;
        private string _idToDisplayIfMapped;
        public Guid Id { get; set; } // this is the Id for this ConnectionOffer, different from the OfferId
        public Guid OfferId { get; set; }

        //Connection data
        public Guid ConnectorConnectionId { get; set; }
        public string OfferName { get; set; }
        public string OfferSegment { get; set; }
        public string OfferTerm { get; set; }
        public string OfferBillingFrequency { get; set; }
        public string ConnectionOfferId { get; set; }
        public string ConnectionOfferName { get; set; }

        public bool IsMapped => !string.IsNullOrWhiteSpace(ConnectionOfferId);

        /// <summary>
        /// The getter caches ConnectionOfferName into the backing field while mapped. After the id
        /// is cleared, it keeps returning that cached name until a new value is set.
        /// </summary>
        public string TextToDisplayIfMapped
        {
            get
            {
                if (IsMapped)
                {
                    _textToDisplayIfMapped = ConnectionOfferName;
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
                    _idToDisplayIfMapped = ConnectionOfferId;
                }

                return _idToDisplayIfMapped;
            }
            set => _idToDisplayIfMapped = value;
        }

        public string ValueToMap { get; set; }

        /// <summary>
        /// The name is read before the id is overwritten. An item that was already mapped keeps its
        /// current ConnectionOfferName, not a newly set display text. A blank ValueToMap leaves the
        /// item unmapped.
        /// </summary>
        public void SetMappedPropertyAndDisplayText()
        {
            ConnectionOfferName = TextToDisplayIfMapped;
            ConnectionOfferId = ValueToMap;
        }

        /// <summary>
        /// Upper-casing the lower-case Guid string makes the key match however the other side cased
        /// it.
        /// </summary>
        public string GetMappingKey() => OfferId.ToString().ToUpper();
    }
}

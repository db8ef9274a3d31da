/*
 * Holds a subscription seen through a connector connection. Mapping state is derived from
 * ContractConnectionId, and sync state is text in SyncStatus. To map an item, set
 * TextToDisplayIfMapped and ValueToMap, then call SetMappedPropertyAndDisplayText;
 * ResetMappedPropertyAndDisplayText undoes it. StartSync writes a lowercase status that IsSyncing
 * still recognises because the comparison ignores case.
 */
using BaseRazorClassLibrary.Enums;
using BaseRazorClassLibrary.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System;
using System.Net;

namespace BaseRazorClassLibrary.Models.Connectors
{
    public class ConnectionSubscriptionViewModel : IMappableItem, ISyncableItem
    {
        private string _textToDisplayIfMapped;
        private string _idToDisplayIfMapped;
        public Guid Id { get; set; } // this is the Id for this ConnectionSubscription, different from the SubscriptionId
        public Guid SubscriptionId { get; set; }

        //Connection data
        public Guid ConnectorConnectionId { get; set; }
        public string OfferName { get; set; }
        public string CustomerName { get; set; }
        public string ProviderSubscriptionId { get; set; }
        public string ContractConnectionId { get; set; }
        public string ConnectionContractName { get; set; }
        public string OfferSegment { get; set; }
        public string OfferTerm { get; set; }
        public string OfferBillingFrequency { get; set; }

        /// <summary>
        /// An id that is only whitespace counts as unmapped.
        /// </summary>
        public bool IsMapped => !string.IsNullOrWhiteSpace(ContractConnectionId);


        //Sync
        public bool IsSynced => SyncStatus != null && SyncStatus.Equals(ConnectionSubscriptionSyncStatus.Synced.ToString(), StringComparison.OrdinalIgnoreCase);


        public string SyncStatus { get; set; }

        public string TextToDisplayIfMapped
        {
            get
            {
                // While the item is mapped, the getter overwrites the backing field with
                // ConnectionContractName, so a value set earlier is lost on the next read.
                if (IsMapped)
                {
                    _textToDisplayIfMapped = ConnectionContractName;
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
                    // While the item is mapped, this returns an empty string whatever was set.
                    _idToDisplayIfMapped = string.Empty;
                }

                return _idToDisplayIfMapped;
            }
            set => _idToDisplayIfMapped = value;
        }

        public string ValueToMap { get; set; }
        public bool IsMappingSupported { get; set; }


        public void SetMappedPropertyAndDisplayText()
        {
            // TextToDisplayIfMapped is read before ContractConnectionId changes, so an already
            // mapped item keeps its current contract name. For example, an unmapped item with text
            // "Contract A" and ValueToMap "c-1" ends with name "Contract A" and IsMapped true.
            ConnectionContractName = TextToDisplayIfMapped;
            ContractConnectionId = ValueToMap;
        }
        public void ResetMappedPropertyAndDisplayText()
        {
            ConnectionContractName = null!;
            ContractConnectionId = null!;
        }

        /// <summary>
        /// Gives the GUID in uppercase with hyphens, for example
        /// "3F2504E0-4F89-11D3-9A0C-0305E82C3301".
        /// </summary>
        public string GetMappingKey() => SubscriptionId.ToString().ToUpper();

        public string GetSyncStatus()
        {
            return SyncStatus;
        }

        public void StartSync()
        {
            SyncStatus = ConnectionSubscriptionSyncStatus.Syncing.ToString().ToLower();
        }

        public MarkupString GetSyncModalDescription(IStringLocalizer localizer)
        {
            // The offer name and the localized segment are HTML-encoded before insertion, while
            // the localized template itself renders as markup. OfferSegment serves as the resource
            // key.
            return (MarkupString)localizer["ConfirmSyncConnectionSubscriptionOperations"].Value.Replace("{offerName}", WebUtility.HtmlEncode(OfferName)).Replace("{segment}", WebUtility.HtmlEncode(localizer[OfferSegment].Value));
        }
        public bool IsSyncing => SyncStatus != null && SyncStatus.Equals(ConnectionSubscriptionSyncStatus.Syncing.ToString(), StringComparison.OrdinalIgnoreCase);
    }
}

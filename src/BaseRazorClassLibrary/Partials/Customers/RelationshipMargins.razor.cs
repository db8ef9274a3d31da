/*
 * Blazor form that collects a general margin and per-offer-type price margins for a provider
 * customer. Toggling an offer type keeps two lists in the form model, offer types and price
 * margins, aligned by index. Each field change clears that field's custom errors and revalidates
 * price margin values into a message store. IsFormValid copies the form's results into the
 * ProviderCustomer parameter and then runs validation. OnInitialized must run first, because it
 * builds the edit context and message store that the other methods use.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Extensions;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using BaseRazorClassLibrary.ViewModels;
using BaseRazorClassLibrary.ViewModels.Customers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;

namespace BaseRazorClassLibrary.Partials.Customers
{
    public partial class RelationshipMargins : ComponentBase
    {
        private EditContext editContext;
        /// <summary>
        /// Holds custom errors added by ValidatePriceMargin, alongside the errors from attribute
        /// validation.
        /// </summary>
        private ValidationMessageStore messageStore;

        [Inject] private IStringLocalizer<Resources> localizer { get; set; }
        /// <summary>
        /// Form model. Its OfferTypes and PriceMargins lists are parallel, so entry i of one
        /// belongs to entry i of the other.
        /// </summary>
        private RelationshipMarginsViewModel relationshipMargins = new();

        [Parameter]
        public ProviderCustomerViewModel ProviderCustomer { get; set; }

        [Parameter]
        public List<OfferType> SupportedOfferTypes { get; set; }

        protected override void OnInitialized()
        {
            editContext = new EditContext(relationshipMargins);
            messageStore = new ValidationMessageStore(editContext);
            // Routes every field edit through OnFormUpdate.
            editContext.OnFieldChanged += OnFormUpdate;
        }

        /// <summary>
        /// Validates the form fields
        /// </summary>
        /// <returns>True if the form is valid</returns>
        public bool IsFormValid()
        {
            Dictionary<string, PriceMargin> priceMargins = new();
            // If either list is null or the counts differ, the dictionary stays empty and
            // ProviderCustomer gets no offer-type margins.
            if (relationshipMargins.OfferTypes != null && relationshipMargins.PriceMargins != null && relationshipMargins.OfferTypes.Count == relationshipMargins.PriceMargins.Count)
            {
                for (int i = 0; i < relationshipMargins.OfferTypes.Count; i++)
                {
                    // Keyed by offer type name; Dictionary.Add throws if two offer types share a
                    // name.
                    priceMargins.Add(relationshipMargins.OfferTypes[i].Name, relationshipMargins.PriceMargins[i]);
                }
            }
            ProviderCustomer.OfferTypeMargins = priceMargins;
            ProviderCustomer.Margin = relationshipMargins.Margin;
            // Returns false while any validation message remains, including those in messageStore.
            return editContext.Validate();
        }

        /// <summary>
        /// Adds or removes the offer type after toggling
        /// </summary>
        /// <param name="e">Toggle event</param>
        /// <param name="offerType">Related offer type</param>
        private void ToogleOfferTypeMargin(ChangeEventArgs e, OfferType offerType)
        {
            // Add
            if ((bool)e.Value)
            {
                // The Contains check means toggling on an offer type already in the list changes
                // nothing; otherwise a new PriceMargin is added at the matching index.
                if (!relationshipMargins.OfferTypes.Contains(offerType))
                {
                    relationshipMargins.OfferTypes.Add(offerType);
                    relationshipMargins.PriceMargins.Add(new(null));
                }
            }
            // Remove
            else
            {
                if (relationshipMargins.OfferTypes.Contains(offerType))
                {
                    // Removing the same index from both lists keeps them aligned.
                    int index = relationshipMargins.OfferTypes.IndexOf(offerType);
                    relationshipMargins.OfferTypes.RemoveAt(index);
                    relationshipMargins.PriceMargins.RemoveAt(index);
                }
            }
        }

        private void OnFormUpdate(object? sender, FieldChangedEventArgs e)
        {
            // Clears the old error first, so a stale message does not outlive the edit.
            messageStore.Clear(e.FieldIdentifier);
            if (e.FieldIdentifier.FieldName == nameof(PriceMargin.MarginRule)
                || e.FieldIdentifier.FieldName == nameof(PriceMargin.Value))
            {
                // Assumes any field named MarginRule or Value belongs to a PriceMargin model.
                ValidatePriceMargin((PriceMargin)e.FieldIdentifier.Model);
            }
        }

        private void ValidatePriceMargin(PriceMargin priceMargin)
        {
            // Adds an error only when both a rule and a value are set.
            if (priceMargin.MarginRule != null)
            {
                if (priceMargin.Value.HasValue)
                {
                    FieldIdentifier priceMarginValueIdentifier = new(priceMargin, nameof(PriceMargin.Value));
                    messageStore.Clear(priceMarginValueIdentifier);
                    // A null result is treated as no error.
                    string? priceMarginValueError = priceMargin.GetMarginValueError(localizer["InvalidMarginValue"]);
                    if (priceMarginValueError != null)
                    {
                        messageStore.Add(priceMarginValueIdentifier, priceMarginValueError);
                    }
                }
            }
        }

        /// <summary>
        /// Checks if the corresponding field has been modified
        /// </summary>
        /// <param name="fieldName">Field name</param>
        /// <param name="index">Field index</param>
        /// <returns>True if the field has been modified</returns>
        private bool IsInputModified(string fieldName, int index)
        {
            // Looks up the PriceMargin at the given index in the edit context's model, so the
            // index must lie within PriceMargins. Any other field name returns false.
            if (fieldName.Equals(nameof(PriceMargin.MarginRule)))
            {
                FieldIdentifier priceMarginMarginRuleIdentifier = new(((RelationshipMarginsViewModel)editContext.Model).PriceMargins[index], fieldName);
                return editContext.IsModified(priceMarginMarginRuleIdentifier);
            }
            else if (fieldName.Equals(nameof(PriceMargin.Value)))
            {
                FieldIdentifier priceMarginValueIdentifier = new(((RelationshipMarginsViewModel)editContext.Model).PriceMargins[index], fieldName);
                return editContext.IsModified(priceMarginValueIdentifier);
            }
            return false;
        }
    }
}

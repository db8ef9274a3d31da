/*
 * Drives a suspend-subscription modal. A parent calls one of the OpenModal overloads, which loads
 * the subscription's ids, name and offer type and shows the confirmation. SuspendSubscription then
 * calls the subscriptions service and switches to either a success or an error state. The show and
 * loading flags hold the modal's view state, and each step ends by calling StateHasChanged through
 * RefreshComponent. On success the parent is told through SubscriptionSuspendedEventCallback.
 */
using System.Net.Http.Json;

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

using BaseRazorClassLibrary.Helpers;
using BaseRazorClassLibrary.Services;
using BaseRazorClassLibrary.Shared;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using BaseRazorClassLibrary.ViewModels;
using BaseRazorClassLibrary.ViewModels.Subscriptions;

namespace BaseRazorClassLibrary.Partials.Subscriptions
{
    public partial class Suspend : ComponentWithCancellationToken
    {
        #region private

        /// <summary>
        /// OpenModal sets these ids and SuspendSubscription reads them. If a suspend is requested
        /// before any OpenModal call, empty Guids are sent to the service.
        /// </summary>
        private Guid subscriptionId;
        private Guid customerId;
        private string? subscriptionName;
        /// <summary>
        /// Read only when building the validation error message, which uses its Name.
        /// </summary>
        private Enumerations.OfferType subscriptionOfferType;

        private bool showConfirmMessage;
        private bool showErrorMessage;
        private bool showSuccessMessage;
        private bool isLoading;
        private ErrorResponseViewModel? errorResponse;        

        #endregion

        [Parameter]
        public EventCallback SubscriptionSuspendedEventCallback { get; set; }

        [Inject]
        private ISubscriptionsService subscriptionsService { get; set; } = null!;

        [Inject]
        private IStringLocalizer<Resources> localizer { get; set; } = null!;

        private async Task SuspendSubscription()
        {
            // The flags are changed before the await, so while the request is in flight the state
            // reads as loading with no confirmation shown.
            showConfirmMessage = false;
            isLoading = true;

            var responseMessage = await subscriptionsService.SuspendSubscription(
                customerId, subscriptionId, ComponentCancellationToken);

            if (responseMessage.IsSuccessStatusCode)
            {
                showSuccessMessage = true;
                await SubscriptionSuspendedEventCallback.InvokeAsync();
            }
            else
            {
                // If the body yields no error object, a generic localized description is used
                // instead. So errorResponse is not null after this statement, and the Type check
                // below is safe to dereference.
                errorResponse = await responseMessage.Content.ReadErrorResponseAsync()
                    ?? new ErrorResponseViewModel { LocalizedDescription = localizer["ErrorSuspendSubscriptionMessage"] };
                // For a ValidationException the description is replaced by a resource string
                // formatted with the offer type's Name as its only argument. Other error types
                // keep whatever description the response or the fallback gave.
                if (errorResponse.Type == "ValidationException")
                {
                    errorResponse.LocalizedDescription = 
                        string.Format(localizer["ErrorSuspendingSubscriptionWithActiveEntitlements"], subscriptionOfferType.Name);
                }

                showErrorMessage = true;
            }

            // This runs after either branch. On success the callback above is awaited first, so
            // isLoading stays true until the parent's handler has finished.
            isLoading = false;
            RefreshComponent();
        }
        public void OpenModal(SubscriptionViewModel subscription)
        {
            subscriptionId = subscription.Id;
            customerId = subscription.CustomerId;
            subscriptionName = subscription.Name;
            subscriptionOfferType = subscription.Offer.OfferType;
            showConfirmMessage = true;
            RefreshComponent();
        }

        /// <summary>
        /// This overload takes the customer id from the caller rather than from the list item. All
        /// other fields come from the item.
        /// </summary>
        public void OpenModal(SubscriptionListItem subscription, Guid customerId)
        {
            subscriptionId = subscription.Id;
            this.customerId = customerId;
            subscriptionName = subscription.SubscriptionName;
            subscriptionOfferType = subscription.OfferType;
            showConfirmMessage = true;
            RefreshComponent();
        }

        private void RefreshComponent()
        {
            StateHasChanged();
        }

    }
}

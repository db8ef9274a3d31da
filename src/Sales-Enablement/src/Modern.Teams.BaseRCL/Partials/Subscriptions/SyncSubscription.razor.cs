/*
 * Drives a sync-subscription modal. OpenModal stores the target's ids and name and shows a
 * confirmation. SyncSubscriptionInfo then asks the subscriptions service to sync and shows either
 * a localized success text or an error. CloseModalOnSuccess notifies the parent and then hides the
 * success message. Both object-based OpenModal overloads forward to the Guid overload, so the
 * target state is assigned in one place. Two callbacks let the parent react to a finished sync and
 * to the success modal being dismissed.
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
    public partial class SyncSubscription : ComponentWithCancellationToken
    {
        #region private

        private Guid subscriptionId;
        private Guid customerId;
        private string subscriptionName;

        private bool isSyncingSubscription;
        private bool showConfirmMessage;
        private bool showErrorMessage;
        private bool showSuccessMessage;
        private bool isLoading;
        /// <summary>
        /// Holds the localized "SubscriptionSynced" text after a successful sync, and is otherwise
        /// unassigned.
        /// </summary>
        private string successResponse;
        private ErrorResponseViewModel? errorResponse;

        #endregion

        [Parameter]
        public EventCallback SubscriptionSyncedEventCallback { get; set; }

        [Parameter]
        public EventCallback SuccessModalDismissedEventCallback { get; set; }

        [Inject]
        private ISubscriptionsService subscriptionsService { get; set; } = null!;

        [Inject]
        private IStringLocalizer<Resources> localizer { get; set; } = null!;

        private async Task SyncSubscriptionInfo ()
        {
            // The confirmation is hidden and loading is raised before awaiting the service, so the
            // state reflects a pending request.
            showConfirmMessage = false;
            isLoading = true;

            var responseMessage = await subscriptionsService.SyncSubscription(
                customerId, subscriptionId, ComponentCancellationToken);

            if (responseMessage.IsSuccessStatusCode)
            {
                showSuccessMessage = true;
                successResponse = localizer["SubscriptionSynced"];
                await SubscriptionSyncedEventCallback.InvokeAsync();
            }
            else
            {
                // If the body cannot be read as an error, an empty ErrorResponseViewModel is used
                // so the next line has an object to write to.
                errorResponse = await responseMessage.Content.ReadErrorResponseAsync() ?? new ErrorResponseViewModel();
                // The description is always overwritten with the generic sync message, so any
                // description parsed from the response is discarded. Other parsed fields are kept.
                errorResponse.LocalizedDescription = localizer["ErrorRequestingSyncSubscriptionInfo"];
                showErrorMessage = true;
            }

            // This runs on both paths. After a success it waits until the parent's sync callback
            // has completed.
            isLoading = false;
            RefreshComponent();
        }

        public void OpenModal(SubscriptionViewModel subscription)
        {
            OpenModal(subscription.Id, subscription.CustomerId, subscription.Name);
        }

        public void OpenModal(SubscriptionListItem subscription, Guid customerId)
        {
            OpenModal(subscription.Id, customerId, subscription.SubscriptionName);
        }

        /// <summary>
        /// This is the only method that assigns the target fields. It sets showConfirmMessage, and
        /// the success, error and loading flags keep whatever values they already had.
        /// </summary>
        public void OpenModal(Guid subscriptionId, Guid customerId, string subscriptionName)
        {
            this.subscriptionId = subscriptionId;
            this.customerId = customerId;
            this.subscriptionName = subscriptionName;
            showConfirmMessage = true;
            RefreshComponent();
        }
        
        private void RefreshComponent()
        {
            StateHasChanged();
        }

        /// <summary>
        /// The parent's dismissal callback is awaited while showSuccessMessage is still true. The
        /// flag is cleared afterwards, with no explicit StateHasChanged call here.
        /// </summary>
        private async Task CloseModalOnSuccess()
        {
            await SuccessModalDismissedEventCallback.InvokeAsync();
            showSuccessMessage = false;
        }

    }
}

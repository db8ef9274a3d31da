/*
 * Shows the progress and result of reactivating a subscription; it renders nothing until a
 * reactivation has run. A caller uses one of the public ReactivateSubscription overloads, which
 * copies the target identifiers into private fields and then runs the shared private method. That
 * method first checks the parent subscription's status, then calls the subscriptions service. It
 * sets the isLoading, showSuccessMessage, showErrorMessage and errorResponse state that
 * BuildRenderTree reads to pick a spinner, a success popup or an error popup. On success the
 * parent is also told through SubscriptionReactivatedEventCallback.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Helpers;
using BaseRazorClassLibrary.Services;
using BaseRazorClassLibrary.Shared;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using BaseRazorClassLibrary.ViewModels;
using BaseRazorClassLibrary.ViewModels.Customers;
using BaseRazorClassLibrary.ViewModels.Subscriptions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Net.Http.Json;

namespace BaseRazorClassLibrary.Partials.Subscriptions;

public class Reactivate : ComponentWithCancellationToken
{
    [Inject] private ISubscriptionsService subscriptionsService { get; set; }
    [Inject] private IStringLocalizer<Resources> localizer { get; set; }


    [Parameter] public EventCallback SubscriptionReactivatedEventCallback { get; set; }

    /// <summary>
    /// Identifies the subscription being reactivated. Each public overload overwrites all four of
    /// these fields before the private run starts, so nothing carries over from a previous call.
    /// </summary>
    private Guid subscriptionId { get; set; }
    private Guid customerId { get; set; }
    private string subscriptionName { get; set; }
    /// <summary>
    /// Only the SubscriptionListItem overload sets this; the other overload sets it to null. When
    /// it is null, CanReactivate skips the parent lookup.
    /// </summary>
    private Guid? parentSubscriptionId { get; set; }

    private bool showErrorMessage { get; set; } = false;
    private bool showSuccessMessage { get; set; } = false;
    private bool isLoading { get; set; } = false;
    private ErrorResponseViewModel errorResponse { get; set; }

    /// <summary>
    /// The flags are checked in a fixed order. The spinner wins over the success popup, which wins
    /// over the error popup, and with no flag set the component renders nothing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (isLoading)
        {
            builder.OpenComponent<PageSpinner>(0);
            builder.CloseComponent();
            return;
        }

        if (showSuccessMessage)
        {
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "swal2-container swal2-center swal2-backdrop-show");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "swal2-popup swal2-modal swal2-icon-success swal2-show d-grid");
            builder.AddMarkupContent(5, "<div class=\"swal2-icon swal2-success swal2-icon-show d-flex\"><div class=\"swal2-success-circular-line-left\" style=\"background-color: rgb(255, 255, 255);\"></div>\n                <span class=\"swal2-success-line-tip\"></span> <span class=\"swal2-success-line-long\"></span>\n                <div class=\"swal2-success-ring\"></div> <div class=\"swal2-success-fix\" style=\"background-color: rgb(255, 255, 255);\"></div>\n                <div class=\"swal2-success-circular-line-right\" style=\"background-color: rgb(255, 255, 255);\"></div></div>\n            ");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "swal2-html-container text-center mt-10");
            builder.AddContent(8, localizer["SubscriptionReactivated"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(9, "\n            ");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "swal2-actions");
            builder.OpenElement(12, "button");
            // The handler only clears the flag. Because the EventCallback is bound to this
            // component, a rerender follows and the popup disappears; the parent was already
            // notified when the reactivation succeeded.
            builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { showSuccessMessage = false; }));
            builder.AddAttribute(14, "type", "button");
            builder.AddAttribute(15, "class", "swal2-confirm btn btn-primary");
            builder.AddContent(16, localizer["OkMessage"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            return;
        }

        if (showErrorMessage)
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "swal2-container swal2-center swal2-backdrop-show");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "swal2-popup swal2-modal swal2-icon-error swal2-show d-grid");
            builder.AddMarkupContent(21, "<div class=\"swal2-icon swal2-error swal2-icon-show d-flex\"><span class=\"swal2-x-mark\"><span class=\"swal2-x-mark-line-left\"></span>\n                    <span class=\"swal2-x-mark-line-right\"></span></span></div>\n            ");

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "swal2-html-container text-center mt-10");
            // Prefers the localized text and falls back to the raw Description. If both are null,
            // the popup body is empty.
            builder.AddContent(24, errorResponse?.LocalizedDescription ?? errorResponse?.Description);
            builder.CloseElement();
            builder.AddMarkupContent(25, "\n            ");

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "swal2-actions");
            builder.OpenElement(28, "button");
            builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { showErrorMessage = false; }));
            builder.AddAttribute(30, "type", "button");
            builder.AddAttribute(31, "class", "swal2-confirm btn btn-primary");
            builder.AddContent(32, localizer["OkMessage"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Runs the whole sequence: the parent check, then the service call, then a single render at
    /// the end. Only HttpRequestException is caught; any other exception propagates to the caller.
    /// </summary>
    private async Task ReactivateSubscription()
    {
        // Set first so that any render during the awaited calls shows the spinner instead of a
        // popup.
        isLoading = true;
        try
        {
            // When this returns false, CanReactivate has already filled errorResponse and set
            // showErrorMessage, so the service call is simply skipped.
            if (await CanReactivate())
            {
                var response = await subscriptionsService.ReactivateSubscription(customerId, subscriptionId, ComponentCancellationToken);

                if (response.IsSuccessStatusCode)
                {
                    showSuccessMessage = true;
                    // The parent callback is awaited while isLoading is still true. The success
                    // popup only appears after the flag is reset and the component renders.
                    await SubscriptionReactivatedEventCallback.InvokeAsync();
                }
                else
                {
                    // If the response body yields no error model, a generic localized reactivation
                    // error is shown instead.
                    errorResponse = await response.Content.ReadErrorResponseAsync()
                        ?? new ErrorResponseViewModel { LocalizedDescription = localizer["ErrorReactivateSubscriptionMessage"] };
                    showErrorMessage = true;
                }
            }
        }
        catch (HttpRequestException)
        {
            // An HttpRequestException from either awaited service call ends up here, including the
            // parent lookup inside CanReactivate.
            errorResponse = new ErrorResponseViewModel { LocalizedDescription = localizer["ErrorReactivateSubscriptionMessage"] };
            showErrorMessage = true;
        }
        isLoading = false;
        // Requests a render so the final state (success popup, error popup or nothing) is shown.
        RefreshComponent();
    }

    /// <summary>
    /// Entry point for a full subscription model. It clears parentSubscriptionId, so no parent
    /// status check runs.
    /// </summary>
    public async Task ReactivateSubscription(SubscriptionViewModel subscription)
    {
        subscriptionId = subscription.Id;
        customerId = subscription.CustomerId;
        subscriptionName = subscription.Name;
        parentSubscriptionId = null;
        await ReactivateSubscription();
    }

    /// <summary>
    /// Entry point for a list row. The customer id comes from the caller and the parent id from the
    /// row, which turns on the parent status check.
    /// </summary>
    public async Task ReactivateSubscription(SubscriptionListItem subscription, Guid customerId)
    {
        subscriptionId = subscription.Id;
        this.customerId = customerId;
        subscriptionName = subscription.SubscriptionName;
        parentSubscriptionId = subscription.ParentSubscriptionId;
        await ReactivateSubscription();
    }

    private void RefreshComponent()
    {
        StateHasChanged();
    }

    /// <summary>
    /// Returns false only when a parent id is set and that parent's Status is not Active. In that
    /// case it also prepares the error popup. Example: a row whose parent reports a non-Active
    /// status yields false and an error message naming that status.
    /// </summary>
    private async Task<bool> CanReactivate()
    {
        var canReactivate = true;

        if(parentSubscriptionId.HasValue)
        {
            var subscription = await subscriptionsService.GetSubscriptionById(customerId, parentSubscriptionId.Value, ComponentCancellationToken);

            if (!subscription.Status.Equals(SubscriptionStatus.Active))
            {
                errorResponse = new ErrorResponseViewModel();
                // The status Name is itself used as a resource key. Its localized text fills the
                // first placeholder of the ErrorReactivatingWithInactiveParentSubscription
                // template.
                errorResponse.LocalizedDescription = string.Format(localizer["ErrorReactivatingWithInactiveParentSubscription"], localizer[subscription.Status.Name]);
                showErrorMessage = true;
                canReactivate = false;
            }
        }

        return canReactivate;
    }
}

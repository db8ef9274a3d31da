/*
 * Shows the current terms and conditions full screen, with an error popup that can appear on top.
 * The PDF at TermsConditions.Value is embedded and also offered as a download. Decline goes
 * through a confirmation dialog and then raises TermsConditionsDeclinedEventCallback. Accept calls
 * HandleSubmit, which sends the acceptance through the terms service and either raises
 * TermsConditionsAcceptedEventCallback or fills errorResponse and shows the popup. The component
 * never hides itself: after either choice, the callback owners decide what happens next.
 */
using BaseRazorClassLibrary.Enums;
using BaseRazorClassLibrary.Helpers;
using BaseRazorClassLibrary.Services;
using BaseRazorClassLibrary.Shared;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using BaseRazorClassLibrary.ViewModels;
using BaseRazorClassLibrary.ViewModels.TermsConditions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Net.Http.Json;

namespace BaseRazorClassLibrary.Partials.TermsConditions;

public class TermsConditionsModal : ComponentWithCancellationToken
{
    [Inject]
    private ITermsConditionsService termsConditionsService { get; set; }

    [Inject]
    private NavigationManager navigationManager { get; set; }

    [Inject]
    private IClaimsTokenService claimsTokenService { get; set; }

    [Inject]
    private IStringLocalizer<Resources> localizer { get; set; }

    /// <summary>
    /// Must be non-null whenever the modal body renders, because StartDate, Value and Id are read
    /// without null checks.
    /// </summary>
    [Parameter] public TermsConditionsViewModel TermsConditions { get; set; }

    /// <summary>
    /// Raised only after the service reports a success status code.
    /// </summary>
    [Parameter] public EventCallback TermsConditionsAcceptedEventCallback { get; set; }

    [Parameter] public EventCallback TermsConditionsDeclinedEventCallback { get; set; }

    private ErrorResponseViewModel errorResponse { get; set; }
    private bool isInitializing { get; set; }
    private bool isSubmitting { get; set; }
    private bool showErrorMessage { get; set; }

    /// <summary>
    /// Two independent blocks are rendered. The modal (or the spinner) comes first, and the error
    /// popup is appended after it, so the popup stacks over the modal instead of replacing it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (isInitializing)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex justify-content-center pt-10 mb-10");
            builder.OpenComponent<PageSpinner>(2);
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "swal2-container swal2-center swal2-backdrop-show");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "modal d-block");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "terms-conditions-dialog modal-dialog modal-dialog-centered grid-center mt-0 mb-0 h-100 w-100");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "modal-content h-100");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "modal-header d-flex");
            builder.OpenElement(13, "div");
            builder.OpenElement(14, "h3");
            builder.AddAttribute(15, "class", "modal-title");
            builder.AddContent(16, localizer["TermsAndConditions"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(17, "\n                            ");
            builder.OpenElement(18, "div");
            builder.OpenElement(19, "span");
            builder.AddAttribute(20, "class", "text-muted fw-normal");
            builder.AddContent(21, localizer["LastModified"].Value);
            builder.AddContent(22, ":");
            builder.CloseElement();
            builder.AddContent(23, " ");
            builder.OpenElement(24, "span");
            builder.AddAttribute(25, "class", "text-gray-900 fw-bold");
            // Formatted as a two-digit day, an abbreviated month name and a four-digit year, using
            // the current culture's month names.
            builder.AddContent(26, TermsConditions.StartDate.ToString("dd MMM yyyy"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(27, "\n                        ");
            builder.OpenElement(28, "div");
            builder.OpenElement(29, "a");
            // Value is used as the document URL for the header link, the embedded viewer and the
            // fallback link.
            builder.AddAttribute(30, "href", TermsConditions.Value);
            builder.AddAttribute(31, "target", "_blank");
            builder.AddAttribute(32, "download");
            builder.AddContent(33, localizer["DownloadTermsAndConditions"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(34, "\n                    ");

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "modal-body p-9");
            builder.OpenElement(37, "object");
            // The URL fragment asks browser PDF viewers to hide the toolbar, navigation panes and
            // scrollbar. The nested link is standard object fallback content, shown only when the
            // browser cannot display the object.
            builder.AddAttribute(38, "data", TermsConditions.Value + "#toolbar=0&navpanes=0&scrollbar=0");
            builder.AddAttribute(39, "type", "application/pdf");
            builder.AddAttribute(40, "width", "100%");
            builder.AddAttribute(41, "height", "100%");
            builder.OpenElement(42, "a");
            builder.AddAttribute(43, "href", TermsConditions.Value);
            builder.AddAttribute(44, "target", "_blank");
            builder.AddAttribute(45, "download");
            builder.AddContent(46, localizer["TermsAndConditionsDownloadFallback"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(47, "\n                    ");

            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "card-footer d-flex justify-content-center pb-6 px-9");
            // The confirmation component shows the warning, and only its Yes action calls
            // DeclineTermsConditions. The button is disabled while an accept request is pending.
            builder.OpenComponent<ButtonWithConfirmationDialog>(50);
            builder.AddComponentParameter(51, "ButtonCss", "btn btn-light me-2");
            builder.AddComponentParameter(52, "ButtonDisabled", isSubmitting);
            builder.AddComponentParameter(53, "ConfirmationMessage", localizer["DeclineTermsConditionsWarning"].Value);
            builder.AddComponentParameter(54, "ConfirmationYesAction", EventCallback.Factory.Create(this, DeclineTermsConditions));
            builder.AddComponentParameter(55, "IconType", IconType.Warning);
            builder.AddAttribute(56, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.AddContent(57, localizer["Decline"].Value);
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(58, "\n                        ");
            builder.OpenElement(59, "button");
            builder.AddAttribute(60, "class", "btn btn-primary fw-bolder py-4 px-9");
            // While isSubmitting is true, the two spans below swap: the Accept label gets d-none
            // and the progress span with the spinner gets d-flex.
            builder.AddAttribute(61, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleSubmit));
            builder.OpenElement(62, "span");
            builder.AddAttribute(63, "class", "indicator-label " + (isSubmitting ? "d-none" : string.Empty));
            builder.AddContent(64, localizer["Accept"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(65, "\n                            ");
            builder.OpenElement(66, "span");
            builder.AddAttribute(67, "class", "indicator-progress " + (isSubmitting ? "d-flex" : "d-none"));
            builder.OpenComponent<SmallSpinner>(68);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // This check runs regardless of the isInitializing branch above, so the error popup can
        // overlay either the modal or the spinner.
        if (showErrorMessage)
        {
            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "swal2-container swal2-center swal2-backdrop-show");
            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "swal2-popup swal2-modal swal2-icon-error swal2-show d-grid");
            builder.AddMarkupContent(73, "<div class=\"swal2-icon swal2-error swal2-icon-show d-flex\"><span class=\"swal2-x-mark\"><span class=\"swal2-x-mark-line-left\"></span>\n                    <span class=\"swal2-x-mark-line-right\"></span></span></div>\n            ");

            builder.OpenElement(74, "div");
            builder.AddAttribute(75, "class", "swal2-html-container text-center mt-10");
            builder.AddContent(76, errorResponse?.LocalizedDescription);
            // The CorrelationId line appears only when it has non-blank text. The no-response path
            // sets it to empty, so only an id read from a response body is ever shown.
            if (!string.IsNullOrWhiteSpace(errorResponse?.CorrelationId))
            {
                builder.OpenElement(77, "div");
                builder.AddAttribute(78, "class", "mt-6 fs-7");
                builder.AddMarkupContent(79, "<span>CorrelationId:</span>\n                        ");
                builder.OpenElement(80, "span");
                builder.AddContent(81, errorResponse.CorrelationId);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(82, "\n            ");

            builder.OpenElement(83, "div");
            builder.AddAttribute(84, "class", "swal2-actions");
            builder.OpenElement(85, "button");
            // Clearing the flag through a component-bound EventCallback triggers a rerender, which
            // removes the popup and leaves the modal visible for another attempt.
            builder.AddAttribute(86, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { showErrorMessage = false; }));
            builder.AddAttribute(87, "type", "button");
            builder.AddAttribute(88, "class", "swal2-confirm btn btn-primary");
            builder.AddContent(89, localizer["OkMessage"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Sends the acceptance for TermsConditions.Id. Because it runs as an EventCallback on a
    /// ComponentBase, Blazor renders at the first await (showing the spinner) and again when the
    /// task completes (restoring the label or showing the error). There is no exception handling
    /// here, so a thrown service error propagates.
    /// </summary>
    public async Task HandleSubmit()
    {
        isSubmitting = true;
        var response = await termsConditionsService.AcceptTermsConditions(TermsConditions.Id, ComponentCancellationToken);

        // A null response, or one with null Content, counts as failure and goes to the generic
        // branch below.
        if (response is not null && response.Content is not null)
        {
            if (response.IsSuccessStatusCode)
            {
                await TermsConditionsAcceptedEventCallback.InvokeAsync();
            }
            else
            {
                showErrorMessage = true;
                // Keeps whatever the body supplies, such as the CorrelationId, but always
                // overwrites the description with the localized accept error.
                errorResponse = await response.Content.ReadErrorResponseAsync() ?? new ErrorResponseViewModel();
                errorResponse.LocalizedDescription = localizer["ErrorAcceptingTerms"];
            }
        }
        else
        {
            // No body is available here, so the error is built from scratch with an empty
            // CorrelationId, which keeps the id line hidden.
            showErrorMessage = true;
            errorResponse = new ErrorResponseViewModel();
            errorResponse.LocalizedDescription = localizer["ErrorAcceptingTerms"];
            errorResponse.CorrelationId = string.Empty;
        }

        isSubmitting = false;
    }

    /// <summary>
    /// Only notifies the parent. This component changes none of its own state when terms are
    /// declined.
    /// </summary>
    private async Task DeclineTermsConditions()
    {
        await TermsConditionsDeclinedEventCallback.InvokeAsync();
    }
}

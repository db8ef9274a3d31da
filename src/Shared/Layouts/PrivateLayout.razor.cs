/*
 * Page shell for signed-in users that holds the routed page back until pending terms and
 * conditions are handled. OnInitializedAsync checks the user and the HasClaimsToken policy, loads
 * pending and active terms, then clears isLoading. Until then the Authorized branch shows a
 * loading overlay. Pending terms show a modal in place of Body: accepting clears them so the page
 * appears, and declining logs the user out. Service calls share one token that Dispose cancels,
 * and every render pushes the branding title and favicon to the page through JavaScript.
 */
using System;
using System.Threading.Tasks;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Partials.TermsConditions;
using BaseRazorClassLibrary.Services;
using BaseRazorClassLibrary.ViewModels.TermsConditions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.JSInterop;
using System.Security.Claims;

namespace BaseRazorClassLibrary.Shared.Layouts
{
    [Authorize(Policy = "IsMFAEnabled")]
    [Authorize(Policy = "HasClaimsToken")]
    public class PrivateLayout : LayoutComponentBase, IDisposable
    {
        /// <summary>
        /// Awaited once in OnInitializedAsync to read the current user.
        /// </summary>
        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }
        /// <summary>
        /// Read after every render for the title and favicon. It is not null-checked, so a
        /// cascading value must be supplied.
        /// </summary>
        [CascadingParameter] private PortalBrandingViewModel portalBranding { get; set; }

        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] private ITermsConditionsService termsConditionsService { get; set; }
        [Inject] private IPortalAdministrationService portalAdministrationService { get; set; }
        [Inject] private IAuthorizationService AuthorizationService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Starts true so the early renders show LoadingOverlap. It is set false once
        /// initialisation returns.
        /// </summary>
        private bool isLoading = true;

        /// <summary>
        /// A non-null pendingTermsConditions keeps the page behind the acceptance modal.
        /// activeTermsConditions goes to the footer and stays null if its fetch fails.
        /// </summary>
        private TermsConditionsViewModel pendingTermsConditions, activeTermsConditions;

        /// <summary>
        /// Created with the component and cancelled in Dispose, so service calls still running when
        /// the layout is removed are asked to stop.
        /// </summary>
        private System.Threading.CancellationTokenSource _cancellationTokenSource = new();
        private System.Threading.CancellationToken ComponentCancellationToken
        {
            get
            {
                return this._cancellationTokenSource.Token;
            }
        }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed per source position so Blazor's diff can match frames
            // between renders. A newly added frame needs a number not used elsewhere here.
            builder.OpenComponent<AuthorizeView>(0);
            builder.AddComponentParameter(1, "Policy", "HasClaimsToken");
            builder.AddAttribute(2, "Authorized", new RenderFragment<AuthenticationState>(claimsTokenAuthorizedContext => childBuilder =>
            {
                // isLoading is a field, not part of the auth context, so the page only appears on
                // the render after OnInitializedAsync completes.
                if (isLoading)
                {
                    childBuilder.OpenComponent<LoadingOverlap>(3);
                    childBuilder.CloseComponent();
                    return;
                }
                childBuilder.OpenElement(4, "div");
                childBuilder.AddAttribute(5, "class", "d-flex flex-column flex-root app-root");
                childBuilder.AddAttribute(6, "id", "kt_app_root");
                childBuilder.OpenElement(7, "div");
                childBuilder.AddAttribute(8, "class", "app-page flex-column flex-column-fluid");
                childBuilder.AddAttribute(9, "id", "kt_app_page");
                childBuilder.OpenComponent<Header>(10);
                childBuilder.CloseComponent();
                childBuilder.AddMarkupContent(11, "\n                    ");
                childBuilder.OpenElement(12, "div");
                childBuilder.AddAttribute(13, "class", "app-wrapper flex-column flex-row-fluid");
                childBuilder.AddAttribute(14, "id", "kt_app_wrapper");
                childBuilder.OpenElement(15, "div");
                childBuilder.AddAttribute(16, "class", "app-main flex-column flex-row-fluid");
                childBuilder.AddAttribute(17, "id", "kt_app_main");
                childBuilder.OpenElement(18, "div");
                childBuilder.AddAttribute(19, "class", "d-flex flex-column flex-column-fluid");
                // Body is not rendered at all while terms are pending.
                if (pendingTermsConditions == null)
                {
                    childBuilder.AddContent(20, Body);
                }
                else
                {
                    childBuilder.OpenComponent<TermsConditionsModal>(21);
                    childBuilder.AddComponentParameter(22, "TermsConditions", pendingTermsConditions);
                    // Because these callbacks use this as the receiver, the layout re-renders
                    // after the handler runs. That re-render is what shows Body once
                    // pendingTermsConditions is cleared.
                    childBuilder.AddComponentParameter(23, "TermsConditionsAcceptedEventCallback", EventCallback.Factory.Create(this, TermsConditionsAccepted));
                    childBuilder.AddComponentParameter(24, "TermsConditionsDeclinedEventCallback", EventCallback.Factory.Create(this, TermsConditionsDeclined));
                    childBuilder.CloseComponent();
                }
                childBuilder.CloseElement();
                childBuilder.CloseElement();
                childBuilder.CloseElement();
                childBuilder.AddMarkupContent(25, "\n                    ");
                childBuilder.OpenComponent<Footer>(26);
                childBuilder.AddComponentParameter(27, "TermsConditions", activeTermsConditions);
                childBuilder.CloseComponent();
                childBuilder.CloseElement();
                childBuilder.AddMarkupContent(28, "\n                ");
                childBuilder.OpenComponent<ScrollTop>(29);
                childBuilder.CloseComponent();
                childBuilder.CloseElement();
                childBuilder.AddMarkupContent(30, "\n            ");
                childBuilder.OpenComponent<PageViewTracker>(31);
                childBuilder.CloseComponent();
            }));
            builder.AddAttribute(32, "Authorizing", new RenderFragment(childBuilder =>
            {
                childBuilder.OpenComponent<LoadingOverlap>(33);
                childBuilder.CloseComponent();
            }));
            builder.AddAttribute(34, "NotAuthorized", new RenderFragment<AuthenticationState>(context => childBuilder =>
            {
                childBuilder.OpenComponent<RedirectToLogin>(35);
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        public void Dispose()
        {
            // The null check turns a second Dispose call into a no-op.
            if (this._cancellationTokenSource != null)
            {
                this._cancellationTokenSource.Cancel();
                this._cancellationTokenSource.Dispose();
                this._cancellationTokenSource = null;
            }
        }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            // OnInitializedAsync runs whichever AuthorizeView branch is shown, so the policy is
            // checked again here before any terms request.
            ClaimsPrincipal user = (await authenticationStateTask).User;
            AuthorizationResult claimsTokenAuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "HasClaimsToken");
            if (user.Identity.IsAuthenticated && claimsTokenAuthorizationResult.Succeeded)
            {
                // The pending fetch finishes before the active one starts, and both use the
                // component token.
                pendingTermsConditions = await termsConditionsService.GetPendingTermsConditions(ComponentCancellationToken);
                await GetActiveTermsConditions();
            }
            // Also reached for users who fail the check, so the overlay goes away on the next
            // render.
            isLoading = false;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs after every render, not only the first. Each non-empty value costs one JS
            // interop call.
            if (!string.IsNullOrEmpty(portalBranding.PageTitle))
            {
                await JSRuntime.InvokeVoidAsync("blazorExtensions.setTitle", portalBranding.PageTitle);
            }

            if (!string.IsNullOrEmpty(portalBranding.FaviconUrl))
            {
                await JSRuntime.InvokeVoidAsync("blazorExtensions.setFavicon", portalBranding.FaviconUrl);
            }
        }

        private void TermsConditionsAccepted()
        {
            pendingTermsConditions = null;
        }

        /// <summary>
        /// Any failure, cancellation included, is swallowed and leaves activeTermsConditions
        /// unchanged, so the footer keeps its previous value.
        /// </summary>
        async private Task GetActiveTermsConditions()
        {
            try
            {
                activeTermsConditions = await termsConditionsService.GetActiveTermsConditions(ComponentCancellationToken);
                StateHasChanged();
            }
            catch
            {
            }
        }

        private void TermsConditionsDeclined()
        {
            // Sends the user to the logout path with the navigation state the authentication
            // library needs to accept a sign-out.
            NavigationManager.NavigateToLogout("authentication/logout");
        }
    }
}

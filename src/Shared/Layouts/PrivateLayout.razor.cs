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
        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }
        [CascadingParameter] private PortalBrandingViewModel portalBranding { get; set; }

        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] private ITermsConditionsService termsConditionsService { get; set; }
        [Inject] private IPortalAdministrationService portalAdministrationService { get; set; }
        [Inject] private IAuthorizationService AuthorizationService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }

        private bool isLoading = true;

        private TermsConditionsViewModel pendingTermsConditions, activeTermsConditions;

        private System.Threading.CancellationTokenSource _cancellationTokenSource = new();
        private System.Threading.CancellationToken ComponentCancellationToken
        {
            get
            {
                return this._cancellationTokenSource.Token;
            }
        }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<AuthorizeView>(0);
            __builder.AddComponentParameter(1, "Policy", "HasClaimsToken");
            __builder.AddAttribute(2, "Authorized", new RenderFragment<AuthenticationState>(claimsTokenAuthorizedContext => __builder2 =>
            {
                if (isLoading)
                {
                    __builder2.OpenComponent<LoadingOverlap>(3);
                    __builder2.CloseComponent();
                    return;
                }
                __builder2.OpenElement(4, "div");
                __builder2.AddAttribute(5, "class", "d-flex flex-column flex-root app-root");
                __builder2.AddAttribute(6, "id", "kt_app_root");
                __builder2.OpenElement(7, "div");
                __builder2.AddAttribute(8, "class", "app-page flex-column flex-column-fluid");
                __builder2.AddAttribute(9, "id", "kt_app_page");
                __builder2.OpenComponent<Header>(10);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(11, "\n                    ");
                __builder2.OpenElement(12, "div");
                __builder2.AddAttribute(13, "class", "app-wrapper flex-column flex-row-fluid");
                __builder2.AddAttribute(14, "id", "kt_app_wrapper");
                __builder2.OpenElement(15, "div");
                __builder2.AddAttribute(16, "class", "app-main flex-column flex-row-fluid");
                __builder2.AddAttribute(17, "id", "kt_app_main");
                __builder2.OpenElement(18, "div");
                __builder2.AddAttribute(19, "class", "d-flex flex-column flex-column-fluid");
                if (pendingTermsConditions == null)
                {
                    __builder2.AddContent(20, Body);
                }
                else
                {
                    __builder2.OpenComponent<TermsConditionsModal>(21);
                    __builder2.AddComponentParameter(22, "TermsConditions", pendingTermsConditions);
                    __builder2.AddComponentParameter(23, "TermsConditionsAcceptedEventCallback", EventCallback.Factory.Create(this, TermsConditionsAccepted));
                    __builder2.AddComponentParameter(24, "TermsConditionsDeclinedEventCallback", EventCallback.Factory.Create(this, TermsConditionsDeclined));
                    __builder2.CloseComponent();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(25, "\n                    ");
                __builder2.OpenComponent<Footer>(26);
                __builder2.AddComponentParameter(27, "TermsConditions", activeTermsConditions);
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(28, "\n                ");
                __builder2.OpenComponent<ScrollTop>(29);
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(30, "\n            ");
                __builder2.OpenComponent<PageViewTracker>(31);
                __builder2.CloseComponent();
            }));
            __builder.AddAttribute(32, "Authorizing", new RenderFragment(__builder2 =>
            {
                __builder2.OpenComponent<LoadingOverlap>(33);
                __builder2.CloseComponent();
            }));
            __builder.AddAttribute(34, "NotAuthorized", new RenderFragment<AuthenticationState>(context => __builder2 =>
            {
                __builder2.OpenComponent<RedirectToLogin>(35);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }

        public void Dispose()
        {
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

            ClaimsPrincipal user = (await authenticationStateTask).User;
            AuthorizationResult claimsTokenAuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "HasClaimsToken");
            if (user.Identity.IsAuthenticated && claimsTokenAuthorizationResult.Succeeded)
            {
                pendingTermsConditions = await termsConditionsService.GetPendingTermsConditions(ComponentCancellationToken);
                await GetActiveTermsConditions();
            }
            isLoading = false;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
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
            NavigationManager.NavigateToLogout("authentication/logout");
        }
    }
}

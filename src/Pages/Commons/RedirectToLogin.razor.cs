/*
 * Renders nothing. On initialisation it sends the user to /Login unless they are signed in and
 * satisfy the "HasClaimsToken" authorization policy.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace BaseRazorClassLibrary.Shared
{
    public partial class RedirectToLogin : ComponentBase
    {
        [Inject]
        private IAuthorizationService AuthorizationService { get; set; } = null!;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
        }

        protected override async Task OnInitializedAsync()
        {
            // The state arrives as a cascading Task, so an ancestor must supply it.
            var authState = await this.authenticationStateTask;
            var principal = authState.User;

            // An unauthenticated user is redirected before the policy check. With forceLoad false
            // the navigation stays inside the running app, and with replace false it adds a
            // history entry.
            if (principal.Identity.IsAuthenticated == false)
            {
                this.NavigationManager.NavigateTo("/Login", forceLoad: false, replace: false);
                return;
            }
            // A signed-in user who fails the policy goes to the same login page.
            var authResult = await AuthorizationService.AuthorizeAsync(principal, "HasClaimsToken");
            if (authResult.Succeeded == false)
            {
                this.NavigationManager.NavigateTo("/Login", forceLoad: false, replace: false);
            }
        }
    }
}

/*
 * Shows signed-in users a greeting with their name and a dropdown holding a sign-out link.
 * AuthorizeView gets only an Authorized fragment, so nothing renders for anonymous users or while
 * authorization is still pending. Clicking the link calls BeginSignOut, which starts the logout
 * flow through NavigationManager.
 */
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;

namespace BaseRazorClassLibrary.Shared;

public class LoginDisplay : ComponentBase
{
    [Inject]
    private NavigationManager NavigationManager { get; set; } = default!;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizeView>(0);
        // context is the current AuthenticationState, and it is read here only for the user's
        // name.
        builder.AddAttribute(1, "Authorized", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((context) => (childBuilder) =>
        {
            childBuilder.OpenElement(2, "div");
            childBuilder.AddAttribute(3, "class", "d-flex align-items-center ms-1");
            childBuilder.OpenElement(4, "div");
            childBuilder.AddAttribute(5, "class", "cursor-pointer btn btn-icon-muted btn-color-gray-700 btn-active-light btn-active-color-primary px-3 fs-7");
            childBuilder.AddAttribute(6, "data-kt-menu-trigger", "click");
            childBuilder.AddAttribute(7, "data-kt-menu-attach", "parent");
            childBuilder.AddAttribute(8, "data-kt-menu-placement", "bottom-end");
            childBuilder.AddAttribute(9, "data-kt-menu-flip", "bottom");
            childBuilder.AddContent(10, Resources.Hello);
            childBuilder.AddContent(11, " ");
            // Identity or its Name may be null; null content renders nothing, which leaves just
            // the greeting and a space.
            childBuilder.AddContent(12, context.User.Identity?.Name);
            childBuilder.CloseElement();
            childBuilder.AddMarkupContent(13, "\n\n            ");
            childBuilder.OpenElement(14, "div");
            childBuilder.AddAttribute(15, "class", "menu-sub menu-sub-down-accordion menu-sub-dropdown px-2 py-4 w-175px");
            childBuilder.AddAttribute(16, "data-kt-menu", "true");
            childBuilder.OpenElement(17, "div");
            childBuilder.AddAttribute(18, "class", "menu-item");
            childBuilder.OpenElement(19, "a");
            childBuilder.AddAttribute(20, "class", "menu-link");
            // The prevent-default attribute below stops the browser from following this empty
            // href, so the click only runs BeginSignOut.
            childBuilder.AddAttribute(21, "href", "");
            childBuilder.AddAttribute(22, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, BeginSignOut));
            childBuilder.AddEventPreventDefaultAttribute(23, "onclick", true);
            childBuilder.AddContent(24, Resources.SignOut);
            childBuilder.CloseElement();
            childBuilder.CloseElement();
            childBuilder.CloseElement();
            childBuilder.CloseElement();
        }
        ));
        builder.CloseComponent();
    }
    private async Task BeginSignOut()
    {
        // NavigateToLogout navigates to the given route with history state marking it as a logout
        // request, which the WebAssembly authentication pages need before they sign the user out.
        NavigationManager.NavigateToLogout("authentication/logout");
    }
}

using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;

namespace BaseRazorClassLibrary.Shared;

public class LoginDisplay : ComponentBase
{
    [Inject]
    private NavigationManager NavigationManager { get; set; } = default!;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<AuthorizeView>(0);
        __builder.AddAttribute(1, "Authorized", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((context) => (__builder2) =>
        {
            __builder2.OpenElement(2, "div");
            __builder2.AddAttribute(3, "class", "d-flex align-items-center ms-1");
            __builder2.OpenElement(4, "div");
            __builder2.AddAttribute(5, "class", "cursor-pointer btn btn-icon-muted btn-color-gray-700 btn-active-light btn-active-color-primary px-3 fs-7");
            __builder2.AddAttribute(6, "data-kt-menu-trigger", "click");
            __builder2.AddAttribute(7, "data-kt-menu-attach", "parent");
            __builder2.AddAttribute(8, "data-kt-menu-placement", "bottom-end");
            __builder2.AddAttribute(9, "data-kt-menu-flip", "bottom");
            __builder2.AddContent(10, Resources.Hello);
            __builder2.AddContent(11, " ");
            __builder2.AddContent(12, context.User.Identity?.Name);
            __builder2.CloseElement();
            __builder2.AddMarkupContent(13, "\n\n            ");
            __builder2.OpenElement(14, "div");
            __builder2.AddAttribute(15, "class", "menu-sub menu-sub-down-accordion menu-sub-dropdown px-2 py-4 w-175px");
            __builder2.AddAttribute(16, "data-kt-menu", "true");
            __builder2.OpenElement(17, "div");
            __builder2.AddAttribute(18, "class", "menu-item");
            __builder2.OpenElement(19, "a");
            __builder2.AddAttribute(20, "class", "menu-link");
            __builder2.AddAttribute(21, "href", "");
            __builder2.AddAttribute(22, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, BeginSignOut));
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder2, 23, "onclick", true);
            __builder2.AddContent(24, Resources.SignOut);
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.CloseElement();
        }
        ));
        __builder.CloseComponent();
    }
    private async Task BeginSignOut()
    {
        NavigationManager.NavigateToLogout("authentication/logout");
    }
}

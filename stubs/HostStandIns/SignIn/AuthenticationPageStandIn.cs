// Plain stand-in for the sign-in service's pages: /authentication/logout (where NavigateToLogout lands) signs the
// user out, /authentication/login and /Login (where RedirectToLogin sends) sign in again and go home.
using BaseRazorClassLibrary.Shared.Layouts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace SignInStandIn;

[Route("/authentication/{action}")]
[Route("/Login")]
[Layout(typeof(PublicLayout))]
public class AuthenticationPageStandIn : ComponentBase
{
    [Parameter] public string? Action { get; set; }
    [Inject] private AuthenticationStateProvider AuthenticationStateProvider { get; set; } = default!;
    [Inject] private NavigationManager NavigationManager { get; set; } = default!;

    protected override void OnParametersSet()
    {
        var signIn = !string.Equals(Action, "logout", StringComparison.OrdinalIgnoreCase);
        ((SignedInUserStandIn)AuthenticationStateProvider).SignIn(signIn);
        if (signIn)
        {
            NavigationManager.NavigateTo("/");
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "p");
        builder.AddContent(1, "You are signed out. ");
        builder.OpenElement(2, "a");
        builder.AddAttribute(3, "href", "authentication/login");
        builder.AddContent(4, "Sign in");
        builder.CloseElement();
        builder.CloseElement();
    }
}

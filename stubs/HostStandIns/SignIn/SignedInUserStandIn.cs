// Plain stand-in for the portal's hosted sign-in service, which is not rebuilt: it gives the example a signed-in
// user with the claims the library's shell reads (name, preferred_username, TenantName, TenantId), taken from the
// "SignedInUser" section of the example's appsettings.json, and signs out and in again on request.
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;

namespace SignInStandIn;

public class SignedInUserStandIn : AuthenticationStateProvider
{
    private readonly ClaimsPrincipal signedInUser;
    private bool isSignedIn = true;

    public SignedInUserStandIn(IConfiguration configuration)
    {
        var claims = configuration.GetSection("SignedInUser").GetChildren().Select(c => new Claim(c.Key, c.Value ?? string.Empty));
        signedInUser = new ClaimsPrincipal(new ClaimsIdentity(claims, "SignInStandIn", "name", "role"));
    }

    public override Task<AuthenticationState> GetAuthenticationStateAsync()
        => Task.FromResult(new AuthenticationState(isSignedIn ? signedInUser : new ClaimsPrincipal(new ClaimsIdentity())));

    public void SignIn(bool signedIn)
    {
        isSignedIn = signedIn;
        NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
    }
}

using BaseRazorClassLibrary.Constants;
using BaseRazorClassLibrary.Services;
using Bunit;
using Microsoft.Extensions.DependencyInjection;

namespace BaseRazorClassLibrary.Tests;

/// <summary>A bUnit context with the library's localization, as a host registers it; JS interop answered by bUnit.</summary>
public abstract class ComponentTestContext : BunitContext
{
    protected ComponentTestContext()
    {
        Services.AddLocalization();
        // In loose mode a JS call with no setup answers default instead of failing the test.
        JSInterop.Mode = JSRuntimeMode.Loose;
    }

    /// <summary>Starts the stand-in API with a seed and registers the library's services on its named clients, as a host does.</summary>
    protected StandIn StartApi(string seedJson = "{}")
    {
        var api = StandIn.Start(seedJson);
        Services.AddSingleton(_ => api);
        api.AddClients(Services);
        Services.AddScoped<IClaimsTokenService, ClaimsTokenService>();
        Services.AddScoped<IUsersService, UsersService>();
        Services.AddScoped<ISubscriptionsService, SubscriptionsService>();
        Services.AddScoped<ITermsConditionsService, TermsConditionsService>();
        Services.AddScoped<IPortalAdministrationService, PortalAdministrationService>();
        Services.AddScoped<ITelemetryService, TelemetryService>();

        // The signed-in user's claims token, as the browser's session storage holds it once the shell has fetched it.
        var claimsToken = api.ClientFactory.CreateClient(HttpConstants.CloudCockpitAPIAuthenticatedClient).GetStringAsync("/v1/users/claimsToken").GetAwaiter().GetResult();
        // Only getItem with the key user_token is answered. Other keys get loose mode's default.
        JSInterop.Setup<string>("sessionStorage.getItem", "user_token").SetResult(claimsToken);
        return api;
    }
}

using System.Globalization;
using BaseRazorClassLibrary.Constants;
using BaseRazorClassLibrary.Example;
using BaseRazorClassLibrary.Options;
using BaseRazorClassLibrary.Services;
using BaseRazorClassLibrary.Services.Connectors;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using SignInStandIn;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");

// The portal API's named clients.
var apiUrl = new Uri(builder.Configuration[ConfigurationConstants.ApiUrl]!);
// Each of these five names gets its own named client with the same BaseAddress. The ApiUrl setting
// is required: the Uri built from it above throws if the setting is missing, so startup fails
// before any client is made.
foreach (var name in new[] { HttpConstants.CloudCockpitAPIAuthenticatedClient, HttpConstants.CloudCockpitAPIUnauthenticatedClient,
             HttpConstants.CloudCockpitAPIAuthenticatedNoErrorHandlingClient, HttpConstants.CloudCockpitAPITelemetryAuthenticatedClient,
             HttpConstants.ExternalFilesClient })
{
    // apiUrl is read once at startup and captured here, so every client made later reuses that one
    // Uri.
    builder.Services.AddHttpClient(name, client => client.BaseAddress = apiUrl);
}

// The library's services.
builder.Services.AddScoped<IAlertsService, AlertsService>();
builder.Services.AddScoped<IClaimsTokenService, ClaimsTokenService>();
builder.Services.AddScoped<IConnectorConnectionsService, ConnectorConnectionsService>();
builder.Services.AddScoped<IConnectorsService, ConnectorsService>();
builder.Services.AddScoped<IConnectionCustomerService, ConnectionCustomerService>();
builder.Services.AddScoped<IConnectionOfferService, ConnectionOfferService>();
builder.Services.AddScoped<IConnectionSubscriptionService, ConnectionSubscriptionService>();
builder.Services.AddScoped<IDashboardService, DashboardService>();
builder.Services.AddScoped<IDateTimeService, DateTimeService>();
builder.Services.AddScoped<IHttpErrorDisplayService, HttpErrorDisplayService>();
builder.Services.AddScoped<IInvoicesService, InvoicesService>();
builder.Services.AddScoped<IOfferPriceService, OfferPriceService>();
builder.Services.AddScoped<IOffersService, OffersService>();
builder.Services.AddScoped<IPortalAdministrationService, PortalAdministrationService>();
builder.Services.AddScoped<IProviderInstancesService, ProviderInstancesService>();
builder.Services.AddScoped<IResellersService, ResellersService>();
builder.Services.AddScoped<ISessionStorageService, SessionStorageService>();
builder.Services.AddScoped<IStopwatchService, StopwatchService>();
builder.Services.AddScoped<ISubscriptionsService, SubscriptionsService>();
builder.Services.AddScoped<ITelemetryService, TelemetryService>();
builder.Services.AddScoped<ITermsConditionsService, TermsConditionsService>();
builder.Services.AddScoped<IUsersService, UsersService>();
// The Telemetry section binds to TelemetryBasePropertiesOptions by property name, filling Version,
// Environment and ApplicationName.
builder.Services.Configure<TelemetryBasePropertiesOptions>(builder.Configuration.GetSection("Telemetry"));

builder.Services.AddLocalization();
builder.Services.AddBlazoredLocalStorage();

// Sign-in: the stand-in user, and the policies the layout names.
builder.Services.AddAuthorizationCore(options =>
{
    // Both policies only require an authenticated user, so any signed-in user passes the MFA and
    // claims-token checks the layout names.
    options.AddPolicy(PolicyConstants.IsMFAEnabled, policy => policy.RequireAuthenticatedUser());
    options.AddPolicy(PolicyConstants.HasClaimsToken, policy => policy.RequireAuthenticatedUser());
});
builder.Services.AddCascadingAuthenticationState();
// The cascading authentication state registered above asks this provider for the current user.
builder.Services.AddScoped<AuthenticationStateProvider, SignedInUserStandIn>();

var host = builder.Build();

// The culture the user chose with the CultureSelector, else the first supported one.
var culture = await host.Services.GetRequiredService<ILocalStorageService>().GetItemAsync<string>("culture");
// For example, a stored "pt-PT" matches the second supported culture, while a missing key or an
// unsupported name such as "fr-FR" falls back to the first entry, en-US. Setting both defaults
// gives every thread, including ones started later, these cultures.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture =
    CultureConstants.SupportedCultures.FirstOrDefault(c => c.Name == culture) ?? CultureConstants.SupportedCultures.First();

await host.RunAsync();

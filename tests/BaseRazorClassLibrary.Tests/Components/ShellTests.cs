/*
 * Renders the portal shell components with bUnit against a fake API seeded from JSON, and checks
 * what a signed-in, signed-out, csp or customer user sees. Each test seeds the API through
 * StartApi with Seed's claims and route values, and sets up authorization with SignIn or as not
 * authorized. It then renders the layout, the header or a single component and waits for the
 * asynchronous loads. Assertions cover markup, the recorded API requests, JS interop calls and the
 * navigation URI. The constructor pins the culture and registers the configuration, local storage
 * and version option that the components read, so every test starts from the same services.
 */
using System.Globalization;
using System.Security.Claims;
using System.Text.RegularExpressions;
using BaseRazorClassLibrary.Constants;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Options;
using BaseRazorClassLibrary.Partials.TermsConditions;
using BaseRazorClassLibrary.Shared;
using BaseRazorClassLibrary.Shared.Layouts;
using BaseRazorClassLibrary.ViewModels.TermsConditions;
using Blazored.LocalStorage;
using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace BaseRazorClassLibrary.Tests.Components;

/// <summary>
/// xUnit creates a new instance for each test, so the constructor's registrations and culture apply
/// to every test separately.
/// </summary>
public class ShellTests : ComponentTestContext
{
    /// <summary>
    /// Same id as in ActiveTerms and in the pending terms seeded by the accept and decline tests,
    /// so the acceptance POST path can be predicted and matched exactly in the request log.
    /// </summary>
    private static readonly Guid TermsId = Guid.Parse("7d1f4d8e-3c0a-4a55-9b7e-2c9a6f1e0b11");
    private static readonly PortalBrandingViewModel Branding = new() { PageTitle = "Contoso Cloud", FaviconUrl = "/favicon.png", CompanyLogoUrl = "/logo.png" };
    /// <summary>
    /// A JSON member to splice into Seed's extra argument; its value is the URL the footer is
    /// expected to link to.
    /// </summary>
    private const string ActiveTerms = """ "/v1/terms-conditions/active": { "id": "7d1f4d8e-3c0a-4a55-9b7e-2c9a6f1e0b11", "value": "https://terms.example/terms.pdf" } """;

    public ShellTests()
    {
        // Pins both cultures so formatted text and the culture selector's default label come out
        // the same on any machine; the selector test expects English because of this.
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        // An empty configuration satisfies components that inject IConfiguration without giving
        // them any values.
        Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
        Services.AddBlazoredLocalStorage();
        // This version string is later expected both in the footer text and in each posted page
        // view.
        Services.Configure<TelemetryBasePropertiesOptions>(o => o.Version = "4.84.1");
    }

    /// <summary>
    /// Builds the seed JSON: a claims object with the given role, a fresh nameid per call, a fixed
    /// UserContextId and the permissions, followed by extra as further top-level members.
    /// Permissions are inserted verbatim, so callers pass quoted, comma-separated names or an empty
    /// string for an empty array. Extra must hold at least one member and no trailing comma,
    /// because it follows the claims object's comma.
    /// </summary>
    private static string Seed(string role, string permissions, string extra) => $$"""
        { "claims": { "role": "{{role}}", "nameid": "{{Guid.NewGuid()}}", "UserContextId": "c0000000-0000-4000-8000-000000000001", "Permissions": [ {{permissions}} ] },
          {{extra}} }
        """;

    /// <summary>
    /// Installs a fake authenticated user with name, username and tenant claims, and grants the two
    /// named policies; each test calls it before rendering, so components see this state from their
    /// first render.
    /// </summary>
    private void SignIn()
    {
        var auth = AddAuthorization();
        auth.SetAuthorized("Ana Silva");
        auth.SetClaims(new Claim("preferred_username", "ana@contoso.com"), new Claim("TenantName", "Contoso"), new Claim("TenantId", "tenant-1"));
        auth.SetPolicies("HasClaimsToken", "IsMFAEnabled");
    }

    /// <summary>
    /// Wraps PrivateLayout in the branding cascading value and gives it a marked body paragraph, so
    /// tests can tell whether the layout let the page body through.
    /// </summary>
    private IRenderedComponent<CascadingValue<PortalBrandingViewModel>> RenderLayout() =>
        Render<CascadingValue<PortalBrandingViewModel>>(p => p
            .Add(x => x.Value, Branding)
            .AddChildContent<PrivateLayout>(layout => layout.Add(x => x.Body, "<p id=\"body\">Page body</p>")));

    /// <summary>
    /// Renders the header alone under the same branding value, without the layout's terms and
    /// sign-in handling.
    /// </summary>
    private IRenderedComponent<CascadingValue<PortalBrandingViewModel>> RenderHeader() =>
        Render<CascadingValue<PortalBrandingViewModel>>(p => p.Add(x => x.Value, Branding).AddChildContent<Header>());

    [Fact]
    public void PrivateLayout_shows_header_body_and_footer_and_brands_the_page()
    {
        // A null pending-terms value means nothing waits for acceptance, so the body is expected
        // to show straight away.
        StartApi(Seed("csp", "\"Customer.View\"", $""" "/v1/terms-conditions/pending": null, {ActiveTerms} """));
        SignIn();

        var cut = RenderLayout();

        cut.WaitForElement("#kt_app_header");
        Assert.Equal("Page body", cut.Find("#body").TextContent);
        // The footer link only appears after the active terms are fetched, so this assertion
        // retries until it holds.
        cut.WaitForAssertion(() => Assert.Equal("https://terms.example/terms.pdf", cut.Find(".app-footer a[download]").GetAttribute("href")));
        // Branding is applied through JS interop, so the title and favicon are read from the first
        // argument of each recorded call.
        Assert.Equal("Contoso Cloud", JSInterop.Invocations["blazorExtensions.setTitle"][0].Arguments[0]);
        Assert.Equal("/favicon.png", JSInterop.Invocations["blazorExtensions.setFavicon"][0].Arguments[0]);
    }

    [Fact]
    public void PrivateLayout_asks_for_pending_terms_and_shows_the_body_once_accepted()
    {
        // Pending terms with an id and a PDF URL make the layout show the terms modal instead of
        // the body.
        var api = StartApi(Seed("csp", "", $$""" "/v1/terms-conditions/pending": { "id": "{{TermsId}}", "value": "https://terms.example/new.pdf" }, {{ActiveTerms}} """));
        SignIn();
        var cut = RenderLayout();
        // The embedded PDF object marks the modal as shown, and until the terms are accepted the
        // body paragraph must be absent.
        cut.WaitForElement("object[type='application/pdf']");
        Assert.Empty(cut.FindAll("#body"));

        // Single fails if more than one button's text contains Accept, so the lookup cannot click
        // the wrong one silently.
        cut.FindAll("button").Single(b => b.TextContent.Contains("Accept")).Click();

        cut.WaitForElement("#body");
        // The request log holds method and path, so this proves the acceptance call used the
        // pending terms' id.
        Assert.Contains($"POST /v1/terms-conditions/{TermsId}/acceptance", api.Requests);
    }

    [Fact]
    public void PrivateLayout_signs_out_when_the_terms_are_declined()
    {
        StartApi(Seed("csp", "", $$""" "/v1/terms-conditions/pending": { "id": "{{TermsId}}", "value": "https://terms.example/new.pdf" }, {{ActiveTerms}} """));
        SignIn();
        var cut = RenderLayout();
        cut.WaitForElement("object[type='application/pdf']");

        // Declining opens a confirmation dialog, and only its confirm button leads to the logout
        // navigation checked below.
        cut.FindAll("button").Single(b => b.TextContent == "Decline").Click();
        cut.WaitForElement("button.swal2-confirm").Click();

        // The test host performs no real navigation, so sign-out is observed through the
        // navigation manager's URI.
        cut.WaitForAssertion(() => Assert.EndsWith("/authentication/logout", Services.GetRequiredService<NavigationManager>().Uri));
    }

    [Fact]
    public void PrivateLayout_sends_a_signed_out_user_to_Login()
    {
        StartApi(Seed("csp", "", ActiveTerms));
        // No SignIn here: the authorization state is explicitly set to not authorized.
        AddAuthorization().SetNotAuthorized();

        var cut = RenderLayout();

        // The layout redirects instead of rendering its content, so the header must be absent as
        // well.
        cut.WaitForAssertion(() => Assert.EndsWith("/Login", Services.GetRequiredService<NavigationManager>().Uri));
        Assert.Empty(cut.FindAll("#kt_app_header"));
    }

    [Fact]
    public void Header_shows_the_partner_menu_to_a_csp_user()
    {
        // A csp user holding all four view permissions should see every partner entry.
        StartApi(Seed("csp", "\"Reseller.View\", \"Customer.View\", \"User.View\", \"Reporting.View\"", ActiveTerms));
        SignIn();

        var cut = RenderHeader();

        cut.WaitForElement("#kt_app_header_menu");
        // In both header tests the Resellers entry is rendered and is shown or hidden by d-none on
        // its parent, so visibility is checked through that class rather than through presence.
        Assert.DoesNotContain("d-none", cut.Find("a[href='/Resellers']").ParentElement!.ClassName);
        Assert.Single(cut.FindAll("#kt_app_header_menu a[href='/Customers']"));
        Assert.Single(cut.FindAll("#kt_app_header_menu a[href='/Users']"));
        Assert.Equal("Business", cut.Find("a[href='/Reporting?tab=business'] .menu-title").TextContent);
        Assert.Contains("Ana Silva", cut.FindComponent<LoginDisplay>().Markup);
    }

    [Fact]
    public void Header_hides_partner_entries_from_a_customer_and_entries_without_their_permission()
    {
        StartApi(Seed("customer", "\"Customer.View\"", ActiveTerms));
        SignIn();

        var cut = RenderHeader();

        cut.WaitForElement("#kt_app_header_menu");
        Assert.Contains("d-none", cut.Find("a[href='/Resellers']").ParentElement!.ClassName);
        Assert.Empty(cut.FindAll("#kt_app_header_menu a[href='/Customers']"));
        Assert.Empty(cut.FindAll("#kt_app_header_menu a[href='/Users']"));
        // A customer gets a link to its own customer page, built from the UserContextId that Seed
        // puts in the claims.
        Assert.Single(cut.FindAll("a[href='/Customers/c0000000-0000-4000-8000-000000000001']"));
        // The Reporting section is picked out of the menu's direct child divs by its text, then
        // checked for d-none.
        Assert.Contains("d-none", cut.FindAll("#kt_app_header_menu > div").Single(d => d.TextContent.Contains("Reporting")).ClassName);
    }

    [Fact]
    public async Task Header_starts_the_widgets_with_the_users_role_once_its_claims_are_read()
    {
        // The seeded slug is the widget setting that this endpoint returns.
        var api = StartApi(Seed("csp", "", $""" "/v1/PortalAdministration/AnnouncekitWidgetSlug": "contoso-news", {ActiveTerms} """));
        // Setting up the call without a result leaves getItem pending until SetResult below is
        // called.
        var claimsToken = JSInterop.Setup<string>("sessionStorage.getItem", "user_token"); // the claims token arrives after the first render
        // Module setups stand in for the JS files the header imports and record every invocation
        // made on them.
        var appzi = JSInterop.SetupModule("./js/appzi.js");
        var announceKit = JSInterop.SetupModule("./js/announcekit.js");
        SignIn();

        var cut = RenderHeader();
        // Fetches the claims token from the fake API through the authenticated named client and
        // hands it to the pending getItem call, so the header can read the role from it.
        claimsToken.SetResult(await api.ClientFactory.CreateClient(HttpConstants.CloudCockpitAPIAuthenticatedClient).GetStringAsync("/v1/users/claimsToken"));

        // Widget start-up runs asynchronously after the token arrives, so the test polls for up to
        // three seconds for the init call.
        Assert.True(SpinWait.SpinUntil(() => announceKit.Invocations.Any(i => i.Identifier == "initAnnounceKit"), 3000));
        // The second argument of the other widget's init call carries the role from the seeded
        // claims.
        Assert.Equal("csp", appzi.VerifyInvoke("initAppzi").Arguments[1]);
        Assert.NotEmpty(cut.FindAll(".announcekit-widget"));
    }

    [Fact]
    public void TermsConditionsModal_shows_the_apis_error_when_acceptance_fails()
    {
        // This error entry makes the acceptance POST fail with a 500 and a correlation id that the
        // modal must display.
        StartApi(Seed("csp", "", $$""" "errors": { "POST /v1/terms-conditions/{{TermsId}}/acceptance": { "statusCode": 500, "type": "Exception", "correlationId": "corr-terms" } } """));
        var accepted = false;
        // The modal is rendered on its own with its parameters, so no layout or sign-in is needed;
        // the flag records whether acceptance was reported.
        var cut = Render<TermsConditionsModal>(p => p
            .Add(x => x.TermsConditions, new TermsConditionsViewModel { Id = TermsId, Value = "https://terms.example/new.pdf" })
            .Add(x => x.TermsConditionsAcceptedEventCallback, () => accepted = true));

        cut.FindAll("button").Single(b => b.TextContent.Contains("Accept")).Click();

        cut.WaitForAssertion(() => Assert.Contains("Error accepting the terms and conditions.", cut.Find(".swal2-icon-error .swal2-html-container").TextContent));
        Assert.Contains("corr-terms", cut.Find(".swal2-icon-error .swal2-html-container").TextContent);
        // A failed acceptance must not raise the accepted callback.
        Assert.False(accepted);
    }

    [Fact]
    public void TermsConditionsModal_shows_its_error_when_the_api_sends_an_empty_error_body()
    {
        // An empty body gives the modal no error details, so after trimming, the text must be
        // exactly its own message.
        StartApi(Seed("csp", "", $$""" "errors": { "POST /v1/terms-conditions/{{TermsId}}/acceptance": { "statusCode": 500, "body": "" } } """));
        var cut = Render<TermsConditionsModal>(p => p.Add(x => x.TermsConditions, new TermsConditionsViewModel { Id = TermsId, Value = "https://terms.example/new.pdf" }));

        cut.FindAll("button").Single(b => b.TextContent.Contains("Accept")).Click();

        cut.WaitForAssertion(() => Assert.Equal("Error accepting the terms and conditions.", cut.Find(".swal2-icon-error .swal2-html-container").TextContent.Trim()));
    }

    [Fact]
    public void CultureSelector_stores_the_chosen_culture_and_reloads()
    {
        // The bUnit navigation manager keeps a navigation history, which lets the test inspect the
        // forced reload.
        var navigation = Services.GetRequiredService<BunitNavigationManager>();
        navigation.NavigateTo("/Dashboard");
        var cut = Render<CultureSelector>();
        // The English label follows from the en-US culture set in the constructor.
        Assert.Equal("English", cut.Find("[data-kt-menu-trigger]").TextContent.Trim());

        cut.FindAll("a.menu-link").Single(a => a.TextContent == "Português").Click();

        var stored = JSInterop.VerifyInvoke("localStorage.setItem");
        // The culture is stored serialized as JSON, so the stored value carries its own quotes.
        Assert.Equal(("culture", "\"pt-PT\""), ((string)stored.Arguments[0]!, (string)stored.Arguments[1]!));
        // The history lists the newest entry first, so First is the reload made after choosing the
        // culture.
        var reload = navigation.History.First();
        // ForceLoad true means a full page reload rather than client-side navigation.
        Assert.Equal(("http://localhost/Dashboard", true), (reload.Uri, reload.Options.ForceLoad));
    }

    [Fact]
    public async Task PageViewTracker_posts_a_page_view_on_start_and_on_navigation()
    {
        var api = StartApi();
        var navigation = Services.GetRequiredService<NavigationManager>();

        // Counts the page views the fake API holds at the telemetry route; a missing route counts
        // as zero.
        int PageViews() => api.Api.Get("/v1/telemetry/pageViews")?.AsArray().Count ?? 0;

        var cut = Render<PageViewTracker>();
        // One page view is posted as soon as the tracker starts.
        Assert.True(SpinWait.SpinUntil(() => PageViews() == 1, 3000));
        await Task.Delay(200);
        await cut.InvokeAsync(() => { }); // the tracker has finished starting and listens to navigation
        // Navigating twice to the same URI must add only one page view: the test waits for exactly
        // two views, then checks that no third arrives within 300 ms.
        navigation.NavigateTo("/Customers");
        navigation.NavigateTo("/Customers");
        Assert.True(SpinWait.SpinUntil(() => PageViews() == 2, 3000));
        Assert.False(SpinWait.SpinUntil(() => PageViews() > 2, 300));

        var pageViews = api.Api.Get("/v1/telemetry/pageViews")!.AsArray();
        // The first view is named after the root, where the test starts, which gives an empty
        // name; the second carries the path without its leading slash.
        Assert.Equal(new[] { "", "Customers" }, pageViews.Select(p => p!["name"]!.ToString()));
        // The version comes from the options configured in the constructor.
        Assert.Equal("4.84.1", pageViews[1]!["version"]!.ToString());
    }

    [Fact]
    public void Footer_shows_the_version_and_the_active_terms_link()
    {
        var cut = Render<Footer>(p => p.Add(x => x.TermsConditions, new TermsConditionsViewModel { Value = "https://terms.example/terms.pdf" }));

        // Whitespace runs in the footer text are collapsed to single spaces, so the check does not
        // depend on line breaks in the markup.
        Assert.Contains("Version 4.84.1", Regex.Replace(cut.Find(".app-footer").TextContent, @"\s+", " "));
        Assert.Equal("Terms & Conditions", cut.Find("a[href='https://terms.example/terms.pdf']").TextContent);
    }
}

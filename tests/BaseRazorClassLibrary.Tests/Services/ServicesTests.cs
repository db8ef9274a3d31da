/*
 * Exercises each service of the library through one or a few of its calls against a seeded StandIn
 * API. Each test builds the service straight from the API's client factory and seeds only the
 * routes its calls read. It then checks the returned models and, where the query string matters,
 * the exact request line in api.Requests. Enumeration values in responses are sent as objects with
 * a name and come back as the library's static instances. Writes are checked by reading the stored
 * body back with api.Api.Get. Four fixed ids tie the seeded routes to the expected request lines.
 */
using System.Net;
using System.Text.Json.Nodes;
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Models.Connectors;
using BaseRazorClassLibrary.Options;
using BaseRazorClassLibrary.Services;
using BaseRazorClassLibrary.Services.Connectors;
using BaseRazorClassLibrary.ViewModels.Offers;
using BaseRazorClassLibrary.ViewModels.Users;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace BaseRazorClassLibrary.Tests.Services;

/// <summary>One test per service job: the library's service, built as a host builds it, against the stand-in API.</summary>
public class ServicesTests
{
    private static readonly Guid CustomerId = Guid.Parse("c0000000-0000-4000-8000-000000000001");
    private static readonly Guid ResellerId = Guid.Parse("a0000000-0000-4000-8000-000000000001");
    private static readonly Guid SubscriptionId = Guid.Parse("50000000-0000-4000-8000-000000000001");
    private static readonly Guid ConnectionId = Guid.Parse("e0000000-0000-4000-8000-000000000001");

    [Fact]
    public async Task Subscriptions_are_listed_with_their_filters_and_suspended()
    {
        // One active license subscription under the customer's route, with its enumeration fields
        // given as name objects.
        await using var api = StandIn.Start($$"""
            { "/v1/customers/{{CustomerId}}/subscriptions": [
                { "id": "{{SubscriptionId}}", "subscriptionName": "E3", "offerType": { "name": "license" }, "subscriptionStatus": { "name": "active" } } ] }
            """);
        var service = new SubscriptionsService(api.ClientFactory);

        // Page 1, search E3, size 10, sorted by Name, filtered to the active status and two offer
        // types, for one reseller.
        var page = await service.GetSubscriptions(1, "E3", 10, SortFilter.CreateNew("Name"), new HashSet<SubscriptionStatus> { SubscriptionStatus.Active },
            new HashSet<OfferType> { OfferType.License, OfferType.AzurePlan }, CustomerId, ResellerId.ToString());
        var subscription = Assert.Single(page.Items);
        Assert.Equal(SubscriptionStatus.Active, subscription.SubscriptionStatus);
        // Statuses and offer types go by lower-case name, several offer types are joined with a
        // pipe, and ascending order is sent as True.
        Assert.Contains($"GET /v1/customers/{CustomerId}/subscriptions?pageNumber=1&pageSize=10&searchValue=E3&sortPropertyName=Name&AscendingOrder=True"
                        + $"&subscriptionStatuses=active&subscriptionOfferTypes=license|azureplan&resellerId={ResellerId}", api.Requests);

        // Suspending writes to the subscription's suspend route, which the test reads back.
        var response = await service.SuspendSubscription(CustomerId, SubscriptionId, CancellationToken.None);
        Assert.True(response.IsSuccessStatusCode);
        Assert.NotNull(api.Api.Get($"/v1/customers/{CustomerId}/subscriptions/{SubscriptionId}/suspend"));
    }

    [Fact]
    public async Task Resellers_are_created_and_read_back_by_id()
    {
        // An empty list, so the created reseller is the only entry.
        await using var api = StandIn.Start("""{ "/v1/Resellers": [] }""");
        var service = new ResellersService(api.ClientFactory, new ConfigurationBuilder().Build(), new SessionStorageService(new BrowserStorage()));

        // The reseller is read back by the id set here, so that id must be the one sent.
        await service.CreateReseller(new() { Id = ResellerId, CompanyName = "Northwind" }, CancellationToken.None);

        Assert.Equal("Northwind", (await service.GetResellerById(ResellerId, CancellationToken.None)).CompanyName);
    }

    [Fact]
    public async Task Offers_are_filtered_and_priced()
    {
        var offerId = Guid.NewGuid();
        var providerInstanceId = Guid.NewGuid();
        await using var api = StandIn.Start($$"""
            { "/v1/Offers": [ { "id": "{{offerId}}", "name": "Microsoft 365 E3" } ],
              "/v1/Offers/{{offerId}}/revenue-price": { "value": 30.5 } }
            """);
        var service = new OffersService(api.ClientFactory);

        // The filter's offer types, segment and provider instance follow the search value and
        // field in the query, and the customer id comes last; the null argument adds nothing.
        var offers = await service.GetOffers(1, 25, null, new OffersFilterModel { FilteredOfferTypes = new[] { OfferType.License }, Segment = Segment.Commercial, ProviderInstanceId = providerInstanceId },
            "E3", "name", CancellationToken.None, CustomerId);
        Assert.Equal("Microsoft 365 E3", Assert.Single(offers.Items).Name);
        Assert.Contains($"GET /v1/Offers?pageNumber=1&pageSize=25&searchValue=E3&searchField=name&offerTypes=license&segment=commercial&providerInstanceId={providerInstanceId}&customerId={CustomerId}", api.Requests);

        // The custom margin travels as its rule name and value in the query of the revenue-price
        // request.
        var price = await service.GetOfferRevenuePrice(offerId, CustomerId, providerInstanceId, null, TermDuration.OneYear, BillingFrequency.Monthly, Segment.Commercial, CancellationToken.None,
            new PriceMargin(MarginRule.Markup) { Value = 12.5m });
        Assert.Equal(30.5m, price.Value);
        Assert.Contains(api.Requests, r => r.StartsWith($"GET /v1/Offers/{offerId}/revenue-price?") && r.Contains("customMarginRule=markup") && r.Contains("customMarginValue=12.5"));

        // Both prices share the one-year term but differ in billing frequency.
        var offer = new OfferViewModel
        {
            OfferType = OfferType.License,
            Prices = new List<OfferPriceViewModel>
            {
                new() { TermDuration = TermDuration.OneYear, BillingFrequencies = new List<BillingFrequency> { BillingFrequency.Annual } },
                new() { TermDuration = TermDuration.OneYear, BillingFrequencies = new List<BillingFrequency> { BillingFrequency.Monthly } }
            }
        };
        // A match needs both the term and the billing frequency in the price's list, so only the
        // second price fits.
        Assert.Same(offer.Prices[1], new OfferPriceService().GetPriceForTermAndBillingFrequency(offer, TermDuration.OneYear, BillingFrequency.Monthly));
    }

    [Fact]
    public async Task Users_are_listed_from_the_users_route_and_groups_are_read_page_by_page()
    {
        await using var api = StandIn.Start("""
            { "/v1/users": [ { "email": "ana@contoso.com", "firstName": "Ana", "role": { "name": "csp" } } ],
              "/v1/users/groups": [ { "name": "Admins" }, { "name": "Sales" } ] }
            """);
        var service = new UsersService(api.ClientFactory);

        // Groups filter by name, and the null arguments add no query entries.
        var users = await service.GetUsers(1, 10, "ana", null, new List<GroupViewModel> { new() { Name = "Admins" } }, null, CancellationToken.None);
        // The role comes back as the CSP instance, read from its lower-case name.
        Assert.Equal(UserRole.CSP, Assert.Single(users.Items).Role);
        Assert.Contains("GET /v1/users?pageNumber=1&pageSize=10&searchValue=ana&groups=Admins", api.Requests);

        // Both seeded groups come back in order.
        Assert.Equal(new[] { "Admins", "Sales" }, (await service.GetGroups(CancellationToken.None)).Select(g => g.Name));
    }

    [Fact]
    public async Task Alerts_are_listed_with_their_filters_and_counted()
    {
        await using var api = StandIn.Start("""
            { "/v1/Alerts": [ { "entityName": "Contoso", "severity": { "name": "high" }, "policy": { "name": "budgetthreshold" }, "status": { "name": "active" } } ],
              "/v1/Alerts/unresolved-alert-count": 3 }
            """);
        var service = new AlertsService(api.ClientFactory);

        // The empty status and policy sets leave their parameters out of the query.
        var alerts = await service.GetAlerts("Contoso", new HashSet<AlertSeverity> { AlertSeverity.High }, new HashSet<AlertStatus>(), new HashSet<AlertPolicy>(), 1, 10, null, CancellationToken.None);
        Assert.Equal(AlertSeverity.High, Assert.Single(alerts.Items).Severity);
        // Severities are sent as a JSON array of names.
        Assert.Contains("GET /v1/Alerts?pageNumber=1&pageSize=10&entityName=Contoso&severities=[\"high\"]", api.Requests);
        // The count route holds a bare number.
        Assert.Equal(3, await service.GetUnresolvedAlertsCount(CancellationToken.None));
    }

    [Fact]
    public async Task Dashboard_summary_and_carousel_presence_come_from_the_api()
    {
        await using var api = StandIn.Start("""{ "/v1/dashboard/summary": { "customerCount": 42, "seatsCount": 900 }, "/v1/dashboard/carousel": [] }""");
        var service = new DashboardService(api.ClientFactory);

        var summary = await service.GetDashboardSummary(CancellationToken.None);
        Assert.Equal((42, 900), (summary.CustomerCount, summary.SeatsCount));
        // An empty carousel array reads as no carousel.
        Assert.False(await service.HasDashboardCarousel(CancellationToken.None));
    }

    [Fact]
    public async Task Invoices_are_listed_per_provider_instance_and_type()
    {
        var providerInstanceId = Guid.NewGuid();
        await using var api = StandIn.Start("""{ "/v1/Invoices": [ { "currency": "EUR" } ] }""");

        // Provider instance, invoice type recurring, page 2 and page size 1, for one reseller.
        var invoices = await new InvoicesService(api.ClientFactory).GetInvoices(providerInstanceId, "recurring", 2, 1, null, ResellerId, null, CancellationToken.None);

        // The only seeded invoice comes before page 2, so the page is empty while TotalCount still
        // reports one.
        Assert.Empty(invoices.Items);
        Assert.Equal(1, invoices.TotalCount);
        Assert.Contains(api.Requests, r => r.StartsWith("GET /v1/Invoices?") && r.Contains($"providerInstanceId={providerInstanceId}") && r.Contains("invoiceType=recurring")
                                           && r.Contains("pageNumber=2") && r.Contains($"resellerId={ResellerId}"));
    }

    [Fact]
    public async Task Portal_branding_is_read_without_sign_in()
    {
        await using var api = StandIn.Start("""{ "/v1/PortalAdministration/PortalBranding": { "pageTitle": "Contoso Cloud", "faviconUrl": "/favicon.png" } }""");

        var branding = await new PortalAdministrationService(api.ClientFactory).GetPortalBranding();

        Assert.Equal(("Contoso Cloud", "/favicon.png"), (branding.PageTitle, branding.FaviconUrl));
    }

    [Fact]
    public async Task Terms_and_conditions_are_read_and_accepted()
    {
        var termsId = Guid.NewGuid();
        // The pending terms carry an id, a value and a type read by name.
        await using var api = StandIn.Start($$"""{ "/v1/terms-conditions/pending": { "id": "{{termsId}}", "value": "https://terms", "type": { "name": "file" } } }""");
        var service = new TermsConditionsService(api.ClientFactory);

        var pending = await service.GetPendingTermsConditions(CancellationToken.None);
        Assert.Equal(termsId, pending.Id);

        // Accepting posts to the acceptance route under the terms' id.
        Assert.True((await service.AcceptTermsConditions(termsId, CancellationToken.None)).IsSuccessStatusCode);
        Assert.Contains($"POST /v1/terms-conditions/{termsId}/acceptance", api.Requests);
    }

    [Fact]
    public async Task Telemetry_posts_a_page_view_with_the_base_properties()
    {
        await using var api = StandIn.Start();
        using var ctx = new BunitContext();
        var navigation = ctx.Services.GetRequiredService<NavigationManager>();
        // The page view's name is the current URI relative to the base: path and query, without
        // the leading slash.
        navigation.NavigateTo("/Customers?tab=all");
        // Base properties the telemetry service copies into the page view it posts.
        var options = Microsoft.Extensions.Options.Options.Create(new TelemetryBasePropertiesOptions { Version = "4.84.1", Environment = "test", ApplicationName = "portal" });

        var response = await new TelemetryService(options, api.ClientFactory, navigation).TrackPageView();

        Assert.Equal(HttpStatusCode.OK, response!.StatusCode);
        // The posted page view is stored as the first entry of an array under the pageViews route.
        var pageView = Assert.IsType<JsonArray>(api.Api.Get("/v1/telemetry/pageViews"))[0]!;
        Assert.Equal("Customers?tab=all", pageView["name"]!.ToString());
        Assert.Equal(("4.84.1", "test", "portal"), (pageView["version"]!.ToString(), pageView["environment"]!.ToString(), pageView["applicationName"]!.ToString()));
    }

    [Fact]
    public async Task Claims_token_gives_role_permissions_and_ids()
    {
        var userId = Guid.NewGuid();
        await using var api = StandIn.Start($$"""
            { "claims": { "role": "reseller", "nameid": "{{userId}}", "Permissions": [ "User.View", "User.Create" ], "UserContextResellerId": "{{ResellerId}}" } }
            """);
        var service = new ClaimsTokenService(new BrowserStorage(), api.ClientFactory);

        Assert.Equal("reseller", await service.GetUserRole());
        // GetUserId returns the nameid claim as a string.
        Assert.Equal(userId.ToString(), await service.GetUserId());
        Assert.Equal(new HashSet<string> { "User.View", "User.Create" }, await service.GetPermissions());
        // The context reseller id is parsed into a Guid, and the absent context id claim gives
        // null.
        Assert.Equal(ResellerId, await service.GetUserContextResellerId());
        Assert.Null(await service.GetUserContextId());
    }

    [Fact]
    public async Task Connectors_and_connections_are_listed()
    {
        await using var api = StandIn.Start($$"""
            { "/v1/connectors": [ { "id": 1, "name": "Primavera" } ],
              "/v1/connectors/connections": [ { "id": "{{ConnectionId}}", "alias": "ERP", "connectorId": 1 } ] }
            """);

        Assert.Equal("Primavera", Assert.Single(await new ConnectorsService(api.ClientFactory).GetConnectorsAsync(CancellationToken.None)).Name);
        var connections = new ConnectorConnectionsService(api.ClientFactory);
        // One connection is enough for HasConnectionsAsync to be true, and GetConnectionAsync
        // finds it by id.
        Assert.True(await connections.HasConnectionsAsync(CancellationToken.None));
        Assert.Equal("ERP", (await connections.GetConnectionAsync(ConnectionId, CancellationToken.None))!.Alias);
    }

    [Fact]
    public async Task Connection_customers_offers_and_subscriptions_are_mapped()
    {
        // Nothing is seeded: each mapping is created first and then read back from the same
        // connection's routes.
        await using var api = StandIn.Start();
        var customers = new ConnectionCustomerService(api.ClientFactory);
        var offers = new ConnectionOfferService(api.ClientFactory);
        var subscriptions = new ConnectionSubscriptionService(api.ClientFactory);

        await customers.CreateConnectionCustomerMappingAsync(new ConnectionCustomerViewModel { CustomerId = CustomerId, ValueToMap = "C-1" }, ConnectionId, CancellationToken.None);
        await offers.CreateConnectionOfferAsync(new ConnectionOfferViewModel { OfferName = "E3", ConnectionOfferId = "P-7" }, ConnectionId, CancellationToken.None);
        await subscriptions.CreateConnectionSubscriptionAsync(new ConnectionSubscriptionViewModel { SubscriptionId = SubscriptionId, ValueToMap = "K-3" }, ConnectionId, CancellationToken.None);

        // Page 1 of size 10, with no search and no continuation token.
        var customerPage = await customers.GetCustomerMappingAsync(ConnectionId, 1, null, 10, null, true, CancellationToken.None);
        Assert.Equal(CustomerId, Assert.Single(customerPage.Items).CustomerId);
        var offerPage = await offers.GetConnectionOffersAsync(ConnectionId, 1, null, 10, null, false, CancellationToken.None);
        // A created offer mapping lists as mapped.
        Assert.True(Assert.Single(offerPage.Items).IsMapped);
        var subscriptionPage = await subscriptions.GetConnectionSubscriptionsAsync(ConnectionId, null, 1, null, 10, null, CancellationToken.None);
        Assert.Equal(SubscriptionId, Assert.Single(subscriptionPage.Items).SubscriptionId);
    }

    [Fact]
    public async Task Provider_instances_billing_currencies_come_from_the_api()
    {
        // The currencies sit under a billingCurrencies property of the response.
        await using var api = StandIn.Start("""{ "/v1/provider-instances/billing-currencies": { "billingCurrencies": [ "EUR", "USD" ] } }""");

        var currencies = await new ProviderInstancesService(api.ClientFactory).GetProviderInstancesBillingCurrencies(CancellationToken.None);

        Assert.Equal(new[] { "EUR", "USD" }, currencies.BillingCurrencies);
    }

    [Fact]
    public async Task Session_storage_date_time_stopwatch_and_error_display_do_their_part()
    {
        var storage = new BrowserStorage();
        var sessionStorage = new SessionStorageService(storage);
        // Values set through SessionStorageService land in BrowserStorage, and after RemoveItem
        // GetItem returns null.
        await sessionStorage.SetItem("key", "value");
        Assert.Equal("value", await sessionStorage.GetItem("key"));
        await sessionStorage.RemoveItem("key");
        Assert.Null(await sessionStorage.GetItem("key"));

        using var ctx = new BunitContext();
        var local = new DateTime(2026, 12, 10, 22, 0, 0);
        // The JS call is matched by its argument: the time formatted round-trip with a Z suffix.
        // So ToLocalTime sends a DateTime of unspecified kind as UTC in that format.
        ctx.JSInterop.Setup<DateTime>("TransformDateTimeToUserLocale", "2026-12-10T21:00:00.0000000Z").SetResult(local);
        Assert.Equal(local, await new DateTimeService(ctx.JSInterop.JSRuntime).ToLocalTime(new DateTime(2026, 12, 10, 21, 0, 0)));

        var stopwatch = new StopwatchService();
        stopwatch.Start();
        await Task.Delay(20);
        stopwatch.Stop();
        // The bound sits below the 20 ms delay to leave room for timer granularity.
        Assert.True(stopwatch.GetElapsed() >= TimeSpan.FromMilliseconds(15));

        var errorDisplay = new HttpErrorDisplayService();
        // Before any error is set, the correlation id is empty, not null.
        Assert.Equal(string.Empty, errorDisplay.GetCorrelationId());
        // Once an error response is set, its correlation id is the one returned.
        errorDisplay.SetApiErrorResponseModel(new ApiErrorResponseModel { CorrelationId = "abc-123" });
        Assert.Equal("abc-123", errorDisplay.GetCorrelationId());
    }
}

/*
 * Exercises the subscription, renewal, margin and count-tile components with bUnit. Tests seed the
 * fake API through StartApi with a csp, reseller or customer role and, where needed, with route
 * values or error entries keyed by method and path. Actions start either by calling component
 * methods inside InvokeAsync, so they run on the renderer's dispatcher, or by clicking the
 * rendered submit buttons. Results are read from the swal2 dialog markup, the recorded request log
 * and the fake API's stored data, while callbacks are checked through local flags. The tile theory
 * renders each tile type from its Type with a Count of 42 and checks the shared Tile markup.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Partials.Alerts;
using BaseRazorClassLibrary.Partials.Customers;
using BaseRazorClassLibrary.Partials.Resellers;
using BaseRazorClassLibrary.Partials.Subscriptions;
using BaseRazorClassLibrary.Shared;
using BaseRazorClassLibrary.ViewModels;
using BaseRazorClassLibrary.ViewModels.Subscriptions;
using Bunit;
using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Tests.Components;

public class SubscriptionComponentsTests : ComponentTestContext
{
    /// <summary>
    /// Fixed ids keep every request path predictable, so tests can match paths exactly in the
    /// request log.
    /// </summary>
    private static readonly Guid CustomerId = Guid.Parse("c0000000-0000-4000-8000-000000000001");
    private static readonly Guid SubscriptionId = Guid.Parse("50000000-0000-4000-8000-000000000001");
    private static readonly Guid ParentId = Guid.Parse("50000000-0000-4000-8000-000000000002");
    /// <summary>
    /// Builds the customer-scoped subscription route, used both to seed routes and errors and to
    /// match recorded requests; callers append the action suffix such as /reactivate.
    /// </summary>
    private static string SubscriptionPath(Guid id) => $"/v1/customers/{CustomerId}/subscriptions/{id}";

    [Fact]
    public async Task Reactivate_reactivates_and_raises_its_callback()
    {
        var api = StartApi("""{ "claims": { "role": "csp" } }""");
        var reactivated = false;
        var cut = Render<Reactivate>(p => p.Add(x => x.SubscriptionReactivatedEventCallback, () => reactivated = true));

        // InvokeAsync runs the component method on the renderer's dispatcher, where state changes
        // and dialog renders must happen.
        await cut.InvokeAsync(() => cut.Instance.ReactivateSubscription(new SubscriptionViewModel { Id = SubscriptionId, CustomerId = CustomerId, Name = "E3" }));

        cut.WaitForAssertion(() => Assert.Equal("Subscription reactivated successfully!", cut.Find(".swal2-html-container").TextContent));
        Assert.True(reactivated);
        // The fake API holds an entry at the reactivate route afterwards, which proves the call
        // reached it.
        Assert.NotNull(api.Api.Get(SubscriptionPath(SubscriptionId) + "/reactivate"));
    }

    [Fact]
    public async Task Reactivate_refuses_when_the_parent_subscription_is_not_active()
    {
        // The parent's route is seeded with a suspended status, so reactivating its child must
        // stop before any POST.
        var api = StartApi($$"""{ "claims": { "role": "csp" }, "{{SubscriptionPath(ParentId)}}": { "id": "{{ParentId}}", "status": { "name": "suspended" } } }""");
        var cut = Render<Reactivate>();

        // This overload takes a list item carrying a parent id, with the customer id passed
        // separately; the parent id is what leads to the status check.
        await cut.InvokeAsync(() => cut.Instance.ReactivateSubscription(new SubscriptionListItem { Id = SubscriptionId, SubscriptionName = "Add-on", ParentSubscriptionId = ParentId }, CustomerId));

        cut.WaitForAssertion(() => Assert.Equal("Unable to reactivate subscription because the parent subscription is not active.", cut.Find(".swal2-html-container").TextContent));
        Assert.Contains("swal2-icon-error", cut.Markup);
        // No POST at all in the log proves the refusal happened before the reactivate call.
        Assert.DoesNotContain(api.Requests, r => r.StartsWith("POST"));
    }

    /// <summary>
    /// The fallback text the components show when the API gives no usable error.
    /// </summary>
    private const string UpdateErrorMessage = "Some error occurred while updating the subscription, please refresh the page or try again in a few minutes.";

    [Fact]
    public async Task Reactivate_shows_its_own_error_when_the_api_sends_no_error_body_or_the_parent_cannot_be_read()
    {
        // A 502 with an HTML body carries no error the component can read, so it must show its own
        // message.
        StartApi($$"""{ "claims": { "role": "csp" }, "errors": { "POST {{SubscriptionPath(SubscriptionId)}}/reactivate": { "statusCode": 502, "body": "<html>Bad gateway</html>" } } }""");
        var cut = Render<Reactivate>();

        await cut.InvokeAsync(() => cut.Instance.ReactivateSubscription(new SubscriptionViewModel { Id = SubscriptionId, CustomerId = CustomerId, Name = "E3" }));
        cut.WaitForAssertion(() => Assert.Equal(UpdateErrorMessage, cut.Find(".swal2-icon-error .swal2-html-container").TextContent));

        // The first dialog is closed so that the next assertion sees the dialog raised by the
        // second call.
        cut.Find("button.swal2-confirm").Click();
        // The parent's route is not seeded in this test, so reading the parent fails and the same
        // fallback message is expected.
        await cut.InvokeAsync(() => cut.Instance.ReactivateSubscription(new SubscriptionListItem { Id = SubscriptionId, SubscriptionName = "Add-on", ParentSubscriptionId = ParentId }, CustomerId));
        cut.WaitForAssertion(() => Assert.Equal(UpdateErrorMessage, cut.Find(".swal2-icon-error .swal2-html-container").TextContent));
    }

    [Fact]
    public async Task Suspend_suspends_after_confirmation()
    {
        var api = StartApi("""{ "claims": { "role": "csp" } }""");
        var suspended = false;
        var cut = Render<Suspend>(p => p.Add(x => x.SubscriptionSuspendedEventCallback, () => suspended = true));
        // OpenModal only shows the confirmation; the suspend request is sent when the submit
        // button is clicked.
        await cut.InvokeAsync(() => cut.Instance.OpenModal(new SubscriptionListItem { Id = SubscriptionId, SubscriptionName = "E3", OfferType = OfferType.License }, CustomerId));

        cut.Find("button[data-kt-users-modal-action='submit']").Click();

        cut.WaitForAssertion(() => Assert.Equal("Subscription suspended successfully!", cut.Find(".swal2-html-container").TextContent));
        Assert.True(suspended);
        Assert.Contains($"POST {SubscriptionPath(SubscriptionId)}/suspend", api.Requests);
    }

    [Fact]
    public async Task Suspend_shows_its_own_error_when_the_api_sends_an_empty_error_body()
    {
        // An empty error body leaves nothing to show but the fallback message.
        StartApi($$"""{ "claims": { "role": "csp" }, "errors": { "POST {{SubscriptionPath(SubscriptionId)}}/suspend": { "statusCode": 500, "body": "" } } }""");
        var cut = Render<Suspend>();
        await cut.InvokeAsync(() => cut.Instance.OpenModal(new SubscriptionListItem { Id = SubscriptionId, SubscriptionName = "E3", OfferType = OfferType.License }, CustomerId));

        cut.Find("button[data-kt-users-modal-action='submit']").Click();

        cut.WaitForAssertion(() => Assert.Equal(UpdateErrorMessage, cut.Find(".swal2-html-container").TextContent));
    }

    [Fact]
    public async Task SyncSubscription_shows_its_success_modal_and_on_failure_the_error_with_the_correlation_id()
    {
        // A second, random id is given the failing sync route, so one component instance can be
        // checked for both outcomes.
        var failing = Guid.NewGuid();
        var api = StartApi($$"""{ "claims": { "role": "csp" }, "errors": { "PUT {{SubscriptionPath(failing)}}/sync": { "statusCode": 500, "type": "Exception", "correlationId": "corr-sync" } } }""");
        var cut = Render<SyncSubscription>();

        await cut.InvokeAsync(() => cut.Instance.OpenModal(SubscriptionId, CustomerId, "E3"));
        cut.Find("button[data-kt-users-modal-action='submit']").Click();
        // The success and error modals stay rendered as components, and a modal counts as shown
        // when d-none is absent from its container.
        cut.WaitForAssertion(() => Assert.DoesNotContain("d-none", cut.FindComponent<SuccessModal>().Find(".swal2-container").ClassName));
        Assert.Contains("Subscription sync requested successfully!", cut.FindComponent<SuccessModal>().Markup);
        Assert.Contains($"PUT {SubscriptionPath(SubscriptionId)}/sync", api.Requests);

        // The same component instance is reused, this time with the id whose sync fails.
        await cut.InvokeAsync(() => cut.Instance.OpenModal(failing, CustomerId, "E5"));
        cut.Find("button[data-kt-users-modal-action='submit']").Click();
        cut.WaitForAssertion(() => Assert.DoesNotContain("d-none", cut.FindComponent<ErrorModal>().Find(".swal2-container").ClassName));
        Assert.Contains("Some error occurred when requesting the sync, please try again later", cut.FindComponent<ErrorModal>().Markup);
        Assert.Contains("corr-sync", cut.FindComponent<ErrorModal>().Markup);
    }

    /// <summary>
    /// Builds a JSON array of count renewals numbered from 1, where renewal i has i days left and a
    /// quantity of i times 5; for example, Renewals(30) gives 30 rows, which split into 25 and 5 at
    /// a page size of 25. The day of endDate is i % 9 + 1, which stays between 1 and 9, so it
    /// always fits the single-digit day format.
    /// </summary>
    private static string Renewals(int count) => "[" + string.Join(",", Enumerable.Range(1, count).Select(i => $$"""
        { "id": "{{Guid.NewGuid()}}", "subscriptionName": "Renewal {{i}}", "daysLeft": {{i}}, "endDate": "2027-01-0{{i % 9 + 1}}T00:00:00Z", "quantity": {{i * 5}},
          "termDuration": "oneyear", "customerId": "{{CustomerId}}", "customerName": "Contoso" }
        """)) + "]";

    [Fact]
    public void UpcomingRenewals_lists_the_apis_renewals_with_partner_links_and_asks_for_the_next_page()
    {
        var resellerId = Guid.NewGuid();
        // Thirty renewals for a reseller, so the first page holds 25 rows and the second holds the
        // remaining 5.
        var api = StartApi($$"""{ "claims": { "role": "reseller" }, "/v1/subscriptions/upcoming-subscriptions-renewals": {{Renewals(30)}} }""");

        var cut = Render<UpcomingRenewals>(p => p.Add(x => x.ResellerId, resellerId));

        cut.WaitForAssertion(() => Assert.Equal(25, cut.FindAll("tbody tr").Count));
        var first = cut.FindAll("tbody tr")[0].QuerySelectorAll("td").Select(td => td.TextContent.Trim()).ToArray();
        // Column 1 is skipped; the checks cover number, name, customer, term and quantity for
        // renewal 1, whose quantity is 1 times 5.
        Assert.Equal(new[] { "1", "Renewal 1", "Contoso", "oneyear", "5" }, new[] { first[0], first[2], first[3], first[4], first[5] });
        // For a reseller, the link nests the customer under the reseller and has no leading slash.
        Assert.StartsWith($"Resellers/{resellerId}/Customers/{CustomerId}/Subscriptions/", cut.Find("tbody a").GetAttribute("href"));
        // The first page request carries page 1, size 25 and the reseller id as query values.
        Assert.Contains($"GET /v1/subscriptions/upcoming-subscriptions-renewals?pageNumber=1&pageSize=25&resellerId={resellerId}", api.Requests);

        cut.WaitForElement("li.next a").Click();

        // Page 2 holds the rows left over: 30 minus 25 gives 5.
        cut.WaitForAssertion(() => Assert.Equal(5, cut.FindAll("tbody tr").Count));
        Assert.Contains($"GET /v1/subscriptions/upcoming-subscriptions-renewals?pageNumber=2&pageSize=25&resellerId={resellerId}", api.Requests);
    }

    [Fact]
    public void UpcomingRenewals_links_a_customer_to_its_own_subscription_page()
    {
        // For a customer, the renewals are seeded on the customer-scoped route instead of the
        // reseller-wide one.
        StartApi($$"""{ "claims": { "role": "customer" }, "/v1/customers/{{CustomerId}}/subscriptions/upcoming-subscriptions-renewals": {{Renewals(1)}} }""");

        var cut = Render<UpcomingRenewals>(p => p.Add(x => x.CustomerId, CustomerId));

        Assert.StartsWith($"/Customers/{CustomerId}/Subscriptions/", cut.WaitForElement("tbody a").GetAttribute("href"));
        Assert.Single(cut.FindAll("tbody tr"));
        Assert.Equal(7, cut.FindAll("th").Count); // the reseller column shows when no reseller is given
    }

    [Fact]
    public async Task RelationshipMargins_rejects_an_invalid_margin_and_writes_the_valid_ones()
    {
        // The component writes the edited margins into this view model, so the test reads the
        // results back from it afterwards.
        var providerCustomer = new ProviderCustomerViewModel(Guid.NewGuid(), "instance");
        var cut = Render<RelationshipMargins>(p => p
            .Add(x => x.ProviderCustomer, providerCustomer)
            .Add(x => x.SupportedOfferTypes, new List<OfferType> { OfferType.License, OfferType.AzurePlan }));

        // The first select and number input edit the overall margin; 150 must be rejected with a
        // validation message and make the form invalid.
        cut.FindAll("select")[0].Change("margin");
        cut.FindAll("input[type='number']")[0].Change("150");
        Assert.Equal("Invalid value", cut.Find(".validation-message").TextContent);
        Assert.False(await cut.InvokeAsync(() => cut.Instance.IsFormValid()));

        cut.FindAll("input[type='number']")[0].Change("20");
        // Checking the license box adds a per-offer-type row, whose select and number input are
        // the second ones on the form.
        cut.Find("input#license").Change(true);
        cut.FindAll("select")[1].Change("markup");
        cut.FindAll("input[type='number']")[1].Change("12.5");

        Assert.True(await cut.InvokeAsync(() => cut.Instance.IsFormValid()));
        // The overall margin holds the last valid value, 20, not the rejected 150.
        Assert.Equal((MarginRule.Margin, 20m), (providerCustomer.Margin.MarginRule, providerCustomer.Margin.Value));
        // Only license was checked, so exactly one offer-type entry exists, keyed by the lowercase
        // name.
        var license = Assert.Single(providerCustomer.OfferTypeMargins);
        Assert.Equal(("license", MarginRule.Markup, 12.5m), (license.Key, license.Value.MarginRule, license.Value.Value));
    }

    /// <summary>
    /// Each row gives a tile type, the label Tile should show and the expected link, with null for
    /// tiles that have no href.
    /// </summary>
    public static TheoryData<Type, string, string?> Tiles => new()
    {
        { typeof(CustomersCountTile), "Customers", "/Customers" },
        { typeof(ResellersCountTile), "Resellers", "/Resellers" },
        { typeof(SubscriptionsCountTile), "Subscriptions", null },
        { typeof(SeatsCountTile), "Seats", null },
        { typeof(SubscriptionWithoutPECTile), "subscriptionsmissingpec", "/RiskCenter?tab=pec" },
        { typeof(OutdatedSubscriptionConsumptionsTile), "Overdue Usage Subscriptions", "/RiskCenter?tab=azure" },
        { typeof(UnresolvedAlertsCountTile), "Unresolved Alerts", null },
        { typeof(LastSevenDaysAlertsCountTile), "Last Seven Days Alerts", null }
    };

    [Theory]
    [MemberData(nameof(Tiles))]
    public void Count_tiles_show_their_count_name_and_link_through_Tile(Type tileType, string name, string? url)
    {
        // Building the render fragment by hand lets the theory open a component from a runtime
        // Type and pass Count by name.
        var cut = Render(builder =>
        {
            builder.OpenComponent(0, tileType);
            builder.AddComponentParameter(1, "Count", 42);
            builder.CloseComponent();
        });

        // Every tile listed renders through the shared Tile component, so its markup is checked
        // instead of each tile's own.
        var tile = cut.FindComponent<Tile>();
        Assert.Equal("42", tile.Find("span.fs-2hx").TextContent);
        Assert.Equal(name, tile.Find("span.opacity-75").TextContent);
        // GetAttribute returns null when href is absent, which matches the rows whose expected
        // link is null.
        Assert.Equal(url, tile.Find("a.card").GetAttribute("href"));
    }
}

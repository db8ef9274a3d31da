/*
 * bUnit tests that render the library's interactive components, drive them with clicks, input, key
 * and change events, and assert on the markup and on the callbacks they raise.
 * ComponentTestContext puts JS interop in loose mode, so components may call JavaScript without
 * setups, and VerifyInvoke checks the calls that matter. Callbacks record into local lists or
 * counters, so a test checks both what was raised and how often. Several tests wait on real time
 * with SpinWait or WaitForAssertion, because the components act after a debounce or
 * asynchronously.
 */
using BaseRazorClassLibrary.Enums;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Models.Connectors;
using BaseRazorClassLibrary.Shared;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace BaseRazorClassLibrary.Tests.Components;

public class InteractiveComponentsTests : ComponentTestContext
{
    [Fact]
    public void Grid_pages_its_cards()
    {
        // With 30 items the first page shows 24 cards, so page 2 holds cards 25 to 30; the first
        // and last headers asserted below.
        var cut = Render<GridHost>(p => p.Add(x => x.Total, 30));
        cut.WaitForAssertion(() => Assert.Equal(24, cut.FindAll(".card").Count));

        cut.FindAll("li.paginate_button a.page-link").Single(a => a.TextContent == "2").Click();

        cut.WaitForAssertion(() => Assert.Equal(new[] { "Card 25", "Card 30" }, new[] { cut.FindAll(".card-header")[0].TextContent, cut.FindAll(".card-header")[^1].TextContent }));
        // The pages asked must be exactly 1 then 2: the click caused one more request, and page 1
        // was not asked for again.
        Assert.Equal(new[] { 1, 2 }, cut.Instance.PagesAsked);
    }

    [Fact]
    public void SearchBox_searches_after_the_debounce_only_from_the_minimum_length()
    {
        var searches = new List<string>();
        // Each search value is recorded; the dispatcher check inside runs whenever the component
        // raises the callback.
        var cut = Render<SearchBox>(p => p.Add(x => x.SearchEventCallback, value =>
        {
            Assert.True(Renderer.Dispatcher.CheckAccess()); // the caller re-renders from here
            searches.Add(value);
        }));

        // Two characters followed by a key up must produce no search within 1.5 s, because the
        // term is below the minimum length.
        cut.Find("input").Input("ab");
        cut.Find("input").KeyUp("b");
        Assert.False(SpinWait.SpinUntil(() => searches.Count > 0, 1500));

        // At three characters nothing fires right after the key up because of the debounce, then
        // exactly one search for "abc" arrives within 3 s.
        cut.Find("input").Input("abc");
        cut.Find("input").KeyUp("c");
        Assert.Empty(searches);
        Assert.True(SpinWait.SpinUntil(() => searches.Count > 0, 3000));
        Assert.Equal(new[] { "abc" }, searches);
    }

    [Fact]
    public async Task SearchableSelect_searches_and_closes_when_javascript_calls_CloseDropdown()
    {
        var searches = new List<string>();
        // With a 50 ms timer and no SelectOptionText, the closed control shows the search
        // placeholder as its text.
        var cut = Render<SearchableSelect>(p => p
            .Add(x => x.SearchCallback, value => searches.Add(value))
            .Add(x => x.SearchPlaceholder, "Search customers")
            .Add(x => x.SelectOptionText, null)
            .Add(x => x.ParentElementSelector, "div.table-responsive")
            .Add(x => x.TimerPeriodInMiliseconds, 50)
            .AddChildContent("<button class=\"dropdown-item\">Contoso</button>"));
        Assert.Equal("Search customers", cut.Find("span.form-select").TextContent);
        // Rendering registers an outside-click listener through JavaScript.
        JSInterop.VerifyInvoke("addOutsideDropdownClickListener");

        // Opening shows the menu, and typing "cont" then a key up yields exactly one search after
        // the delay.
        cut.Find("span.form-select").Click();
        Assert.Contains("show", cut.Find(".dropdown-menu").ClassName);
        cut.Find("input").Input("cont");
        cut.Find("input").KeyUp("t");
        Assert.True(SpinWait.SpinUntil(() => searches.Count > 0, 3000));
        Assert.Equal(new[] { "cont" }, searches);

        // CloseDropdown is invoked on the renderer's dispatcher, as a JavaScript call would
        // arrive. It must hide the menu with d-none and call destroyDropdownPopper.
        await cut.InvokeAsync(() => cut.Instance.CloseDropdown());
        Assert.Contains("d-none", cut.Find(".dropdown-menu").ClassName);
        JSInterop.VerifyInvoke("destroyDropdownPopper");
    }

    [Fact]
    public void TableRowMapping_searches_maps_the_chosen_item_through_its_callbacks()
    {
        var item = new ConnectionCustomerViewModel { CustomerId = Guid.NewGuid(), CustomerName = "Contoso" };
        var searches = new List<string>();
        var mappingStarted = false;
        // The map callback calls SetMappedPropertyAndDisplayText, which the final asserts show
        // writes ERP-1 into ConnectionCustomerId and Contoso Ltd into ConnectionCustomerName.
        var cut = Render<TableRowMapping<ConnectionCustomerViewModel>>(p => p
            .Add(x => x.Item, item)
            .Add(x => x.IsMappingEventCallback, () => mappingStarted = true)
            .Add(x => x.SearchEventCallback, value => searches.Add(value))
            .Add(x => x.OnMapClickEventCallback, mapped => mapped.SetMappedPropertyAndDisplayText())
            .Add(x => x.SearchPlaceholder, "Search")
            .Add(x => x.MapSelectionKeyValues, new List<KeyValuePair<string, string>> { new("Contoso Ltd", "ERP-1"), new("Fabrikam", "ERP-2") })
            .Add(x => x.IsSearching, false)
            .Add(x => x.IsMapping, false));
        // An item with no mapping shows "Not Mapped".
        Assert.Equal("Not Mapped", cut.Find("em").TextContent);

        cut.Find("a.btn").Click();
        Assert.True(mappingStarted);
        cut.Find("input").Input("cont");
        cut.Find("input").KeyUp("t");
        Assert.True(SpinWait.SpinUntil(() => searches.Count > 0, 3000));
        Assert.Equal(new[] { "cont" }, searches);
        // The Map button stays disabled until an option is chosen.
        Assert.True(cut.Find("button.btn-primary").HasAttribute("disabled"));

        // Choosing the option keyed "Contoso Ltd" and clicking Map passes the item through
        // OnMapClickEventCallback.
        cut.FindAll("button.dropdown-item").Single(b => b.TextContent == "Contoso Ltd").Click();
        cut.Find("button.btn-primary").Click();

        Assert.Equal(("ERP-1", "Contoso Ltd"), (item.ConnectionCustomerId, item.ConnectionCustomerName));
        // After mapping the row leaves edit mode: the span shows the new name and no Map button
        // remains.
        Assert.Equal("Contoso Ltd", cut.Find("span").TextContent);
        Assert.Empty(cut.FindAll("button.btn-primary"));
    }

    [Fact]
    public void TableRowMappingWithSync_syncs_through_its_modal()
    {
        var item = new ConnectionSubscriptionViewModel { OfferName = "E3", OfferSegment = "commercial", ContractConnectionId = "K-1", ConnectionContractName = "Contract 1", SyncStatus = "outofsync" };
        var synced = new List<ConnectionSubscriptionViewModel>();
        // The sync callback awaits this source, so the test can inspect the modal while the sync
        // is still running.
        var release = new TaskCompletionSource();
        var cut = Render<TableRowMappingWithSync<ConnectionSubscriptionViewModel>>(p => p
            .Add(x => x.Item, item)
            .Add(x => x.OnSyncClickEventCallback, async s => { synced.Add(s); await release.Task; s.StartSync(); })
            .Add(x => x.SearchPlaceholder, "Search")
            .Add(x => x.IsSearching, false)
            .Add(x => x.IsMapping, false));
        // The contract name is shown, and an "outofsync" status is drawn as a danger badge.
        Assert.Equal("Contract 1", cut.Find("td span").TextContent);
        Assert.Contains("badge-light-danger", cut.Find("span.badge").ClassName);

        // Sync opens a confirmation modal, and confirming starts the callback.
        cut.Find("a.btn[title='Sync']").Click();
        Assert.StartsWith("This will add all the subscription operations", cut.Find(".modal-body").TextContent);
        cut.Find(".modal-footer button.btn-primary").Click();
        Assert.True(cut.Find(".modal-footer button.btn-primary").HasAttribute("disabled")); // while the sync runs

        // Releasing the callback lets it call StartSync. The modal then closes, and the badge
        // turns to warning.
        release.SetResult();
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".modal")));
        // Assert.Same proves the callback got the very item passed in, exactly once.
        Assert.Same(item, Assert.Single(synced));
        Assert.Contains("badge-light-warning", cut.Find("span.badge").ClassName);
    }

    [Fact]
    public void InputImageFile_shows_the_picked_image_reports_a_failed_read_and_removes_the_image()
    {
        // File is null here; the preview needs only the data URI.
        var picked = new ImageFile("logo.png", "data:image/png;base64,iVBORw0KGgo=", null, "image/png");
        var changes = new List<ImageFile?>();
        var errors = new List<Exception>();
        var cut = Render<InputImageFile>(p => p
            .Add(x => x.File, picked)
            .Add(x => x.OnChange, file => changes.Add(file))
            .Add(x => x.OnError, ex => errors.Add(ex)));
        Assert.Equal("data:image/png;base64,iVBORw0KGgo=", cut.Find("img").GetAttribute("src"));

        // Uploading 600,000 bytes makes the read fail: OnError gets exactly one exception and
        // OnChange is not raised.
        cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(new byte[600_000], "big.png", contentType: "image/png"));
        Assert.Single(errors);
        Assert.Empty(changes);

        // Remove raises OnChange once with null, and the preview falls back to an SVG data URI.
        cut.Find("span[data-kt-image-input-action='remove']").Click();
        Assert.Null(Assert.Single(changes));
        Assert.StartsWith("data:image/svg+xml", cut.Find("img").GetAttribute("src"));
    }

    [Fact]
    public void InputToggle_raises_OnChange_with_the_new_value()
    {
        object? value = null;
        var cut = Render<InputToggle>(p => p.Add(x => x.Label, "Auto renew").Add(x => x.OnChange, e => value = e.Value));

        // OnChange receives the event's Value as given, so the boxed true compares equal.
        cut.Find("input").Change(true);

        Assert.Equal(true, value);
        Assert.Equal("Auto renew", cut.Find("label").TextContent);
    }

    [Fact]
    public void DonutChart_renders_its_legend_and_data_attributes()
    {
        var cut = Render<DonutChart>(p => p.Add(x => x.Data, new List<DonutOptionModel>
        {
            new() { Label = "active", Color = "#50cd89", Value = 12 },
            new() { Label = "EmptyChart", Color = "#eee", Value = 0 }
        }));

        // Only the "active" entry gets a legend row and bullet. Both entries still reach the data
        // attributes, comma-joined in input order: "12,0" and "#50cd89,#eee".
        Assert.Equal("active", cut.Find(".text-gray-700.flex-grow-1").TextContent);
        Assert.Single(cut.FindAll(".bullet"));
        Assert.Equal("12,0", cut.Find("[data-donutchart]").GetAttribute("data-values"));
        Assert.Equal("#50cd89,#eee", cut.Find("[data-donutchart]").GetAttribute("data-colors"));
    }

    [Fact]
    public void ButtonWithConfirmationDialog_runs_its_action_only_after_yes()
    {
        var runs = 0;
        var cut = Render<ButtonWithConfirmationDialog>(p => p
            .Add(x => x.ConfirmationMessage, "Sure?")
            .Add(x => x.ConfirmationYesAction, () => runs++)
            .AddChildContent("Delete"));

        // Cancel closes the dialog without running the action.
        cut.Find("button").Click();
        cut.Find("button.swal2-cancel").Click();
        Assert.Equal(0, runs);
        Assert.Empty(cut.FindAll("#confirmation-dialog"));

        // Opening it again and confirming runs the action exactly once.
        cut.Find("button").Click();
        cut.Find("button.swal2-confirm").Click();
        Assert.Equal(1, runs);
    }

    /// <summary>
    /// Each row gives a NoticeType, the colour word expected in its classes, and its icon; Warning
    /// and Danger share the same icon.
    /// </summary>
    [Theory]
    [InlineData(NoticeType.Info, "info", "ki-information-2")]
    [InlineData(NoticeType.Warning, "warning", "ki-information-5")]
    [InlineData(NoticeType.Danger, "danger", "ki-information-5")]
    [InlineData(NoticeType.Success, "success", "ki-check-circle")]
    public void Notice_picks_its_css_per_type(NoticeType type, string css, string icon)
    {
        var cut = Render<Notice>(p => p.Add(x => x.Type, type).AddChildContent("Heads up"));

        // The colour word appears in both the background and the border classes, e.g.
        // bg-light-info and border-info.
        Assert.Contains($"bg-light-{css} rounded border border-1 border-{css}", cut.Find("div.notice").ClassName);
        Assert.Contains(icon, cut.Find("i").ClassName);
        Assert.Contains("Heads up", cut.Markup);
    }
}

/*
 * Drives the generic table through a TableHost component that takes a page function and headers
 * and exposes the TableRequestArgs the table sent. Tests cover page-number paging,
 * continuation-token paging, sorting, page size changes and the empty state. Each one compares the
 * recorded requests with the rendered rows, the pager and the header classes.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Shared;
using Bunit;

namespace BaseRazorClassLibrary.Tests.Components;

public class TableTests : ComponentTestContext
{
    /// <summary>
    /// Two columns: Name is sortable, while Status turns sorting off, so clicks on Status must not
    /// refetch.
    /// </summary>
    private static readonly List<TableColumnHeaderModel> Headers = new()
    {
        TableColumnHeaderModel.CreateNew("Name", "Name", "min-w-125px"),
        TableColumnHeaderModel.CreateNew("Status", "Status", "text-end", enableSorting: false)
    };

    /// <summary>
    /// Fakes a page-numbered source of total rows named Row 1 to Row total. For page 3 of size 25
    /// with a total of 60, start is 50, so the page holds Row 51 to Row 60 and TotalPages is (60 +
    /// 24) / 25 = 3. Math.Max keeps the count at zero for pages past the end.
    /// </summary>
    private static PagedCollection<string> NumberedPage(TableRequestArgs args, int total)
    {
        var start = (args.PageNumber - 1) * args.PageSize;
        return new PagedCollection<string>
        {
            Items = Enumerable.Range(start + 1, Math.Max(0, Math.Min(args.PageSize, total - start))).Select(i => $"Row {i}").ToList(),
            TotalCount = total,
            TotalPages = (total + args.PageSize - 1) / args.PageSize
        };
    }

    [Fact]
    public void Table_fetches_the_first_page_and_moves_by_page_number()
    {
        // Sixty rows give three pages, of 25, 25 and 10 rows.
        var cut = Render<TableHost>(p => p.Add(x => x.Pages, args => NumberedPage(args, 60)).Add(x => x.Headers, Headers));

        cut.WaitForAssertion(() => Assert.Equal(25, cut.FindAll("tbody tr").Count));
        var first = Assert.Single(cut.Instance.Requests);
        Assert.Equal((1, 25), (first.PageNumber, first.PageSize));
        // Links with no text are dropped, which leaves only the numbered page links.
        Assert.Equal(new[] { "1", "2", "3" }, cut.FindAll("li.paginate_button a.page-link").Select(a => a.TextContent).Where(t => t != "").ToArray());

        cut.FindAll("li.paginate_button a.page-link").Single(a => a.TextContent == "3").Click();

        cut.WaitForAssertion(() => Assert.Equal(new[] { "Row 51", "Row 60" }, new[] { cut.FindAll("tbody td")[0].TextContent, cut.FindAll("tbody td")[^1].TextContent }));
        Assert.Equal(3, cut.Instance.Requests[^1].PageNumber);
        // Page 3 is the last page, so the next button is disabled.
        Assert.Contains("disabled", cut.Find("li.next").ClassName);
    }

    [Fact]
    public void Table_follows_continuation_tokens_forward_and_back()
    {
        // This source sets no TotalPages and returns a token for the following page while the page
        // number is below 3, so the table has to page by token.
        var cut = Render<TableHost>(p => p.Add(x => x.Headers, Headers).Add(x => x.Pages, args => new PagedCollection<string>
        {
            Items = new[] { $"Row on page {args.PageNumber}" },
            TotalCount = 3,
            ContinuationToken = args.PageNumber < 3 ? $"token-{args.PageNumber + 1}" : null
        }));
        cut.WaitForAssertion(() => Assert.Single(cut.Instance.Requests));

        cut.Find("li.next a").Click();
        cut.WaitForAssertion(() => Assert.Equal(2, cut.Instance.Requests.Count));
        // Moving forward sends the token returned with page 1, together with the next seek
        // operation.
        Assert.Equal(("token-2", "next", 2), (cut.Instance.Requests[1].ContinuationToken, cut.Instance.Requests[1].SeekOperation, cut.Instance.Requests[1].PageNumber));
        Assert.Equal("2", cut.Find("li.active a").TextContent);

        cut.Find("li.previous div").Click();
        cut.WaitForAssertion(() => Assert.Equal(3, cut.Instance.Requests.Count));
        // Going back to page 1 sends no token with the previous seek operation, and the first
        // page's row is shown again.
        Assert.Equal((null, "previous", 1), (cut.Instance.Requests[2].ContinuationToken, cut.Instance.Requests[2].SeekOperation, cut.Instance.Requests[2].PageNumber));
        Assert.Equal("Row on page 1", cut.Find("tbody td").TextContent);
    }

    [Fact]
    public void Table_sorts_by_a_sortable_header_and_inverts_on_a_second_click()
    {
        var cut = Render<TableHost>(p => p.Add(x => x.Pages, args => NumberedPage(args, 3)).Add(x => x.Headers, Headers));
        cut.WaitForAssertion(() => Assert.Single(cut.Instance.Requests));

        // The first click sorts by Name in ascending order and refetches.
        cut.FindAll("th")[0].Click();
        cut.WaitForAssertion(() => Assert.Equal(2, cut.Instance.Requests.Count));
        Assert.Equal(("Name", true), (cut.Instance.Requests[1].SortFilter.PropertyName, cut.Instance.Requests[1].SortFilter.AscendingOrder));
        // The header keeps its own class and adds sorting and sorting_asc.
        Assert.Equal("min-w-125px sorting sorting_asc", cut.FindAll("th")[0].ClassName);

        cut.FindAll("th")[0].Click();
        cut.WaitForAssertion(() => Assert.False(cut.Instance.Requests[^1].SortFilter.AscendingOrder));
        Assert.Contains("sorting_desc", cut.FindAll("th")[0].ClassName);

        // Clicking the non-sortable Status header sends no request, so the count stays at 3
        // without waiting.
        cut.FindAll("th")[1].Click();
        Assert.Equal(3, cut.Instance.Requests.Count);
        Assert.Contains("sorting_disabled", cut.FindAll("th")[1].ClassName);
    }

    [Fact]
    public void Table_changes_page_size_from_the_first_page()
    {
        var cut = Render<TableHost>(p => p.Add(x => x.Pages, args => NumberedPage(args, 60)).Add(x => x.Headers, Headers));
        cut.WaitForAssertion(() => Assert.Single(cut.Instance.Requests));

        // Choosing 50 refetches from page 1 with the new size, and 50 of the 60 rows fill that
        // page.
        cut.Find("select").Change("50");

        cut.WaitForAssertion(() => Assert.Equal(50, cut.FindAll("tbody tr").Count));
        Assert.Equal((1, 50), (cut.Instance.Requests[^1].PageNumber, cut.Instance.Requests[^1].PageSize));
    }

    [Fact]
    public void Table_shows_the_empty_state_message()
    {
        // A total of zero gives no items and (0 + 24) / 25 = 0 pages.
        var cut = Render<TableHost>(p => p.Add(x => x.Pages, args => NumberedPage(args, 0)).Add(x => x.Headers, Headers));
        cut.WaitForAssertion(() => Assert.Single(cut.Instance.Requests));

        cut.WaitForAssertion(() => Assert.Equal("No records were found with your search criteria. Try another search.", cut.Find("td.dataTables_empty").TextContent));
        // The empty-state cell spans both header columns.
        Assert.Equal("2", cut.Find("td.dataTables_empty").GetAttribute("colspan"));

        // Rendering Table directly with IsTableEmpty set and no data source shows the supplied
        // message instead of the default one.
        var marked = Render<Table<string>>(p => p.Add(x => x.TableColumnHeaders, Headers).Add(x => x.IsTableEmpty, true).Add(x => x.EmptyStateMessage, "Nothing yet"));
        Assert.Equal("Nothing yet", marked.Find("td.dataTables_empty").TextContent);
    }
}

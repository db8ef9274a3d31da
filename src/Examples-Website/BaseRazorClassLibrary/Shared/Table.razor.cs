/*
 * Renders a paged, sortable table of TItem rows whose data is supplied by the parent: each fetch
 * writes page number, size, sort and continuation token into TableRequestArgs, raises
 * FetchItemsEventCallback, then reads the returned page from the Items parameter. Header clicks
 * reach SetSortFilter through TableColumnHeader, the page-size select reaches ChangePageSize, and
 * Pagination calls FetchItems directly; all of them end in FetchItems. When page 1 comes back with
 * a continuation token, the table switches from total-count paging to token paging and remembers
 * one token per page. Rows can expand to show ExpandTemplate, tracked in expandedColumns.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace BaseRazorClassLibrary.Shared
{
    public class Table<TItem> : ComponentBase
    {
        [Inject]
        private IStringLocalizer<Resources> localizer { get; set; }
        [Parameter]
        public RenderFragment<TItem> RowTemplate { get; set; }
        [Parameter]
        public RenderFragment<TItem> ExpandTemplate { get; set; }
        [Parameter]
        public string EmptyStateMessage { get; set; }
        [Parameter]
        public int VerticalGutter { get; set; } = 4;
        [Parameter]
        public Func<TItem, bool> CheckExpandableRow { get; set; }
        [Parameter]
        public PagedCollection<TItem> Items { get; set; }
        [Parameter]
        public EventCallback<TableRequestArgs> FetchItemsEventCallback { get; set; }
        [Parameter]
        public string TableHeaderCssClasses { get; set; }
        [Parameter]
        public string TableBodyCssClasses { get; set; }
        [Parameter]
        public bool IsTableEmpty { get; set; }
        [Parameter]
        public SortFilter DefaultSortFilter { get; set; }
        [Parameter]
        public List<TableColumnHeaderModel> TableColumnHeaders { get; set; }
        [Parameter]
        public bool HideFooter { get; set; }

        [Parameter]
        public bool ShowPagination { get; set; } = true;

        /// <summary>
        /// Replaced by DefaultAllowedPageSizes at initialization when null or empty; with a single
        /// size the picker is not shown.
        /// </summary>
        [Parameter]
        public IReadOnlyList<int> AllowedPageSizes { get; set; } = DefaultAllowedPageSizes;

        /// <summary>
        /// Applied only if it appears in AllowedPageSizes; otherwise the first allowed size is
        /// used, e.g. 25 with sizes [20, 40] starts at 20.
        /// </summary>
        [Parameter]
        public int DefaultPageSize { get; set; } = 25;

        /// <summary>
        /// Shared request state mutated in place by every fetch, sort and page-size change; it is
        /// created in OnInitializedAsync and is null before that.
        /// </summary>
        public TableRequestArgs TableRequestArgs { get; set; }

        /// <summary>
        /// Turns SortFilter.AscendingOrder into the header class that marks the current sort
        /// direction.
        /// </summary>
        private readonly Dictionary<bool, string> sortClassMapping = new() { { true, "sorting_asc" }, { false, "sorting_desc" } };
        /// <summary>
        /// Expanded rows; membership uses TItem equality, so a row stays open after a refetch only
        /// if the new item equals the stored one.
        /// </summary>
        private HashSet<TItem> expandedColumns = [];
        private int totalPages;
        private bool isLoading;
        private bool hasInitialized;
        /// <summary>
        /// In token mode, the token needed to request each page, keyed by page number: page 1 maps
        /// to null and page n+1 is filled from the response to page n.
        /// </summary>
        private Dictionary<int, string> continuationTokens = [];
        /// <summary>
        /// True while pages are counted from Items.TotalPages; false once page 1 returns a
        /// continuation token.
        /// </summary>
        private bool hasTotalCount = true;
        private const string sortingClass = "sorting";

        private static List<int> DefaultAllowedPageSizes = [10, 25, 50];

        private bool showPageSizePicker => AllowedPageSizes != null && AllowedPageSizes.Count() > 1;

        /// <summary>
        /// Whether the last fetched page returned a token, which tells Pagination and the footer
        /// that another page exists.
        /// </summary>
        private bool currentPageHasContinuationToken = false;

        protected override async Task OnInitializedAsync()
        {
            if (AllowedPageSizes == null || AllowedPageSizes.Count == 0)
            {
                AllowedPageSizes = DefaultAllowedPageSizes;
            }

            int pageSize = DefaultPageSize;
            // A default size missing from the allowed list would leave the select showing no
            // matching option, so the first allowed size is used instead.
            if (!AllowedPageSizes.Contains(DefaultPageSize))
            {
                pageSize = AllowedPageSizes.ElementAt(0);
            }

            TableRequestArgs = TableRequestArgs.CreateNew(1, pageSize, DefaultSortFilter);
            await FetchItems();
            // By now FetchItems has already switched to token mode and stored page 2's token; page
            // 1 is registered with a null token so returning to it requests from the start.
            if (!string.IsNullOrEmpty(Items?.ContinuationToken))
            {
                continuationTokens.Add(1, null);
                hasTotalCount = false;
            }
            hasInitialized = true;
        }

        private async Task ChangePageSize(ChangeEventArgs e)
        {
            // Non-numeric or missing values are ignored and leave the current page size unchanged.
            if (e != null && e.Value != null && int.TryParse(e.Value.ToString(), out int pageSize))
            {
                TableRequestArgs.PageSize = pageSize;
                // Tokens were issued for the old page size, so they are dropped and FetchItems
                // reloads page 1 through its default argument.
                continuationTokens.Clear();
                await FetchItems();
                // Re-evaluates paging mode for the new size and, in token mode, re-registers page
                // 1 with a null token.
                hasTotalCount = string.IsNullOrEmpty(Items?.ContinuationToken);
                if (!hasTotalCount)
                {
                    continuationTokens.Add(1, null);
                }
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            string tableSpinnerClasses = string.Empty;
            // Without the pagination row the spinner gets bottom padding of its own.
            if (!ShowPagination)
            {
                tableSpinnerClasses += "pb-10";
            }
            builder.OpenElement(0, "div");
            // Spinner classes: not loading gives "d-none"; loading before the first fetch finishes
            // shows it plainly; loading afterwards adds "spinner-center" over the dimmed table.
            builder.AddAttribute(1, "class", "d-flex justify-content-center pt-10 " + (isLoading ? hasInitialized ? "spinner-center" : string.Empty : "d-none") + " " + tableSpinnerClasses);
            builder.OpenComponent<LoadingSpinner>(2);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(3, "\r\n");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "table-responsive table-allow-spinner dataTables_wrapper");
            builder.OpenElement(6, "table");
            // While a reload is running after initialization the table is dimmed and unclickable
            // ("opacity-50 pe-none"); during the first load it is hidden entirely.
            builder.AddAttribute(7, "class", "table align-middle table-row-dashed fs-6 gy-" + VerticalGutter.ToString() + " dataTable " + (isLoading ? hasInitialized ? "opacity-50 pe-none" : "d-none" : string.Empty) + " table-row-gray-300");
            builder.OpenElement(8, "thead");
            builder.OpenElement(9, "tr");
            builder.AddAttribute(10, "class", TableHeaderCssClasses);
            // An empty header cell sits above the per-row expand toggle column so headers stay
            // aligned.
            if (ExpandTemplate != null)
            {
                builder.AddMarkupContent(11, "<td class=\"text-end\"></td>");
            }
            foreach (TableColumnHeaderModel col in TableColumnHeaders)
            {
                // Sortable headers get the SetSortFilter callback and the current sort class, e.g.
                // "sorting sorting_asc"; non-sortable ones get no callback, so their clicks do
                // nothing.
                if (col.IsSortable)
                {
                    builder.OpenComponent<TableColumnHeader>(12);
                    builder.AddComponentParameter(13, "CssClasses", string.Format("{0} {1}", col.CssClasses, GetSortClass(col.ColumnPropertyName)));
                    builder.AddComponentParameter(14, "OnClickEventCallback", EventCallback.Factory.Create<string>(this, new Func<string, Task>(SetSortFilter)));
                    builder.AddComponentParameter(15, "ColumnDisplayName", col.ColumnDisplayName);
                    builder.AddComponentParameter(16, "ColumnPropertyName", col.ColumnPropertyName);
                    builder.AddComponentParameter(17, "HasTooltip", col.HasTooltip);
                    builder.AddComponentParameter(18, "TooltipText", col.TooltipText);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<TableColumnHeader>(19);
                    builder.AddComponentParameter(20, "CssClasses", col.CssClasses + " sorting_disabled");
                    builder.AddComponentParameter(21, "ColumnDisplayName", col.ColumnDisplayName);
                    builder.AddComponentParameter(22, "ColumnPropertyName", col.ColumnPropertyName);
                    builder.AddComponentParameter(23, "HasTooltip", col.HasTooltip);
                    builder.AddComponentParameter(24, "TooltipText", col.TooltipText);
                    builder.CloseComponent();
                }
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(25, "\r\n        ");
            builder.OpenElement(26, "tbody");
            builder.AddAttribute(27, "class", string.IsNullOrEmpty(TableBodyCssClasses) ? "fw-bold text-gray-600" : TableBodyCssClasses);
            // Any of a null Items, a TotalCount of zero or IsTableEmpty shows the single
            // empty-state row instead of data.
            if (Items != null && Items.TotalCount > 0 && !IsTableEmpty)
            {
                foreach (var item in Items.Items)
                {
                    if (ExpandTemplate != null)
                    {
                        builder.OpenElement(28, "tr");
                        builder.OpenElement(29, "td");
                        builder.AddAttribute(30, "class", "w-25px");
                        // Rows rejected by CheckExpandableRow keep the empty toggle cell so their
                        // columns still line up.
                        if (CheckExpandableRow == null || CheckExpandableRow(item))
                        {
                            // An open row shows a down arrow that collapses it; a closed row shows
                            // a right arrow that expands it.
                            if (expandedColumns.Contains(item))
                            {
                                builder.OpenElement(31, "button");
                                builder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                {
                                    MinimizeColumn(item);
                                }));
                                builder.AddAttribute(33, "type", "button");
                                builder.AddAttribute(34, "class", "btn btn-sm btn-icon toggle h-25px w-25px");
                                builder.AddMarkupContent(35, "<i class=\"ki-duotone ki-down fs-2\"></i>");
                                builder.CloseElement();
                            }
                            else
                            {
                                builder.OpenElement(36, "button");
                                builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                {
                                    ExpandColumn(item);
                                }));
                                builder.AddAttribute(38, "type", "button");
                                builder.AddAttribute(39, "class", "btn btn-sm btn-icon toggle h-25px w-25px");
                                builder.AddMarkupContent(40, "<i class=\"ki-duotone ki-right fs-2\"></i>");
                                builder.CloseElement();
                            }
                        }
                        builder.CloseElement(); // td
                        builder.AddMarkupContent(41, "\r\n                            ");
                        builder.AddContent(42, RowTemplate(item));
                        builder.CloseElement(); // tr
                        // The expanded content goes in a second row whose cell spans every header
                        // column plus the toggle column.
                        if (expandedColumns.Contains(item))
                        {
                            builder.OpenElement(43, "tr");
                            builder.AddAttribute(44, "data-kt-docs-datatable-subtable", "subtable_template");
                            builder.OpenElement(45, "td");
                            builder.AddAttribute(46, "colspan", TableColumnHeaders.Count + 1);
                            builder.AddContent(47, ExpandTemplate(item));
                            builder.CloseElement(); // td
                            builder.CloseElement(); // tr
                        }
                    }
                    else
                    {
                        builder.OpenElement(48, "tr");
                        builder.AddContent(49, RowTemplate(item));
                        builder.CloseElement(); // tr
                    }
                }
            }
            else
            {
                builder.OpenElement(50, "tr");
                builder.OpenElement(51, "td");
                builder.AddAttribute(52, "valign", "top");
                // Spans the toggle column too when ExpandTemplate is set, e.g. 4 headers give a
                // colspan of 5.
                builder.AddAttribute(53, "colspan", ExpandTemplate != null ? TableColumnHeaders.Count + 1 : TableColumnHeaders.Count);
                builder.AddAttribute(54, "class", "dataTables_empty"); 
                // Falls back to the localized "NoMatchingRecordsWereFound" text when no message is
                // given.
                builder.AddContent(55, EmptyStateMessage ?? localizer["NoMatchingRecordsWereFound"]);
                builder.CloseElement(); // td
                builder.CloseElement(); // tr
            }

            builder.CloseElement(); // tbody
            builder.CloseElement(); // table
            builder.AddMarkupContent(56, "\r\n    ");
            builder.OpenElement(57, "div");
            // The footer row follows the same loading rules as the table: dimmed during reloads,
            // hidden during the first load.
            builder.AddAttribute(58, "class", "row gx-0 " + (isLoading ? hasInitialized ? "opacity-50 pe-none" : "d-none" : string.Empty));

            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "col-sm-12 col-md-5 d-flex align-items-center justify-content-center justify-content-md-start");
            // The picker needs pagination on and more than one allowed size.
            if (ShowPagination && showPageSizePicker)
            {
                builder.OpenElement(61, "div");
                builder.AddAttribute(62, "class", "dataTables_length");
                builder.OpenElement(63, "select");
                builder.AddAttribute(64, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, ChangePageSize)); 
                // Binds the select to the current size so it reflects the size actually requested,
                // including a substituted default.
                builder.AddAttribute(65, "value", TableRequestArgs.PageSize);
                builder.AddAttribute(66, "class", "form-select form-select-sm form-select-solid");
                foreach (int pageSizeValue in AllowedPageSizes)
                {
                    builder.OpenElement(67, "option");
                    builder.AddAttribute(68, "value", pageSizeValue);
                    builder.AddContent(69, pageSizeValue);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }

            if (!HideFooter)
            {
                builder.OpenElement(70, "div");
                builder.AddAttribute(71, "class", "dataTables_info");
                builder.AddContent(72, GetFooterMessage());
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.AddMarkupContent(73, "\r\n        ");
            builder.OpenElement(74, "div");
            builder.AddAttribute(75, "class", "col-sm-12 col-md-7 d-flex align-items-center justify-content-center justify-content-md-end");
            if (ShowPagination)
            {
                // In token mode TotalPages equals the current page, and HasContinuationToken tells
                // Pagination whether a next page exists.
                builder.OpenComponent<Pagination>(76);
                builder.AddComponentParameter(77, "Page", TableRequestArgs.PageNumber);
                builder.AddComponentParameter(78, "TotalPages", totalPages);
                builder.AddComponentParameter(79, "HasTotalCount", hasTotalCount);
                builder.AddComponentParameter(80, "HasContinuationToken", currentPageHasContinuationToken);
                // Page changes call FetchItems with the chosen page number.
                builder.AddComponentParameter(81, "PageChanged", EventCallback.Factory.Create<int>(this, new Func<int, Task>(FetchItems)));
                builder.CloseComponent();
            }
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div

        }

        /// <summary>
        /// Fills TableRequestArgs for the requested page, raises FetchItemsEventCallback, then
        /// reads Items once the callback completes, so the parent is expected to have set the new
        /// page by then. It updates paging mode, stored tokens and totalPages, then re-renders.
        /// </summary>
        public async Task FetchItems(int pageNumber = 1)
        {
            if (!hasTotalCount)
            {
                // Direction is set only when the page changes; refetching the same page keeps the
                // previous SeekOperation value.
                if (pageNumber != TableRequestArgs.PageNumber)
                {
                    TableRequestArgs.SeekOperation = TableRequestArgs.PageNumber < pageNumber ? Enumerations.SeekOperation.Next.ToString() :
                                                     Enumerations.SeekOperation.Previous.ToString();
                }
                string seekToken;
                // A page with no stored token leaves seekToken null, which is also what page 1
                // always maps to.
                continuationTokens.TryGetValue(pageNumber, out seekToken);
                TableRequestArgs.ContinuationToken = seekToken;
            }
            TableRequestArgs.PageNumber = pageNumber;
            isLoading = true;
            await FetchItemsEventCallback.InvokeAsync(TableRequestArgs);
            if (Items != null)
            {
                if (!string.IsNullOrEmpty(Items?.ContinuationToken))
                {
                    if (pageNumber == 1)
                    {
                        hasTotalCount = false;
                    }
                    // The first token recorded for a page is kept; revisiting a page does not
                    // overwrite the token of the page after it.
                    if (!continuationTokens.ContainsKey(pageNumber + 1))
                    {
                        continuationTokens.Add(pageNumber + 1, Items.ContinuationToken);
                    }
                    currentPageHasContinuationToken = true;
                }
                else
                {
                    currentPageHasContinuationToken = false;
                    // A first page with no token returns the table to total-count paging, for
                    // example after the parent's data shrinks.
                    if (pageNumber == 1)
                    {
                        hasTotalCount = true;
                    }
                }
                // In token mode the total is unknown, so totalPages tracks the current page:
                // fetching page 3 gives 3.
                if (!hasTotalCount)
                {
                    totalPages = pageNumber;
                }
                else
                {
                    totalPages = Items.TotalPages;
                }
            }
            isLoading = false;
            // Re-renders explicitly so the cleared loading state and new page show even when
            // called from outside the component's own events.
            StateHasChanged();
        }

        /// <summary>
        /// Lets callers outside the table drop the stored tokens; until the tokens are rebuilt,
        /// later pages are requested without one.
        /// </summary>
        public void ClearContinuationTokens() 
        {
            continuationTokens.Clear();
        }

        private string GetFooterMessage()
        {
            string message = string.Empty;

            // The localized text holds {beginIndex}, {endIndex} and {total} placeholders, filled
            // in below.
            if (ShowPagination && localizer["ShowingResults"].Value != null)
            {
                message = localizer["ShowingResults"].Value;
            }
            else if (!ShowPagination && localizer["ShowingTotalResults"].Value != null)
            {
                message = localizer["ShowingTotalResults"].Value;
            }

            if (Items != null)
            {
                // For page 3 at size 25 this gives 51 to 75.
                int beginIndex = (TableRequestArgs.PageNumber - 1) * TableRequestArgs.PageSize + 1;
                int endIndex = TableRequestArgs.PageNumber * TableRequestArgs.PageSize;
                if (hasTotalCount)
                {
                    // With a known total, the range is clamped: total 60 on page 3 shows 51 to 60,
                    // and total 40 shows 0 to 40.
                    if (Items.TotalCount < beginIndex)
                    {
                        beginIndex = 0;
                    }

                    if (Items.TotalCount < endIndex)
                    {
                        endIndex = Items.TotalCount;
                    }

                    message = message.Replace("{beginIndex}", beginIndex.ToString())
                                     .Replace("{endIndex}", endIndex.ToString())
                                     .Replace("{total}", Items.TotalCount.ToString());
                }
                else
                {
                    // A short page ends the range at its last row: page 2 with 10 items at size 25
                    // shows 26 to 35.
                    if (Items.Items.Count() < TableRequestArgs.PageSize)
                    {
                        endIndex = beginIndex + Items.Items.Count() - 1;
                    }
                    string endIndexDisplay = endIndex.ToString();
                    // With a further page available the total reads like "35+".
                    if (currentPageHasContinuationToken)
                    {
                        endIndexDisplay += "+";
                    }
                    message = message.Replace("{beginIndex}", beginIndex.ToString())
                                     .Replace("{endIndex}", endIndex.ToString())
                                     .Replace("{total}", endIndexDisplay);
                }
            }

            return message;
        }

        private string GetSortClass(string propertyName)
        {
            string sortClass = sortingClass;
            // Only the column currently sorted gets a direction class; others get just "sorting".
            if (propertyName.Equals(TableRequestArgs?.SortFilter?.PropertyName))
            {
                sortClass = string.Format("{0} {1}", sortClass, sortClassMapping[TableRequestArgs.SortFilter.AscendingOrder]);
            }
            return sortClass;
        }

        private async Task SetSortFilter(string propertyName)
        {
            // Clicking the sorted column calls InvertOrderDirection on the existing filter; any
            // other column gets a new SortFilter built from its property name.
            if (TableRequestArgs.SortFilter != null && propertyName.Equals(TableRequestArgs.SortFilter.PropertyName))
            {
                TableRequestArgs.SortFilter.InvertOrderDirection();
            }
            else
            {
                TableRequestArgs.SortFilter = SortFilter.CreateNew(propertyName);
            }
            // Tokens belong to the old ordering, so they are cleared and the table reloads from
            // page 1.
            continuationTokens.Clear();
            await FetchItems();
        }

        private void ExpandColumn(TItem column)
        {
            expandedColumns.Add(column);
            // Re-renders immediately so the subtable row appears or disappears.
            StateHasChanged();
        }

        private void MinimizeColumn(TItem column)
        {
            expandedColumns.Remove(column);
            StateHasChanged();
        }
    }
}

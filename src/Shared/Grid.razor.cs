/*
 * Pages through items by handing data loading to the parent through FetchItemsEventCallback. On
 * initialization it sets page 1 with page size 24 and fetches. A page-size change or a page
 * request writes into the shared TableRequestArgs and calls FetchItems. FetchItems awaits the
 * parent, copies the page count from Items and re-renders. The footer message is built from the
 * same request args and Items.
 */
using BaseRazorClassLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;

namespace BaseRazorClassLibrary.Shared
{
    public partial class Grid<TItem>
    {
        private int totalPages;
        private bool isLoading;
        [Parameter]
        public RenderFragment<TItem> CardHeaderTemplate { get; set; }
        [Parameter]
        public RenderFragment<TItem> CardBodyTemplate { get; set; }
        [Parameter]
        public PagedCollection<TItem> Items { get; set; }
        [Parameter]
        public EventCallback<TableRequestArgs> FetchItemsEventCallback { get; set; }
        public TableRequestArgs TableRequestArgs { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Must be set before FetchItems runs, because FetchItems writes the page number into
            // it.
            TableRequestArgs = TableRequestArgs.CreateNew(1, 24, null);
            await FetchItems();
        }

        private async Task ChangePageSize(ChangeEventArgs e)
        {
            // Non-numeric or missing values are ignored, so the page size and loaded data stay
            // unchanged.
            if (e != null && e.Value != null && int.TryParse(e.Value.ToString(), out var pageSize))
            {
                TableRequestArgs.PageSize = pageSize;
                await FetchItems();
            }
        }

        public async Task FetchItems(int pageNumber = 1)
        {
            TableRequestArgs.PageNumber = pageNumber;
            isLoading = true;
            await FetchItemsEventCallback.InvokeAsync(TableRequestArgs);
            // Items is read only after the callback completes; if it is still null, totalPages
            // keeps its previous value.
            if (Items is not null)
                totalPages = Items.TotalPages;
            isLoading = false;
            // Forces a re-render so the cleared loading flag and the new page count are shown.
            StateHasChanged();
        }

        private string GetFooterMessage()
        {
            var footerMessage = localizer["ShowingResults"].Value ?? string.Empty;

            if (Items is not null)
            {
                // Example with a page size of 24: page 3 gives indexes 49 to 72.
                var beginIndex = (TableRequestArgs.PageNumber - 1) * TableRequestArgs.PageSize + 1;
                var endIndex = TableRequestArgs.PageNumber * TableRequestArgs.PageSize;

                // On a page past the end, the start shows as 0; with 10 items in total, page 3
                // gives a range of 0 to 10.
                if (Items.TotalCount < beginIndex)
                    beginIndex = 0;
                if (Items.TotalCount < endIndex)
                    endIndex = Items.TotalCount;

                // Placeholders in the localized text are replaced literally; when Items is null,
                // the unreplaced text is returned.
                footerMessage = footerMessage.Replace("{beginIndex}", beginIndex.ToString())
                    .Replace("{endIndex}", endIndex.ToString())
                    .Replace("{total}", Items.TotalCount.ToString());
            }

            return footerMessage;
        }
    }
}

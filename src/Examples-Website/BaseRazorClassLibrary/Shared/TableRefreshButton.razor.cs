using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using BaseRazorClassLibrary.Shared.ResourceFiles;

namespace BaseRazorClassLibrary.Shared
{
    /// <summary>
    /// Renders a localized Refresh button that reloads the linked Table component and stays
    /// disabled while that reload is in progress. The TableComponent parameter must point at a
    /// rendered Table of the same item type.
    /// </summary>
    public class TableRefreshButton<TItem> : ComponentBase
    {
        [Inject]
        private IStringLocalizer<Resources> localizer { get; set; }
        [Parameter]
        public Table<TItem> TableComponent { get; set; }
        private bool isRefreshing;
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                return Refresh();
            }));
            builder.AddAttribute(2, "type", "button");
            builder.AddAttribute(3, "disabled", isRefreshing);
            builder.AddAttribute(4, "class", "btn btn-primary");
            builder.AddMarkupContent(5, "<i class=\"fa-solid fa-rotate-right\"></i>\n    ");
            builder.AddContent(6, localizer["Refresh"]);
            builder.CloseElement();
        }

        /// <summary>
        /// Calls FetchItems with its default page, so a refresh always returns the table to page 1
        /// while keeping the current sort and size. The button renders disabled while the fetch is
        /// awaited, because Blazor re-renders when the click handler yields.
        /// </summary>
        private async Task Refresh()
        {
            isRefreshing = true;
            await TableComponent.FetchItems();
            isRefreshing = false;
        }
    }
}

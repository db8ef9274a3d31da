/*
 * Renders one table header cell that reports its ColumnPropertyName through OnClickEventCallback
 * when clicked. Table uses it for both sortable and non-sortable columns, passing a callback only
 * for sortable ones, so a header without one ignores clicks. With HasTooltip set, the name sits
 * beside an info icon whose title carries TooltipText.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BaseRazorClassLibrary.Shared
{
    public class TableColumnHeader : ComponentBase
    {
        [Parameter]
        public string ColumnDisplayName { get; set; }
        [Parameter]
        public string ColumnPropertyName { get; set; }
        [Parameter]
        public string CssClasses { get; set; }
        [Parameter]
        public bool HasTooltip { get; set; }
        [Parameter]
        public string TooltipText { get; set; }
        [Parameter]
        public EventCallback<string> OnClickEventCallback { get; set; }

        /// <summary>
        /// Does nothing when no callback is bound, so clicks on non-sortable headers are harmless.
        /// </summary>
        public async Task InvokeCallback()
        {
            if (OnClickEventCallback.HasDelegate)
            {
                await OnClickEventCallback.InvokeAsync(ColumnPropertyName);
            }
        }
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "th");
            builder.AddAttribute(1, "class", CssClasses);
            // The whole cell is clickable, not just the text.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Func<Task>(InvokeCallback)));
            if (HasTooltip)
            {
                builder.OpenElement(3, "div");
                // Headers with "text-end" in their classes push the name and icon to the right,
                // matching right-aligned column content.
                builder.AddAttribute(4, "class", "d-flex align-items-center " + (!string.IsNullOrEmpty(CssClasses) && CssClasses.Contains("text-end") ? "justify-content-end" : string.Empty));
                builder.OpenElement(5, "span");
                builder.AddContent(6, ColumnDisplayName);
                builder.CloseElement(); // span

                builder.AddMarkupContent(7, "\n            ");

                builder.OpenElement(8, "i");
                builder.AddAttribute(9, "class", "ki-outline ki-information-2 ms-1 fs-4");
                // The icon is marked with Bootstrap's data-bs-toggle attribute and uses
                // TooltipText as its title.
                builder.AddAttribute(10, "data-bs-toggle", "tooltip");
                builder.AddAttribute(11, "title", TooltipText);
                builder.CloseElement(); // i
                builder.CloseElement(); // div
            }
            else
            {
                builder.AddContent(12, ColumnDisplayName);
            }
            builder.CloseElement(); // th
        }
    }
}

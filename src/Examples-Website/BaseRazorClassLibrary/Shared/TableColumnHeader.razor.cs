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

        public async Task InvokeCallback()
        {
            if (OnClickEventCallback.HasDelegate)
            {
                await OnClickEventCallback.InvokeAsync(ColumnPropertyName);
            }
        }
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "th");
            __builder.AddAttribute(1, "class", CssClasses);
            __builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Func<Task>(InvokeCallback)));
            if (HasTooltip)
            {
                __builder.OpenElement(3, "div");
                __builder.AddAttribute(4, "class", "d-flex align-items-center " + (!string.IsNullOrEmpty(CssClasses) && CssClasses.Contains("text-end") ? "justify-content-end" : string.Empty));
                __builder.OpenElement(5, "span");
                __builder.AddContent(6, ColumnDisplayName);
                __builder.CloseElement(); // span

                __builder.AddMarkupContent(7, "\n            ");

                __builder.OpenElement(8, "i");
                __builder.AddAttribute(9, "class", "ki-outline ki-information-2 ms-1 fs-4");
                __builder.AddAttribute(10, "data-bs-toggle", "tooltip");
                __builder.AddAttribute(11, "title", TooltipText);
                __builder.CloseElement(); // i
                __builder.CloseElement(); // div
            }
            else
            {
                __builder.AddContent(12, ColumnDisplayName);
            }
            __builder.CloseElement(); // th
        }
    }
}

/*
 * Renders Text as a small grey line of descriptive text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BaseRazorClassLibrary.Shared
{
    public class TableDescriptionText : ComponentBase
    {
        [Parameter]
        public string Text { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "text-gray-500 fw-semibold fs-7");
            builder.AddContent(2, Text);
            builder.CloseElement();
        }
    }
}

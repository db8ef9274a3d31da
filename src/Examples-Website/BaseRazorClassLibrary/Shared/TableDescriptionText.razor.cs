using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BaseRazorClassLibrary.Shared
{
    public class TableDescriptionText : ComponentBase
    {
        [Parameter]
        public string Text { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "text-gray-500 fw-semibold fs-7");
            __builder.AddContent(2, Text);
            __builder.CloseElement();
        }
    }
}

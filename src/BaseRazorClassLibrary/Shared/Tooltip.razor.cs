/*
 * Renders one info icon styled as a button, whose title attribute shows Message as a hover
 * tooltip.
 */
using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared
{
    public class Tooltip : ComponentBase
    {
        [Parameter] public string Message { get; set; }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "i");
            builder.AddAttribute(1, "role", "button");
            builder.AddAttribute(2, "class", "fas fa-exclamation-circle tooltip-icon fs-7 ms-1 kt_tooltip");
            // A null Message leaves the title attribute out.
            builder.AddAttribute(3, "title", this.Message);
            builder.CloseElement();
        }
    }
}

/*
 * Shows a full-screen overlay with a centred white spinner and, when given, a message beneath it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BaseRazorClassLibrary.Shared
{
    public partial class PageSpinner : ComponentBase
    {
        [Parameter]
        public string Message { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // The swal2 container classes supply the centred, dimmed backdrop that covers the
            // page.
            builder.AddAttribute(1, "class", "swal2-container swal2-center swal2-backdrop-show");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex flex-column align-items-center justify-content-center pb-10 swal2-spinner");
            builder.AddMarkupContent(4, "<div class=\"spinner-border text-white border-5 min-h-75px min-w-75px\"></div>");
            // A null, empty or whitespace-only Message skips the text div, leaving only the
            // spinner.
            if (string.IsNullOrWhiteSpace(this.Message) == false)
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "text-white fs-5");
                builder.AddContent(7, this.Message);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}

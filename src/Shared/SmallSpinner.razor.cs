/*
 * Renders an empty spinner span with fixed Bootstrap-style classes plus any AdditionalCssClasses.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BaseRazorClassLibrary.Shared
{
    public class SmallSpinner:ComponentBase
    {
        [Parameter]
        public string AdditionalCssClasses { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A blank value becomes empty, which leaves only a trailing space after the fixed
            // classes.
            var extraClasses = string.IsNullOrWhiteSpace(AdditionalCssClasses) ? string.Empty : AdditionalCssClasses;

            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "spinner-border spinner-border-md align-middle ms-2 " + extraClasses);
            builder.CloseElement();
        }
    }
}

/*
 * Renders either the supplied IconElement fragment or, when none is given, a default magnifier
 * icon written as raw markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BaseRazorClassLibrary.Shared
{
    public class SearchIcon : ComponentBase
    {
        private const string DefaultIconMarkup =
            "<i class=\"ki-duotone ki-magnifier fs-3 position-absolute ms-5\"><span class=\"path1\"></span>\n<span class=\"path2\"></span></i>";

        [Parameter]
        public RenderFragment IconElement { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Each branch has its own sequence number, so the diff replaces the content when
            // IconElement is added or removed.
            if (IconElement is null)
            {
                builder.AddMarkupContent(0, DefaultIconMarkup);
                return;
            }

            builder.AddContent(1, IconElement);
        }
    }
}

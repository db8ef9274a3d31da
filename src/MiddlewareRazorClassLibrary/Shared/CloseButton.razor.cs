/*
 * Renders only a static cross icon, with no button element or click handling of its own.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;

namespace BaseRazorClassLibrary.Shared
{
    public class CloseButton : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<i class=\"ki-duotone ki-cross fs-2hx\"><i class=\"path1\"></i>\n    <i class=\"path2\"></i></i>");
        }
    }
}

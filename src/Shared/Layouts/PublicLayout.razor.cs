/*
 * Layout open to anonymous users that renders only the routed page's Body, with no markup around
 * it.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared.Layouts
{
    [AllowAnonymous]
    public class PublicLayout : LayoutComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            builder.AddContent(0, Body);
        }
    }
}

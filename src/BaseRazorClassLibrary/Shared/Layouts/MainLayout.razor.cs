/*
 * Layout that outputs only the routed page's Body, with no markup of its own around it.
 */
using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared.Layouts
{
    public class MainLayout : LayoutComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            builder.AddContent(0, Body);
        }
    }
}

using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared.Layouts
{
    public class MainLayout : LayoutComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.AddContent(0, Body);
        }
    }
}

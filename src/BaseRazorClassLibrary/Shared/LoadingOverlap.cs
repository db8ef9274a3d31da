using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared;

public class LoadingOverlap : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "page-loading-enabled page-loading header-fixed header-tablet-and-mobile-fixed");
        __builder.AddAttribute(2, "style", "--bs-app-toolbar-height:55px;--bs-app-toolbar-height-tablet-and-mobile:55px;");
        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", "page-loader");
        __builder.OpenComponent<Shared.LoadingSpinner>(5);
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}

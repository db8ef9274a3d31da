/*
 * Full-page loading overlay made of a page-loader div holding LoadingSpinner. Its wrapper sets the
 * loading and fixed-header classes and defines both toolbar height CSS variables as 55px.
 */
using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared;

public class LoadingOverlap : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "page-loading-enabled page-loading header-fixed header-tablet-and-mobile-fixed");
        builder.AddAttribute(2, "style", "--bs-app-toolbar-height:55px;--bs-app-toolbar-height-tablet-and-mobile:55px;");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "page-loader");
        builder.OpenComponent<Shared.LoadingSpinner>(5);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }
}

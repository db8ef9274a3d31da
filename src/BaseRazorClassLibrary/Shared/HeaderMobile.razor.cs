/*
 * Renders the mobile header bar, nested in two divs. It holds a menu toggle button, the culture
 * selector and the mobile login display. Its only input, AnnounceKitWidgetSlug, is passed
 * unchanged to MobileLoginDisplay.
 */
using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared;

public class HeaderMobile : ComponentBase
{
    [Parameter]
    public string? AnnounceKitWidgetSlug { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", "kt_header_mobile");
        builder.AddAttribute(2, "class", "d-flex align-items-center app-header-menu");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "menu menu-rounded");
        // The toggle markup is static HTML, and its Bootstrap class d-lg-none hides it from the
        // large breakpoint up, so the toggle shows only on smaller screens.
        builder.AddMarkupContent(5, "<div class=\"d-flex align-items-center d-lg-none ms-n3 me-1\" title=\"Show header menu\"><div class=\"btn btn-icon btn-active-light-primary w-30px h-30px w-md-40px h-md-40px\" id=\"kt_header_menu_mobile_toggle\"><i class=\"ki-duotone ki-abstract-14 fs-2 fs-md-1\"><span class=\"path1\"></span><span class=\"path2\"></span></i></div></div>\n        ");
        builder.OpenComponent<MobileCultureSelector>(6);
        builder.CloseComponent();
        builder.AddMarkupContent(7, "\n        ");
        builder.OpenComponent<MobileLoginDisplay>(8);
        // The slug is forwarded on every render, so a new value from the parent reaches
        // MobileLoginDisplay on the next render.
        builder.AddComponentParameter(9, "AnnounceKitWidgetSlug", AnnounceKitWidgetSlug);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }
}

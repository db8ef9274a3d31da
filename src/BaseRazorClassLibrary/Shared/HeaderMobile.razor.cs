using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared;

public class HeaderMobile : ComponentBase
{
    [Parameter]
    public string? AnnounceKitWidgetSlug { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "id", "kt_header_mobile");
        __builder.AddAttribute(2, "class", "d-flex align-items-center app-header-menu");
        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", "menu menu-rounded");
        __builder.AddMarkupContent(5, "<div class=\"d-flex align-items-center d-lg-none ms-n3 me-1\" title=\"Show header menu\"><div class=\"btn btn-icon btn-active-light-primary w-30px h-30px w-md-40px h-md-40px\" id=\"kt_header_menu_mobile_toggle\"><i class=\"ki-duotone ki-abstract-14 fs-2 fs-md-1\"><span class=\"path1\"></span><span class=\"path2\"></span></i></div></div>\n        ");
        __builder.OpenComponent<MobileCultureSelector>(6);
        __builder.CloseComponent();
        __builder.AddMarkupContent(7, "\n        ");
        __builder.OpenComponent<MobileLoginDisplay>(8);
        __builder.AddComponentParameter(9, "AnnounceKitWidgetSlug", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(AnnounceKitWidgetSlug));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}

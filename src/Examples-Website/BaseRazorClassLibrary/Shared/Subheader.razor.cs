using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BaseRazorClassLibrary.Shared
{
    public class Subheader : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "id", "kt_app_toolbar");
            __builder.AddAttribute(2, "class", "app-toolbar py-3 py-lg-6");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "id", "kt_app_toolbar_container");
            __builder.AddAttribute(5, "class", "app-container container-xxl d-flex flex-stack");
            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "data-kt-swapper", "true");
            __builder.AddAttribute(8, "data-kt-swapper-mode", "prepend");
            __builder.AddAttribute(9, "data-kt-swapper-parent", "{default: '#kt_content_container', 'lg': '#kt_toolbar_container'}");
            __builder.AddAttribute(10, "class", "page-title d-flex align-items-center flex-wrap me-3 mb-5 mb-lg-0");
            __builder.OpenElement(11, "h1");
            __builder.AddAttribute(12, "class", "page-heading d-flex text-dark fw-bold fs-3 flex-column justify-content-center my-0");
            __builder.AddContent(13, Title);
            __builder.CloseElement(); // h1
            if (BreadCrumb != null)
            {
                __builder.OpenElement(14, "span");
                __builder.AddAttribute(15, "class", "h-20px border-gray-300 " + (string.IsNullOrWhiteSpace(Title) ? string.Empty : "border-start mx-4"));
                __builder.CloseElement();
                __builder.AddContent(16, BreadCrumb);
            }
            __builder.CloseElement(); // div
            __builder.CloseElement(); // div
            __builder.CloseElement(); // div

        }
        [Parameter]
        public string Title { get; set; }
        [Parameter]
        public RenderFragment BreadCrumb { get; set; }
    }
}

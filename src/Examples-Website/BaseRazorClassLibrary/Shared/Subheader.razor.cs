/*
 * Renders the page toolbar: a heading holding Title and, when a BreadCrumb fragment is supplied, a
 * thin separator followed by that fragment. The nested divs carry fixed ids, classes and
 * data-kt-swapper attributes written as literal strings.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BaseRazorClassLibrary.Shared
{
    public class Subheader : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "kt_app_toolbar");
            builder.AddAttribute(2, "class", "app-toolbar py-3 py-lg-6");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "id", "kt_app_toolbar_container");
            builder.AddAttribute(5, "class", "app-container container-xxl d-flex flex-stack");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "data-kt-swapper", "true");
            builder.AddAttribute(8, "data-kt-swapper-mode", "prepend");
            builder.AddAttribute(9, "data-kt-swapper-parent", "{default: '#kt_content_container', 'lg': '#kt_toolbar_container'}");
            builder.AddAttribute(10, "class", "page-title d-flex align-items-center flex-wrap me-3 mb-5 mb-lg-0");
            builder.OpenElement(11, "h1");
            builder.AddAttribute(12, "class", "page-heading d-flex text-dark fw-bold fs-3 flex-column justify-content-center my-0");
            builder.AddContent(13, Title);
            builder.CloseElement(); // h1
            // The separator and breadcrumb are emitted only when BreadCrumb is set, so a
            // title-only toolbar has no stray border.
            if (BreadCrumb != null)
            {
                builder.OpenElement(14, "span");
                // The left border and margins are added only when Title has visible text; with a
                // blank Title the separator has no border, so nothing divides an empty heading
                // from the breadcrumb.
                builder.AddAttribute(15, "class", "h-20px border-gray-300 " + (string.IsNullOrWhiteSpace(Title) ? string.Empty : "border-start mx-4"));
                builder.CloseElement();
                builder.AddContent(16, BreadCrumb);
            }
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div

        }
        /// <summary>
        /// Rendered as text content, so any markup in it is encoded rather than interpreted.
        /// </summary>
        [Parameter]
        public string Title { get; set; }
        [Parameter]
        public RenderFragment BreadCrumb { get; set; }
    }
}

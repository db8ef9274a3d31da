/*
 * Renders a two-column row for a donut chart: a legend built from the Data list, and an empty
 * chart container that carries the values and colors in data- attributes. The legend leaves out
 * any item labelled "EmptyChart", while the data- attributes list every item, so such an item can
 * still add a slice with no legend line. Data must be set before rendering, since both parts
 * enumerate it.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace BaseRazorClassLibrary.Shared
{
    public class DonutChart : ComponentBase
    {
        /// <summary>
        /// here i can handle the data that wants to be showin in the donut
        /// </summary>
        [Parameter]
        public List<DonutOptionModel> Data { get; set; } = null!;

        [Inject]
        private IStringLocalizer<Resources> localizer { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-md-8 col-lg-7 mt-10 fs-6");
            // Each remaining item gives one legend line: a colored bullet, the localized label and
            // the raw value. Sequence numbers repeat on each pass, which lets the renderer match
            // lines by position.
            foreach (var option in Data.Where(x => !x.Label.Equals("EmptyChart")))
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "d-flex fw-semibold align-items-center my-3");

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "bullet w-10px h-20px rounded-smaller me-3");
                builder.AddAttribute(8, "style", "background-color: " + option.Color);
                builder.CloseElement();
                builder.AddMarkupContent(9, "\n                ");

                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "text-gray-700 flex-grow-1 me-4");
                // The label itself is the resource key, so Data labels must match the keys in
                // Resources.
                builder.AddContent(12, localizer[option.Label].Value);
                builder.CloseElement();
                builder.AddMarkupContent(13, "\n                ");

                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "fw-bolder text-gray-700 text-xxl-end");
                builder.AddContent(16, option.Value);
                builder.CloseElement();

                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(17, "\n    ");

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col-md-6 col-lg-5");
            builder.AddAttribute(20, "id", "kt_donut_chart");
            builder.AddAttribute(21, "data-donutchart");
            builder.AddAttribute(22, "style", "min-width:200px");
            // Values and colors are joined in the same order, so position i in each list belongs
            // to the same item. For values 3 and 5 with colors #f00 and #0f0, the attributes are
            // "3,5" and "#f00,#0f0".
            builder.AddAttribute(23, "data-values", string.Join(",", Data.Select(x => x.Value)));
            builder.AddAttribute(24, "data-colors", string.Join(",", Data.Select(x => x.Color)));
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}

using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared
{
    public class Tile : ComponentBase
    {
        [Parameter] public int? Count { get; set; }
        [Parameter] public string CssClasses { get; set; }
        [Parameter] public string TileName { get; set; }
        [Parameter] public string TileUrl { get; set; }
        [Parameter] public string TileIcon { get; set; }
        [Parameter] public string TileColor { get; set; } // Optional parameter
        [Parameter] public string TileTextColor { get; set; } // Optional parameter
        [Parameter] public string TooltipText { get; set; } // Optional parameter

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", CssClasses);
            __builder.OpenElement(2, "a");
            __builder.AddAttribute(3, "href", !string.IsNullOrEmpty(TileUrl) ? TileUrl : null);
            __builder.AddAttribute(4, "class", "card " + (!string.IsNullOrEmpty(TileColor) ? TileColor : string.Empty));
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "card-body");
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", "d-flex flex-stack");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "d-flex flex-column");
            if (Count.HasValue)
            {
                __builder.OpenElement(11, "span");
                __builder.AddAttribute(12, "class", "fs-2hx fw-bold me-2 lh-1 ls-n2 " + (!string.IsNullOrEmpty(TileTextColor) ? TileTextColor : "text-black"));
                __builder.AddContent(13, (object)Count.Value);
                __builder.CloseElement();
            }
            else
            {
                __builder.AddMarkupContent(14, "<div class=\"fs-2hx\" style=\"height: 1em; width: 4ch;\"><div class=\"loading-skeleton\"></div></div>");
            }
            __builder.OpenElement(15, "div");
            __builder.AddAttribute(16, "class", "d-flex align-items-center gap-1");
            __builder.OpenElement(17, "span");
            __builder.AddAttribute(18, "class", "opacity-75 pt-1 fw-semibold fs-6 " + (!string.IsNullOrEmpty(TileTextColor) ? TileTextColor : "text-black"));
            __builder.AddContent(19, this.TileName);
            __builder.CloseElement();
            if (!string.IsNullOrEmpty(TooltipText)) // Only render the icon if TooltipText is not empty
            {
                __builder.OpenElement(20, "i");
                __builder.AddAttribute(21, "class", "fas fa-exclamation-circle " + (!string.IsNullOrEmpty(TileTextColor) ? TileTextColor : string.Empty) + " opacity-75");
                __builder.AddAttribute(22, "data-bs-toggle", "tooltip");
                __builder.AddAttribute(23, "title", TooltipText);
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(24, "\n                ");
            __builder.AddContent(25, (MarkupString)this.TileIcon);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}

/*
 * Dashboard tile that builds a card link showing a count, a name, an optional tooltip icon and an
 * icon given as raw markup. Classes come from the parameters, with fallbacks when the colour
 * parameters are empty. A null count renders a loading placeholder in place of the number.
 */
using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared
{
    public class Tile : ComponentBase
    {
        /// <summary>
        /// Null means the value is not known yet, and the card then shows a skeleton block instead
        /// of a number.
        /// </summary>
        [Parameter] public int? Count { get; set; }
        [Parameter] public string CssClasses { get; set; }
        [Parameter] public string TileName { get; set; }
        [Parameter] public string TileUrl { get; set; }
        [Parameter] public string TileIcon { get; set; }
        [Parameter] public string TileColor { get; set; } // Optional parameter
        [Parameter] public string TileTextColor { get; set; } // Optional parameter
        [Parameter] public string TooltipText { get; set; } // Optional parameter

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", CssClasses);
            builder.OpenElement(2, "a");
            // Blazor leaves out an attribute whose value is null, so a null or empty TileUrl gives
            // an anchor with no link target.
            builder.AddAttribute(3, "href", !string.IsNullOrEmpty(TileUrl) ? TileUrl : null);
            // With TileColor "bg-primary" the class is "card bg-primary". With no TileColor it is
            // just "card " with a trailing space.
            builder.AddAttribute(4, "class", "card " + (!string.IsNullOrEmpty(TileColor) ? TileColor : string.Empty));
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card-body");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "d-flex flex-stack");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-flex flex-column");
            if (Count.HasValue)
            {
                builder.OpenElement(11, "span");
                // The count and the name fall back to text-black when TileTextColor is empty. The
                // tooltip icon below has no such fallback.
                builder.AddAttribute(12, "class", "fs-2hx fw-bold me-2 lh-1 ls-n2 " + (!string.IsNullOrEmpty(TileTextColor) ? TileTextColor : "text-black"));
                builder.AddContent(13, Count.Value);
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(14, "<div class=\"fs-2hx\" style=\"height: 1em; width: 4ch;\"><div class=\"loading-skeleton\"></div></div>");
            }
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "d-flex align-items-center gap-1");
            builder.OpenElement(17, "span");
            builder.AddAttribute(18, "class", "opacity-75 pt-1 fw-semibold fs-6 " + (!string.IsNullOrEmpty(TileTextColor) ? TileTextColor : "text-black"));
            builder.AddContent(19, this.TileName);
            builder.CloseElement();
            if (!string.IsNullOrEmpty(TooltipText)) // Only render the icon if TooltipText is not empty
            {
                builder.OpenElement(20, "i");
                builder.AddAttribute(21, "class", "fas fa-exclamation-circle " + (!string.IsNullOrEmpty(TileTextColor) ? TileTextColor : string.Empty) + " opacity-75");
                builder.AddAttribute(22, "data-bs-toggle", "tooltip");
                builder.AddAttribute(23, "title", TooltipText);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(24, "\n                ");
            // The cast to MarkupString inserts TileIcon as HTML instead of encoding it as text.
            builder.AddContent(25, (MarkupString)this.TileIcon);
            // The icon sits beside the text column inside the flex-stack row. The closes that
            // follow end that row, then card-body, the anchor and the outer div.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}

/*
 * Code-behind for a count tile that takes an optional Count and CssClasses from its parent. It
 * also gets an injected localizer for resource strings.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

using BaseRazorClassLibrary.Shared;
using BaseRazorClassLibrary.Shared.ResourceFiles;

namespace BaseRazorClassLibrary.Partials.Subscriptions
{
    public partial class SubscriptionsCountTile : ComponentBase
    {
        /// <summary>
        /// Markup for the tile's icon, kept in a plain public field, so attributes on the component
        /// tag cannot replace it.
        /// </summary>
        public string TileIcon = @"<i class=""ki-duotone ki-tablet-book fs-2hx text-white""><i class=""path1""></i><i class=""path2""></i></i>";

        [Parameter]
        public int? Count { get; set; }

        [Parameter]
        public string? CssClasses { get; set; }

        [Inject]
        private IStringLocalizer<Resources> localizer { get; set; } = null!;
    }
}

/*
 * Code-behind for a tile component that takes an optional count and extra CSS classes from its
 * parent. It also has a localizer injected for resource strings.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

using BaseRazorClassLibrary.Shared;
using BaseRazorClassLibrary.Shared.ResourceFiles;

namespace BaseRazorClassLibrary.Partials.Subscriptions
{
    public partial class SubscriptionWithoutPECTile : ComponentBase
    {
        /// <summary>
        /// Icon markup is held in a public field rather than a [Parameter], so a parent cannot set
        /// it through component attributes. Every instance starts with this same string.
        /// </summary>
        public string TileIcon = @"<i class=""ki-duotone ki-calendar-remove fs-2hx""><span class=""path1""></span><span class=""path2""></span><span class=""path3""></span><span class=""path4""></span><span class=""path5""></span><span class=""path6""></span></i>";

        [Parameter]
        public int? Count { get; set; }

        [Parameter]
        public string? CssClasses { get; set; }

        [Inject]
        private IStringLocalizer<Resources> localizer { get; set; } = null!;
    }
}

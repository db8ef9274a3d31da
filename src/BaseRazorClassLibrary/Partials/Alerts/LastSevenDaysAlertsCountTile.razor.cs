/*
 * Code-behind for a Blazor tile component: the parent passes an optional count and optional CSS
 * classes, and the class supplies an injected localizer and a fixed HTML icon string for the
 * markup.
 */
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace BaseRazorClassLibrary.Partials.Alerts
{
    public partial class LastSevenDaysAlertsCountTile : ComponentBase
    {
        [Inject] private IStringLocalizer<Resources> localizer { get; set; }

        /// <summary>
        /// Null when the parent gives no count.
        /// </summary>
        [Parameter]
        public int? Count { get; set; }

        [Parameter]
        public string? CssClasses { get; set; }

        /// <summary>
        /// Tile icon
        /// </summary>
        public string TileIcon = "<i class=\"ki-duotone ki-information-5 fs-2hx\"><span class=\"path1\"></span><span class=\"path2\"></span><span class=\"path3\"></span></i>";
    }
}

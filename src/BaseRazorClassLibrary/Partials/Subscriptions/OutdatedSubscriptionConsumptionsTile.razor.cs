/*
 * Renders the shared Tile component set up for outdated subscription consumptions. The caller's
 * Count and CssClasses are passed through, and the localized name, link target and icon are fixed
 * here.
 */
using BaseRazorClassLibrary.Shared;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace BaseRazorClassLibrary.Partials.Subscriptions;

public class OutdatedSubscriptionConsumptionsTile : ComponentBase
{
    [Inject] private IStringLocalizer<Resources> localizer { get; set; }
    [Parameter] public int? Count { get; set; }
    [Parameter] public string CssClasses { get; set; }
    /// <summary>
    /// Raw icon markup that Tile receives as a string. It is a public field rather than a
    /// [Parameter], so a parent cannot set it as a component attribute.
    /// </summary>
    public string TileIcon = "<i class=\"ki-duotone ki-calendar-remove fs-2hx\"><span class=\"path1\"></span><span class=\"path2\"></span><span class=\"path3\"></span><span class=\"path4\"></span><span class=\"path5\"></span><span class=\"path6\"></span></i>";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Tile>(0);
        builder.AddComponentParameter(1, "Count", Count);
        builder.AddComponentParameter(2, "CssClasses", CssClasses);
        builder.AddComponentParameter(3, "TileName", localizer["OutdatedSubscriptionConsumptions"].Value);
        // Fixed link target: the risk center page with its azure tab selected.
        builder.AddComponentParameter(4, "TileUrl", "/RiskCenter?tab=azure");
        builder.AddComponentParameter(5, "TileIcon", TileIcon);
        builder.CloseComponent();
    }
}

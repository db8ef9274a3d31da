/*
 * Renders one Bootstrap spinner whose classes set the primary color and a 75px minimum height and
 * width.
 */
using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared;

public class LoadingSpinner : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"spinner-border text-primary min-h-75px min-w-75px\"></div>");
    }
}

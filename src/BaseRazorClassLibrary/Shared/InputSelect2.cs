/*
 * Renders a plain select marked data-control="select2" inside a wrapper div. The wrapper's data
 * attributes carry Assembly, UpdateFunctionName and InitialValue for client-side code to read.
 * Options come from ChildContent, and there is no C# binding or change callback here.
 */
using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared;

public class InputSelect2 : ComponentBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string? Assembly { get; set; }

    [Parameter]
    public string? UpdateFunctionName { get; set; }

    [Parameter]
    public string InitialValue { get; set; } = string.Empty;

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public string? AdditionalCssClasses { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", "kt_select2_component");
        builder.AddAttribute(2, "data-assembly", Assembly);
        builder.AddAttribute(3, "data-update-function-name", UpdateFunctionName);
        builder.AddAttribute(4, "data-initial-value", InitialValue);
        builder.OpenElement(5, "select");
        // Extra classes are appended after form-select; a null or blank value adds nothing and
        // leaves a trailing space.
        builder.AddAttribute(6, "class", "form-select " + (!string.IsNullOrWhiteSpace(AdditionalCssClasses) ? AdditionalCssClasses : string.Empty));
        builder.AddAttribute(7, "data-control", "select2");
        // Blazor writes a bool attribute only when it is true, so Disabled false leaves the select
        // enabled.
        builder.AddAttribute(8, "disabled", Disabled);
        builder.AddContent(9, ChildContent);
        builder.CloseElement();
        builder.CloseElement();
    }
}

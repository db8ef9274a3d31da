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

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "id", "kt_select2_component");
        __builder.AddAttribute(2, "data-assembly", Assembly);
        __builder.AddAttribute(3, "data-update-function-name", UpdateFunctionName);
        __builder.AddAttribute(4, "data-initial-value", InitialValue);
        __builder.OpenElement(5, "select");
        __builder.AddAttribute(6, "class", "form-select " + (!string.IsNullOrWhiteSpace(AdditionalCssClasses) ? AdditionalCssClasses : string.Empty));
        __builder.AddAttribute(7, "data-control", "select2");
        __builder.AddAttribute(8, "disabled", Disabled);
        __builder.AddContent(9, ChildContent);
        __builder.CloseElement();
        __builder.CloseElement();
    }
}

using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared;

public class InputSelect2Multiple : ComponentBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string? Assembly { get; set; }

    [Parameter]
    public string? SelectFunctionName { get; set; }

    [Parameter]
    public string? UnselectFunctionName { get; set; }

    [Parameter]
    public List<string> InitialValues { get; set; } = new List<string>();

    [Parameter]
    public string? Id { get; set; }

    [Parameter]
    public string? InputCssClasses { get; set; }

    [Parameter]
    public string? Placeholder { get; set; }

    private string GetInputCss()
    {
        if (string.IsNullOrWhiteSpace(InputCssClasses))
        {
            return "form-select form-select-solid";
        }
        else
        {
            return InputCssClasses;
        }
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.AddMarkupContent(0, "\uFEFF");
        __builder.OpenElement(1, "div");
        __builder.AddAttribute(2, "class", "w-100");
        __builder.AddAttribute(3, "id", "kt_select2_component_multiple");
        __builder.AddAttribute(4, "data-assembly", Assembly);
        __builder.AddAttribute(5, "data-select-function-name", SelectFunctionName);
        __builder.AddAttribute(6, "data-unselect-function-name", UnselectFunctionName);
        __builder.AddAttribute(7, "data-initial-values", string.Join(",", InitialValues));
        __builder.AddAttribute(8, "data-id", Id);
        __builder.AddAttribute(9, "data-placeholder", Placeholder);
        __builder.AddAttribute(10, "style", "min-width:200px");
        __builder.OpenElement(11, "select");
        __builder.AddAttribute(12, "id", Id);
        __builder.AddAttribute(13, "class", GetInputCss());
        __builder.AddAttribute(14, "data-control", "select2");
        __builder.AddAttribute(15, "multiple", "multiple");
        __builder.AddContent(16, ChildContent);
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
